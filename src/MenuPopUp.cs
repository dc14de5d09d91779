/*
 * Hides a menu object at start, shows it while the object named Player is inside this trigger, and
 * hides it again when the Player leaves.
 */
using UnityEngine;

public class MenuPopUp : MonoBehaviour
{
    [SerializeField] GameObject _menuItem;
    // Start is called before the first frame update
    void Start()
    {
        _menuItem.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            _menuItem.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player" && _menuItem.activeSelf) {
            _menuItem.SetActive(false);
        }
    }
}
