/*
 * Holds tuning values for the candy game behind a static instance. Awake registers the newest
 * component and OnDestroy clears it. getInstance creates a new object with default values when
 * none is registered.
 */
using UnityEngine;

public class CandyCrushConfig : MonoBehaviour {
    private static CandyCrushConfig instance = null;
    public bool startFilled = false;
    public bool canHaveIntialMatches = false;
    public float explosionLength = 0.8f;
    public Vector3 selectedScale = new Vector3(0.9f, 0.9f, 0.9f);
    public float selectedAnimLength = 0.25f;
    public float candyFallSpeed = 0.25f;
    public bool RemixOnNoMoves = true;

    private void Awake() {
        instance = this;
    }

    public static CandyCrushConfig getInstance() {
        if (instance == null) {
            Debug.Log("Creating default config!");
            var configGO = new GameObject();
            configGO.name = "CandyCrushConfig";
            instance = configGO.AddComponent<CandyCrushConfig>();
        }
        return instance;
    }

    void OnDestroy() {
        instance = null;
    }
}
