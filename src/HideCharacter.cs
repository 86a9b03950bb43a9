/*
 * Keeps this sprite's sorting order in step with the main menu canvas, switching between the two
 * menu sorting values when the canvas does. Any other combination of values is left unchanged.
 */
using UnityEngine;

public class HideCharacter : MonoBehaviour
{
    [SerializeField]
    private Canvas _main_menu;

    private void Update() {
        if (_main_menu.sortingOrder == Parameters.MAIN_MENU_FRONT && gameObject.GetComponent<SpriteRenderer>().sortingOrder == Parameters.MAIN_MENU_BACK) {
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = Parameters.MAIN_MENU_FRONT;
        }
        else if (_main_menu.sortingOrder == Parameters.MAIN_MENU_BACK && gameObject.GetComponent<SpriteRenderer>().sortingOrder == Parameters.MAIN_MENU_FRONT) {
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = Parameters.MAIN_MENU_BACK;
        }
    }
}
