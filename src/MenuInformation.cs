using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up panel that tanks, tills and chargers share. Buttons: 0 Upgrade (a till relabels it
/// Purchase), 1 Repair, 2 Stock; a click sets its entry in pressed until the spot reads it.
/// </summary>
public class MenuInformation : MonoBehaviour
{
    public Button[] buttons;
    public bool[] pressed;
    public Text Repair, Upgrade, Capacity;

    [SerializeField] GameObject[] _tankItems;

    void Start()
    {
        pressed = new bool[buttons.Length];
        for (int i = 0; i < buttons.Length; i++) {
            int index = i;
            buttons[i].onClick.AddListener(delegate { pressed[index] = true; });
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles the panel, since spots call it both on entering and on leaving.
    /// </summary>
    public void SetActive() {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    /// <summary>
    /// Hides the tank-only items for a till.
    /// </summary>
    public void DeactivateItems() {
        foreach (GameObject item in _tankItems) {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the tank-only items again and gives the next spot fresh buttons, with no press pending.
    /// </summary>
    public void ActitvateItems() {
        foreach (GameObject item in _tankItems) {
            item.SetActive(true);
        }
        foreach (Button button in buttons) {
            button.interactable = true;
        }
        System.Array.Clear(pressed, 0, pressed.Length);
    }
}
