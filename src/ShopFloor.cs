/*
 * Caches this object's own Transform in _floor at start.
 */
using UnityEngine;

public class ShopFloor : MonoBehaviour
{
    [SerializeField] Transform _floor;

    void Start()
    {
        _floor = GetComponent<Transform>();
    }
}
