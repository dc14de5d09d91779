/*
 * A tank the player repairs, upgrades and stocks with carried animals through a shared menu panel.
 * Entering the trigger fills the panel text through Information, and Update then polls three
 * pressed flags. Button 0 raises the level, button 1 marks the tank repaired and enables button 2,
 * and button 2 moves matching animals from the Player with GetAnimals. The per-level arrays _cost,
 * _maxAmount, _lifeBonus and _priceBonus are all indexed by _level. Because the level can reach
 * _maxLevel - 1, each array needs at least _maxLevel entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Exibit : MonoBehaviour
{
    [SerializeField] MenuInformation _menuItem;

    [SerializeField] int _level;
    [SerializeField] int _maxLevel = 3;
    [SerializeField] bool _reapired;

    [SerializeField] bool _menuActive;
    [SerializeField] int[] _cost;
    [SerializeField] int[] _maxAmount;
    [SerializeField] int[] _lifeBonus;
    [SerializeField] float[] _priceBonus;

    /// <summary>
    /// Animals held in the tank; GetAnimals compares their count with _maxAmount at the current
    /// level.
    /// </summary>
    [SerializeField] List<Animal> _inTank;

    public UnitTypes.ContainerType type;



    // Update is called once per frame
    void Update()
    {

        if (_menuActive) {
            // With the default _maxLevel of 3, levels run from 0 to 2. A press at level 1 raises
            // the level to 2 and shows _cost[2]. A press at level 2 shows MAX LEVEL and disables
            // the button.
            if (_menuItem.pressed[0] && _level < _maxLevel-1) {
                _level++;
                _menuItem.pressed[0] = false;
                SetUpgrade(_cost[_level].ToString());
                // The capacity line is refreshed so it shows the new level's larger maximum.
                SetCapacity(_inTank.Count, _maxAmount[_level]);
            }
            else if (_menuItem.pressed[0] && _level >= _maxLevel - 1) {
                SetUpgrade("MAX LEVEL");
                _menuItem.pressed[0] = false;
                _menuItem.buttons[0].interactable = false;
            }

            if (_menuItem.pressed[1]) {
                Debug.Log("Repairo");
                _reapired = true;
                SetRepaired(0);
                _menuItem.pressed[1] = false;
                _menuItem.buttons[1].interactable = false;
                // Stocking is enabled only after repair; Information keeps button 2 disabled while
                // the tank is unrepaired.
                _menuItem.buttons[2].interactable = true;

                SetCapacity(_inTank.Count, _maxAmount[_level]);

            }

            if (_menuItem.pressed[2]) {

                //Move Animals From Player to Tank
                GetAnimals();
                _menuItem.pressed[2] = false;

            }
        }
    }

    public void GetAnimals() {

        Player player = FindObjectOfType<Player>();
        List<Animal> moved = new List<Animal>();

        foreach (Animal animal in player.Animals) {
            // Matching animals are taken in list order until the tank is full at this level. For
            // example, with a maximum of 3 and one animal already inside, only the first two
            // matches are taken.
            if (animal.AnimalType == this.type && _inTank.Count < _maxAmount[_level]) {
                _inTank.Add(animal);
                moved.Add(animal);
            }
        }

        // Animals are removed from the player only after the foreach over player.Animals has
        // finished, so that collection is not changed while it is being enumerated.
        for (int i = moved.Count - 1; i >= 0; i--) {
            player.RemoveAnimal(moved[i]);
        }
    }

    public void AddAnimal(Animal animal) {
        _inTank.Add(animal);
    }

    public void RamoveAnimal(Animal animal) {
        _inTank.Remove(animal);
    }

    public int Cost {
        get { return _cost[_level]; }
    }

    public float PriceBonus {
        get { return _priceBonus[_level]; }
    }

    public int MaxAmount {
        get { return _maxAmount[_level]; }
    }

    public int LifeBonus {
        get { return _lifeBonus[_level]; }
    }

    public bool Repaired  {
        get { return _reapired; }
        set { _reapired = true;}
    }

    public int Level {
        get { return _level; }
        set {
            // The value passed in is ignored; each set raises the level by one, up to _maxLevel - 1.
            if (_level < _maxLevel - 1) {
                _level++;
            }
        }
    }

    public UnitTypes.ContainerType GetUnitTypes () {
        return type;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            Information();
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

    void Information() {
        _menuItem.SetActive();


        if (_level < _maxLevel) {
            SetUpgrade(_cost[_level].ToString());
        }
        else {
            SetUpgrade("Max Level");
            _menuItem.buttons[0].interactable = false;
        }

        // Until the tank is repaired, the repair line shows the current level's cost, stocking
        // stays disabled and capacity reads 0/0.
        if (!_reapired) {
            SetRepaired(_cost[_level]);
            _menuItem.buttons[2].interactable = false;
        }
        else {
            _menuItem.Repair.text = "Repair: N/A";
            _menuItem.buttons[1].interactable = false;
        }

        if (_reapired) {
            SetCapacity(_inTank.Count, _maxAmount[_level]);
        }
        else { SetCapacity(0, 0); }
    }

    void SetUpgrade(string message) {
        _menuItem.Upgrade.text = "Upgrade: £" + message;
    }

    void SetCapacity(int current, int max) {
        _menuItem.Capacity.text = "Capacity: " + current + "/" +max;
    }

    void SetRepaired(int cost) {
        _menuItem.Repair.text = "Repair: £" + cost;
    }
}
