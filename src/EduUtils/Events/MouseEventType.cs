/*
 * Kinds of mouse event that MouseEventProccessor dispatches to targets.
 */
namespace EduUtils.Events
{
    public enum MouseEventType
    {
        CLICK,
        ENTER,
        OVER,
        EXIT
    }
}
