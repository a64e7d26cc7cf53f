using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of every game's main class. die reports the end of the game to the host.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        /// <summary>
        /// Ends the game: 1 won, 0 lost. It is logged as the line "die(result)".
        /// </summary>
        public void die(int result)
        {
            Debug.Log("die(" + result + ")");
        }
    }
}
