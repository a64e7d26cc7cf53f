using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows a number with one digit ObjectSequence a slot; the last slot is the units.
    /// </summary>
    public class ObjectSequenceNumberDisplay : MonoBehaviour
    {
        public ObjectSequence[] numbers;
        public int currentNumber;

        /// <summary>
        /// Shows the digits right-aligned; the leading slots that the number does not use are
        /// deactivated, and activated again for a longer number.
        /// </summary>
        public void setNumber(int number)
        {
            currentNumber = number;
            string digits = number.ToString();
            for (int i = 0; i < numbers.Length; i++)
            {
                int digit = digits.Length - numbers.Length + i;
                numbers[i].gameObject.SetActive(digit >= 0);
                if (digit >= 0)
                {
                    numbers[i].setCurrentChildIndex(digits[digit] - '0');
                }
            }
        }
    }
}
