/*
 * A till the player can repair and then buy through a shared menu panel, and which one Worker can
 * then occupy. While the Player is inside the trigger, Update polls the panel's pressed flags each
 * frame. An unrepaired spot offers only Repair (button 1), and a repaired but unbought one offers
 * only Purchase (button 0). Once bought, both buttons are disabled. Workers claim and release the
 * spot with SetWorker and RemoveWorker, and read Purchased, Repaired and CheckWorker to find a
 * free one.
 */
using UnityEngine;

public class CashierSpot : MonoBehaviour
{
    [SerializeField] public string type = "till";
    [SerializeField] Worker _worker;
    /// <summary>
    /// The same cost is shown as both the repair price and the purchase price.
    /// </summary>
    [SerializeField] int cost;
    [SerializeField] bool repaired;

    [SerializeField] bool _purchased;
    [SerializeField] bool _menuActive;
    [SerializeField] MenuInformation _menuItem;

    private void Update()
    {
        if (_menuActive)
        {
            if (repaired) {

                if (!_purchased) {

                    if (_menuItem.buttons[0].interactable != true) {
                        _menuItem.buttons[0].interactable = true;
                    }
                    _menuItem.buttons[1].interactable = false;
                    _menuItem.Repair.text = "Repair: £ N/A";
                    _menuItem.Upgrade.text = "Purchase:  £ " + cost;
                    _menuItem.buttons[0].GetComponentInChildren<UnityEngine.UI.Text>().text = "Purchase";

                    if (_menuItem.pressed[0]) {
                        _purchased = true;
                    }

                    // The flag is cleared on every frame this branch runs, so a press counts only
                    // on the frame it is read.
                    _menuItem.pressed[0] = false;
                }
                else {
                    _menuItem.buttons[0].interactable = false;
                    _menuItem.buttons[1].interactable = false;
                    _menuItem.Upgrade.text = "N/A";
                    _menuItem.Repair.text = "N/A";
                }


            }
            else {

                _menuItem.buttons[0].interactable = false;
                _menuItem.Upgrade.text = "Purchase: £ N/A";
                _menuItem.Repair.text = "Repair: £ " + cost;
                if (_menuItem.pressed[1]) {
                    repaired = true;
                    // Clearing the flag at once stops one press from being read again on the next
                    // frame.
                    _menuItem.pressed[1] = false;
                }

            }
        }
    }

    public void SetWorker(Worker worker) {
        _worker = worker;
    }

    public void RemoveWorker() {
        _worker = null;
    }


    public bool Purchased {
        get { return _purchased; }
    }

    public bool Repaired {
        get { return repaired; }
    }

    public Worker CheckWorker {
        get { return _worker; }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" )
        {
            _menuItem.SetActive();
            _menuItem.DeactivateItems();
            _menuActive = true;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            _menuItem.ActitvateItems();
            _menuItem.SetActive();
            _menuActive = false;
        }
    }
}
