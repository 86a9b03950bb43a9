/*
 * Highlights a button while it holds EventSystem selection, for keyboard or arcade navigation.
 * Main-menu buttons get a ">" prefix, other buttons turn red, and deselection restores the cached
 * label and white colour. Start preselects a button only in arcade mode. While the button stays
 * selected, Update keeps re-applying the highlight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ButtonSelect : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    [SerializeField]
    private bool _selected;
    [SerializeField]
    private EventSystem _event_system;
    [SerializeField]
    private TextMeshProUGUI _button_text_mesh_pro;
    [SerializeField]
    private bool _main_menu_button;

    private string _button_text;

    private void Start() {
        // Outside arcade mode no button is preselected, whatever the Inspector flag says.
        if (!Parameters.ARCADE) {
            _selected = false;
        }
        if (_selected) {
            // A main-menu button is handed to the EventSystem as its first selection, not selected
            // at once like other buttons.
            if (_main_menu_button) {
                _event_system.firstSelectedGameObject = gameObject;
            }
            else {
                _event_system.SetSelectedGameObject(gameObject);
            }
        }
        _button_text = _button_text_mesh_pro.text;
    }

    private void Update() {
        if (Parameters.ARCADE && _event_system.currentSelectedGameObject == gameObject) {
            if (!_main_menu_button && _button_text_mesh_pro.color != Parameters.CALTEVIO_RED) {
                _button_text_mesh_pro.color = Parameters.CALTEVIO_RED;
            }
            // Only the first character is checked, so the prefix is added once rather than again
            // every frame.
            if (_main_menu_button && !_button_text_mesh_pro.text.Substring(0,1).Equals(">")) {
                _button_text_mesh_pro.SetText(">" + _button_text);
            }
        }
    }

    public void OnSelect(BaseEventData eventData) {
        if (_main_menu_button) {
            _button_text_mesh_pro.SetText(">" + _button_text);
            return;
        }
        _button_text_mesh_pro.color = Parameters.CALTEVIO_RED;
    }

    public void OnDeselect(BaseEventData eventData) {
        _button_text_mesh_pro.SetText(_button_text);
        _button_text_mesh_pro.color = Color.white;
    }
}
