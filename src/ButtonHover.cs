/*
 * Adds a ">" prefix to a button's label while the pointer is over it, and restores the plain label
 * when the pointer leaves.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [SerializeField]
    private TextMeshProUGUI _button_text_mesh_pro;
    private string _button_text;

    public void Start()
    {
        // The label is cached once, so repeated pointer entries rebuild it from the original and
        // never stack prefixes.
        _button_text = _button_text_mesh_pro.text;
    }

    public void OnPointerEnter(PointerEventData event_data)
    {
        _button_text_mesh_pro.SetText(">" + _button_text);
    }
    public void OnPointerExit(PointerEventData event_data)
    {
        _button_text_mesh_pro.SetText(_button_text);
    }
}
