/*
 * Turns a drag on an on-screen stick into a direction and moves the knob image with it. Press and
 * drag both map the pointer into the background's local space, and release zeroes the input and
 * recentres the knob. Horizontal and Vertical fall back to the keyboard axes whenever the stick's
 * component is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImage;
    private Image joysticImage;
    private Vector3 inputVector;
    
    void Start()
    {
        bgImage = GetComponent<Image>();
        joysticImage = transform.GetChild(0).GetComponent<Image>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform,eventData.position,eventData.pressEventCamera, out pos))
        {
            pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);

            // The local position is divided by the size, doubled, given 0.4 extra forward and
            // clamped to length 1. Example: with a centred pivot, a pointer half a width to the
            // right gives (1, 0, 0.4), length 1.08, which normalises to about (0.93, 0, 0.37).
            inputVector = new Vector3(pos.x * 2, 0, pos.y * 2+0.4f);
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;
            joysticImage.rectTransform.anchoredPosition = new Vector3(inputVector.x * (bgImage.rectTransform.sizeDelta.x / 2), inputVector.z * (bgImage.rectTransform.sizeDelta.y / 2));
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector3.zero;
        joysticImage.rectTransform.anchoredPosition = Vector3.zero;
    }

    public float Horizontal()
    {

        if (inputVector.x != 0)
            return inputVector.x ;
        else
            return Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        if (inputVector.z != 0)
            return inputVector.z;
        else
            return Input.GetAxis("Vertical");
    }
    public Vector3 Vector() {
        return new Vector3(inputVector.x, 0, inputVector.z);
    }
}
