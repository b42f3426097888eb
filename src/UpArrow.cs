/*
 * A hold-to-fly button. Pressing sets the shared Player.IsFly that Player's thrust check reads,
 * and releasing clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

    public class UpArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
            Player.IsFly = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Player.IsFly = false;
        }
    }
