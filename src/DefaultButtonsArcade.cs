/*
 * In arcade mode, gives focus to a chosen button whenever this object is enabled, and clears focus
 * when it is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DefaultButtonsArcade : MonoBehaviour {

  [SerializeField]
  private GameObject _initial_button;
  
  [SerializeField]
  private EventSystem _event_system;

  void OnEnable() {
    if ( _initial_button && Parameters.ARCADE ) {
      _event_system.SetSelectedGameObject( _initial_button );
    }
  }

  void OnDisable() {
    if (Parameters.ARCADE) {
      _event_system.SetSelectedGameObject( null );
    }
  }
}
