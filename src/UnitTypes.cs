/*
 * Container kinds used to match an animal's type to a tank.
 */
using UnityEngine;

public static class UnitTypes 
{
    public enum ContainerType {
        BasicTank, SaltTank, FancyTank
    }
}
