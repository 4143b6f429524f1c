using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Marks an object with a Collider2D as a mouse target; MouseEventProccessor raises its events.
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        public void Dispatch(MouseEventType type)
        {
            MouseEvent?.Invoke(gameObject, type);
        }
    }
}
