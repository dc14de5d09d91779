/*
 * A CashierSpot that also reports whether a position lies within one unit of it.
 */
using UnityEngine;

public class ChargingPoint : CashierSpot
{

    public bool InCharger(Vector3 pos) {

        if (Vector3.Distance(transform.position, pos) < 1) {
             return true;
        }

        return false;
    }
}
