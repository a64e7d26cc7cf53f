/*
 * Keeps a list of child objects and shows one of them at a time. getChildren fills the list from
 * the transform's children when it is null or empty. Awake does this early, so the list reflects
 * the children that exist at that moment. setCurrentChildIndex activates the chosen entry and
 * deactivates the rest, and CurrentChild reads the list at the stored index.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its children at a time. children are the transform's children when not set.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        public GameObject[] children;
        [SerializeField]
        private int currentChildIndex;

        public int CurrentChildIndex
        {
            get { return currentChildIndex; }
        }

        public GameObject CurrentChild
        {
            get { return getChildren()[currentChildIndex]; }
        }

        void Awake()
        {
            getChildren();
        }

        /// <summary>
        /// Activates that child only.
        /// </summary>
        public void setCurrentChildIndex(int index)
        {
            GameObject[] list = getChildren();
            for (int i = 0; i < list.Length; i++)
            {
                // An index outside the list deactivates every child, and that index is still
                // stored.
                list[i].SetActive(i == index);
            }
            currentChildIndex = index;
        }

        private GameObject[] getChildren()
        {
            // Once the list is filled, children added to the transform later are not picked up.
            if (children == null || children.Length == 0)
            {
                children = new GameObject[transform.childCount];
                for (int i = 0; i < children.Length; i++)
                {
                    children[i] = transform.GetChild(i).gameObject;
                }
            }
            return children;
        }
    }
}
