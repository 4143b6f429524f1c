using System.Collections.Generic;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns the mouse into events for every active MouseEventSystem whose collider holds the mouse
    /// point: CLICK on a left press; with captureMouseMouveEvents, ENTER when the point comes in,
    /// OVER every frame while it stays and EXIT when it leaves.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor _instance;
        public static MouseEventProccessor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("Mouse Event Proccessor").AddComponent<MouseEventProccessor>();
                }
                return _instance;
            }
        }

        public bool captureMouseMouveEvents;

        private readonly List<MouseEventSystem> _hovered = new List<MouseEventSystem>();

        private void Update()
        {
            Vector2 point = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);

            foreach (MouseEventSystem target in FindObjectsOfType<MouseEventSystem>())
            {
                Collider2D targetCollider = target.GetComponent<Collider2D>();
                bool inside = targetCollider != null && targetCollider.OverlapPoint(point);
                bool wasInside = _hovered.Contains(target);

                if (inside && !wasInside)
                {
                    _hovered.Add(target);
                    if (captureMouseMouveEvents) target.Dispatch(MouseEventType.ENTER);
                }
                if (inside && captureMouseMouveEvents) target.Dispatch(MouseEventType.OVER);
                if (!inside && wasInside)
                {
                    _hovered.Remove(target);
                    if (captureMouseMouveEvents) target.Dispatch(MouseEventType.EXIT);
                }
                if (inside && Input.GetMouseButtonDown(0)) target.Dispatch(MouseEventType.CLICK);
            }
        }
    }
}
