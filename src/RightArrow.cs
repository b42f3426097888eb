/*
 * On-screen right control. Pointer enter sets the shared Player.horizontalMove to 1, and pointer
 * exit sets it to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

    public class RightArrow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            Player.horizontalMove = 1f;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Player.horizontalMove = 0f;
        }
    }
