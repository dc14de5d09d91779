/*
 * Collectible animal with life, size, cost and bonus values; when the object named Player enters
 * its trigger, it is handed to the Player and its own object is destroyed.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
    public string Name = "noName";
    public int Life = 3;
    public int Size = 1;
    public int Cost;
    public int Bonus;
    public UnitTypes.ContainerType AnimalType;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        if (other.gameObject.name == "Player") {
            FindObjectOfType<Player>().AddAnimal(this);
            Destroy(this.gameObject);
        }
    }


}
