/*
 * Forwards Unity's mouse messages on its object to dispatchMouse as MouseEventType values.
 * dispatchMouse raises MouseEvent with the object only while the component is enabled, the object
 * is active in the hierarchy, and something has subscribed. entered follows the hover state even
 * when nothing is raised. dispatchMouse is virtual, so a subclass can raise its own event instead.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns the mouse messages of its object into MouseEvent.
    /// </summary>
    public class MouseEventSystem : MonoBehaviour, IMouseEventSystem
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        public bool entered { get; set; }

        public bool canProces
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        void OnMouseDown()
        {
            dispatchMouse(MouseEventType.DOWN);
        }

        void OnMouseUp()
        {
            dispatchMouse(MouseEventType.UP);
        }

        void OnMouseUpAsButton()
        {
            dispatchMouse(MouseEventType.CLICK);
        }

        void OnMouseEnter()
        {
            entered = true;
            dispatchMouse(MouseEventType.ENTER);
        }

        void OnMouseExit()
        {
            entered = false;
            dispatchMouse(MouseEventType.EXIT);
        }

        public virtual void dispatchMouse(MouseEventType type)
        {
            if (canProces && MouseEvent != null)
            {
                MouseEvent(gameObject, type);
            }
        }
    }
}
