using EduUtils.Visual;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// A MouseEventSystem whose target is the ObjectSequence on its object or its parent.
    /// </summary>
    public class SequenceMouseEvent : MouseEventSystem
    {
        public new event UnityAction<ObjectSequence, MouseEventType> MouseEvent;

        public override void dispatchMouse(MouseEventType type)
        {
            if (canProces && MouseEvent != null)
            {
                MouseEvent(GetComponentInParent<ObjectSequence>(), type);
            }
        }
    }
}
