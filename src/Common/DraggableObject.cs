using System;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Lets the pointer pick, drag and drop the object; does nothing while disabled. Subclasses
    /// adjust where the object goes while dragged and where it lands.
    /// </summary>
    public class DraggableObject : MonoBehaviour
    {
        public event Action onPicked;
        /// <summary>
        /// Raised on each move with the position before and after it.
        /// </summary>
        public event Action<Vector3, Vector3> onDragged;
        public event Action onDropped;

        /// <summary>
        /// How fast the object closes on its target while dragged, as a share of the gap per
        /// second.
        /// </summary>
        public float glidingSpeed = 20f;

        Vector3 offset;
        Vector3 targetPosition;
        bool isGliding;

        /// <summary>
        /// The pointer's world point plus the offset taken at the pick, so the object does not
        /// jump under the pointer.
        /// </summary>
        protected virtual Vector3 GetTargetPosition()
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
            position.z = transform.position.z;
            return position;
        }

        protected virtual Vector3 AdjustTargetPosition(Vector3 position)
        {
            return position;
        }

        protected virtual Vector3 AdjustFinalPosition(Vector3 position)
        {
            return position;
        }

        /// <summary>
        /// Glides to the target over the next frames when smooth, else puts the object there at
        /// once and stops any glide.
        /// </summary>
        public void MoveToTargetPosition(bool smooth)
        {
            isGliding = smooth;
            if (!smooth)
            {
                MoveTo(targetPosition);
            }
        }

        void MoveTo(Vector3 position)
        {
            Vector3 from = transform.position;
            transform.position = position;
            if (from != position && onDragged != null)
            {
                onDragged(from, position);
            }
        }

        void OnMouseDown()
        {
            if (!enabled) return;
            offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPosition = transform.position;
            if (onPicked != null)
            {
                onPicked();
            }
        }

        void OnMouseDrag()
        {
            if (!enabled) return;
            targetPosition = AdjustTargetPosition(GetTargetPosition());
            MoveToTargetPosition(true);
        }

        void OnMouseUp()
        {
            if (!enabled) return;
            targetPosition = AdjustFinalPosition(targetPosition);
            MoveToTargetPosition(false);
            if (onDropped != null)
            {
                onDropped();
            }
        }

        void Update()
        {
            if (isGliding)
            {
                MoveTo(Vector3.Lerp(transform.position, targetPosition, glidingSpeed * Time.deltaTime));
            }
        }
    }
}
