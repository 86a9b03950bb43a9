/*
 * Colours a button label with Parameters.CALTEVIO_RED while the pointer is over it, and sets it
 * back to white when the pointer leaves.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ButtonHoverBack : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private TextMeshProUGUI _button_text_mesh_pro;

    public void OnPointerEnter(PointerEventData event_data)
    {
        _button_text_mesh_pro.color = Parameters.CALTEVIO_RED;
    }
    public void OnPointerExit(PointerEventData event_data) {
        _button_text_mesh_pro.color = Color.white;
    }
}
