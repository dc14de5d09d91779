using System.Collections.Generic;
using UnityEngine;

public class AnimalManager : MonoBehaviour
{

    /// <summary>
    /// Filled in the Inspector; PurchasingManager reads this list in its Start to build the shop
    /// buttons.
    /// </summary>
    public List<Animal> Animals;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
