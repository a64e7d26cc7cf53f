/*
 * Holds a per-wind integer score that WindController adds to, sums and resets.
 */
using UnityEngine;

public class WindsPercentageCalculator : MonoBehaviour
{
    public int percentage;
}
