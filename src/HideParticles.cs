/*
 * Moves this object to z 500 when the main menu canvas takes the front sorting value, and to
 * _hidden_z_value (-100) when it takes the back value. It moves only from those two exact z
 * values.
 */
using UnityEngine;

public class HideParticles : MonoBehaviour
{
    [SerializeField]
    private Canvas _main_menu;
    private const int _hidden_z_value = -100;

    private void Update() {
        if (_main_menu.sortingOrder == Parameters.MAIN_MENU_FRONT && gameObject.transform.position.z == _hidden_z_value) {
            gameObject.transform.SetPositionAndRotation(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 500), gameObject.transform.rotation);
        }
        else if (_main_menu.sortingOrder == Parameters.MAIN_MENU_BACK && gameObject.transform.position.z == 500) {
            gameObject.transform.SetPositionAndRotation(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, _hidden_z_value), gameObject.transform.rotation);
        }
    }
}
