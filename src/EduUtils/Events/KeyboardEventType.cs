/*
 * Lists the three keyboard event kinds: up, down and pressed.
 */
namespace EduUtils.Events
{
    public enum KeyboardEventType
    {
        UP, DOWN, PRESSED
    }
}
