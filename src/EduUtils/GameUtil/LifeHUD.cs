using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The lives are the active child hearts of this object.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        /// <summary>
        /// Hides the last shown heart and returns the lives left.
        /// </summary>
        public int decreaseLifes()
        {
            int lives = 0;
            Transform last = null;
            foreach (Transform heart in transform)
            {
                if (heart.gameObject.activeSelf)
                {
                    lives++;
                    last = heart;
                }
            }
            if (last != null)
            {
                last.gameObject.SetActive(false);
                lives--;
            }
            return lives;
        }
    }
}
