/*
 * Builds a ring of owl buttons around this object and keeps it turning. Start places totalOwlCount
 * buttons evenly on a circle of radius 550 and colours them opened or closed from OwlManager's
 * passed count. Update spins the wheel slowly, and a mouse drag turns it to follow the pointer.
 * Both paths counter-rotate each button so the icons stay upright.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    public class RotatingWheel : MonoBehaviour 
    {
        public Button owlButtonPrefab;
        public int totalOwlCount;
        public Color openedOwlColor;
        public Color closedOwlColor;
        /// <summary>
        /// The offset between the pointer's angle and the wheel's own angle at the moment the press
        /// starts.
        /// </summary>
        float baseAngle;

        List<Button> buttons = new List<Button>();

        static string[] owlNames =
        {
            "WheelOwls/giftPV",
            "WheelOwls/owlPV0",
            "WheelOwls/owlPV1",
            "WheelOwls/giftPV",
            "WheelOwls/owlPV2",
            "WheelOwls/giftPV",
            "WheelOwls/owlPV3",
            "WheelOwls/giftPV",
            "WheelOwls/owlPV4",
            "WheelOwls/giftPV",
            "WheelOwls/owlPV5",
            "WheelOwls/owlPV6",
            "WheelOwls/owlPV7"
        };

    	void Start ()
        {
            GenerateWheel();
    	}
        
        void OnMouseDown()
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 dir = Input.mousePosition - pos;
            // The pointer angle around the wheel's screen centre minus the wheel's current angle,
            // which is read from transform.right. Example: pointer at 100° and wheel at 30° gives
            // 70.
            baseAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;
        }

        void OnMouseDrag()
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 dir = Input.mousePosition - pos;
            // Subtracting baseAngle keeps the grab offset, so the wheel does not jump. Example:
            // with base 70, dragging the pointer to 120° puts the wheel at 50°.
            float ang = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - baseAngle;
            
            transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
            foreach (Button button in buttons)
            {
                // The inverse of the parent rotation cancels it, so the child buttons keep their
                // world orientation.
                button.transform.localRotation = Quaternion.Inverse(transform.rotation);
            }
        }

        Vector3 GetPosition(int index)
        {
            // Slots are spaced evenly and measured clockwise from the top, because sin drives x
            // and cos drives y. With 13 owls, index 0 is straight up and index 1 sits about 27.7°
            // to the right.
            float ang = (360f / totalOwlCount) * index;
            float distanceToCenter = 550f;

            Vector3 position = new Vector3();
            position.x = gameObject.transform.position.x + distanceToCenter * Mathf.Sin(ang * Mathf.Deg2Rad);
            position.y = gameObject.transform.position.y + distanceToCenter * Mathf.Cos(ang * Mathf.Deg2Rad);
            position.z = gameObject.transform.position.z;

            return position;
        }

        void GenerateWheel()
        {
            int passedOwlCount = OwlManager.GetPassedOwlCount();

            for (int i = 0; i < totalOwlCount; ++i)
            {
                var pos = GetPosition(i);
                var button = Instantiate(owlButtonPrefab, pos, Quaternion.identity);
                // Slot i always takes sprite owlNames[i], so slot order follows the array.
                button.image.sprite = Resources.Load<Sprite>(owlNames[i]);
                button.transform.SetParent(gameObject.transform);

                var colorsOwl = button.colors;

                // The comparison is inclusive: with a passed count of 2, slots 0, 1 and 2 are
                // drawn as opened.
                if (i <= passedOwlCount)
                {
                    colorsOwl.normalColor = openedOwlColor;
                }
                else
                {
                    colorsOwl.normalColor = closedOwlColor;
                }

                button.colors = colorsOwl;

                buttons.Add(button);
            }
        }

        void Update()
        {
            // Turns 0.02° about z on every frame, so the speed depends on the frame rate.
            gameObject.transform.Rotate(new Vector3(0, 0, 0.02f));
            foreach (Button button in buttons)
            {
                button.transform.localRotation = Quaternion.Inverse(gameObject.transform.rotation);
            }
        }

    }
}
