using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fish the player carries. The host moves the player; the object must be named "Player".
/// </summary>
public class Player : MonoBehaviour
{
    public List<Animal> Animals = new List<Animal>();
    public int MaxCapacity;

    public void AddAnimal(Animal animal) {
        Animals.Add(animal);
    }

    public void RemoveAnimal(Animal animal) {
        Animals.Remove(animal);
    }

    public int ListSize() {
        return Animals.Count;
    }
}
