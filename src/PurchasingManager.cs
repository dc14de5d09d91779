/*
 * Builds a shop menu with one button per animal from the AnimalManager list; all the buttons sit
 * hidden under a holder panel at start. Clicking a button adds that animal to the Player if the
 * Player holds fewer than MaxCapacity animals. BasicFish and SaltFish show the panel and tint it
 * with the colour of _menuButtons[0] or _menuButtons[1]. They then reveal only the buttons whose
 * label matches an animal of the BasicTank or SaltTank type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class PurchasingManager : MonoBehaviour
{
    [SerializeField] Button[] _menuButtons;
    List<EventTrigger.Entry> events = new List<EventTrigger.Entry>();


    [SerializeField] List<Animal> animals;
    [SerializeField] Transform spawningPoint;

    [SerializeField] List<Button> buttons;
    
    [SerializeField] GameObject holders;
    [SerializeField] Button button;



    void Start()
    {
        // This assigns a reference to the AnimalManager's own list, replacing any list set in the
        // inspector.
        animals = FindObjectOfType<AnimalManager>().Animals;

        foreach (Animal animal in animals) {

            // Every animal gets a button, labelled with its name; BasicFish and SaltFish show each
            // category's own.


            Button inst = Instantiate(button, holders.transform);
            buttons.Add(inst);

            inst.gameObject.GetComponentInChildren<Text>().text = animal.Name;


            // The delegate captures this iteration's animal, so each button adds its own animal.
            // The Player is looked up when the button is clicked, not when it is built.
            inst.onClick.AddListener(delegate {

                Player player = FindObjectOfType<Player>();
                if (player.ListSize() < player.MaxCapacity) {
                    player.AddAnimal(animal);
                }

            });

            inst.gameObject.SetActive(false);
        }

        holders.gameObject.SetActive(false);
    }

    public void BasicFish() {

        // Hiding every button first stops the other category's buttons from staying visible after
        // a switch.
        DeactivateButtons();
        holders.gameObject.SetActive(true);

        holders.GetComponent<Image>().color = _menuButtons[0].GetComponent<Image>().color;

        foreach (Button button in buttons) {

            // A button is shown only for the animal whose name it bears.
            foreach (Animal animal in animals) {

                // Buttons are tied to animals only through the Name text on the label.
                if (animal.AnimalType == UnitTypes.ContainerType.BasicTank
                    && button.GetComponentInChildren<Text>().text == animal.Name) {

                    button.gameObject.SetActive(true);
                }
            }
        }
       
    }

    public void SaltFish() {
        DeactivateButtons();
        holders.gameObject.SetActive(true);

        holders.GetComponent<Image>().color = _menuButtons[1].GetComponent<Image>().color;

        foreach (Button button in buttons) {

            foreach (Animal animal in animals) {

                if (UnitTypes.ContainerType.SaltTank == animal.AnimalType
                    && button.GetComponentInChildren<Text>().text == animal.Name) {

                    button.gameObject.SetActive(true);
                }

            }
        }
    }

    void DeactivateButtons() {
        foreach (Button button in buttons) { 
            button.gameObject.SetActive(false);
        }
    }



}
