/*
 * Defines the mouse event kinds and a contract that tracks pointer entry and dispatches one
 * MouseEventType.
 */
using UnityEngine;

namespace EduUtils.Events
{
    public enum MouseEventType
    {
        CLICK, DOUBLE_CLICK, OVER, ENTER, DOWN, PRESSED, UP, EXIT
    }

    public interface IMouseEventSystem
    {
        bool entered { get; set; }
        bool canProces { 
            get; 
        }

        void dispatchMouse(MouseEventType type);
    }
}
