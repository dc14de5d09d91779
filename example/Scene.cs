/*
 * Build resets the Engine and creates each object through Make, Child or Prefab. It attaches
 * components with Add, which writes named fields by reflection, and ends with one Engine.Frame so
 * that every active script's Start has run before the first command. Prefabs are removed from the
 * scene roots, so they serve only as templates and stay out of FindObjectsOfType. Spots and loose
 * fish stand on the x-z plane and react to the player through Collider overlap.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene: creates the game's objects, sets their serialized fields as the
/// Inspector would and wires the buttons that the scene wires to public methods.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        Engine.Reset();
        GameObject player = Make("Player", 0, 0);
        Add<Player>(player, ("MaxCapacity", 3));
        Add<Collider>(player);
        GameObject camera = Make("Main Camera", 0, -10);
        // This overrides Make's height, placing the camera 10 above and 10 behind the player; the
        // tests expect this offset to be kept, so the player at the Till (10, 0, -10) gives a
        // camera target of (10, 10, -20).
        camera.transform.position = new Vector3(0, 10, -10);
        Add<FollowCamera>(camera, ("_objectFollow", player.transform), ("_lookAtPlayer", true));
        Add<ShopFloor>(Make("Floor", 0, 0));

        // These loose fish are in the scene, and the first test picks them up by walking onto
        // them.
        Fish(Make("Goldfish", 5, 0), UnitTypes.ContainerType.BasicTank);
        Fish(Make("Clownfish", -5, 0), UnitTypes.ContainerType.SaltTank);
        // The list holds prefab fish, which are off the scene, so walking cannot collect them and
        // they don't appear in FindObjectsOfType.
        Add<AnimalManager>(Make("AnimalManager", 0, 0), ("Animals", new List<Animal> {
            Fish(Prefab("Goldfish"), UnitTypes.ContainerType.BasicTank),
            Fish(Prefab("Guppy"), UnitTypes.ContainerType.BasicTank),
            Fish(Prefab("Clownfish"), UnitTypes.ContainerType.SaltTank) }));

        GameObject counter = Trigger(Make("Counter", 0, 10));
        GameObject counterMenu = Child("CounterMenu", counter);
        Add<MenuPopUp>(counter, ("_menuItem", counterMenu));
        Button basic = AddButton(Child("Basic", counterMenu), "Basic");
        // The test checks that the FishPanel takes this colour after Basic is clicked.
        Add<Image>(basic.gameObject, ("color", new Color(0.4f, 0.7f, 1f)));
        Button salt = AddButton(Child("Salt", counterMenu), "Salt");
        Add<Image>(salt.gameObject, ("color", new Color(1f, 0.6f, 0.2f)));
        GameObject fishPanel = Child("FishPanel", counterMenu);
        Add<Image>(fishPanel);
        PurchasingManager shop = Add<PurchasingManager>(Make("Shop", 0, 10), ("_menuButtons", new[] { basic, salt }),
            ("buttons", new List<Button>()), ("holders", fishPanel), ("button", AddButton(Prefab("FishButton"), "Fish")));
        basic.onClick.AddListener(shop.BasicFish);
        salt.onClick.AddListener(shop.SaltFish);

        GameObject menu = Make("Menu", 0, 0);
        Text repair = Child("Repair", menu).AddComponent<Text>();
        Text upgrade = Child("Upgrade", menu).AddComponent<Text>();
        Text capacity = Child("Capacity", menu).AddComponent<Text>();
        // The order Upgrade, Repair, Stock must match the indices 0, 1, 2 that MenuInformation
        // gives its pressed flags. The Repair and Upgrade Text objects share names with these
        // buttons, but click searches only buttons.
        Button[] buttons = { AddButton(Child("Upgrade", menu), "Upgrade"), AddButton(Child("Repair", menu), "Repair"),
            AddButton(Child("Stock", menu), "Stock") };
        MenuInformation information = Add<MenuInformation>(menu, ("Repair", repair), ("Upgrade", upgrade),
            ("Capacity", capacity), ("buttons", buttons), ("_tankItems", new[] { capacity.gameObject, buttons[2].gameObject }));

        Tank(Make("BasicTank", 10, 10), information, UnitTypes.ContainerType.BasicTank);
        Tank(Make("SaltTank", -10, 10), information, UnitTypes.ContainerType.SaltTank);
        // The till and the charger share the tanks' MenuInformation panel.
        Add<CashierSpot>(Trigger(Make("Till", 10, -10)), ("type", "till"), ("cost", 50), ("_menuItem", information));
        Add<ChargingPoint>(Trigger(Make("Charger", -10, -10)), ("type", "charger"), ("_menuItem", information));

        // The worker prefab carries a Renderer for its colour and a NavMeshAgent for moving; the
        // test finds a hired worker near Spawn (0, 0, -10).
        GameObject worker = Prefab("Worker");
        Add<Worker>(worker, ("_startColor", new Color(0.2f, 1f, 0.2f)), ("_endColor", new Color(1f, 0.2f, 0.2f)));
        Add<Renderer>(worker);
        Add<NavMeshAgent>(worker);
        WorkerManager workers = Add<WorkerManager>(Make("WorkerManager", 0, 0),
            ("_worker", worker.GetComponent<Worker>()), ("_spawnerLoc", Make("Spawn", 0, -10).transform));
        AddButton(Make("Hire", 0, 0), "Hire").onClick.AddListener(workers.CreateWorker);

        // This frame runs Start on every active script; MenuInformation's Start, for example,
        // hides the panel.
        Engine.Frame();
    }

    static GameObject Make(string name, float x, float z)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0, z);
        return gameObject;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // A prefab leaves the roots, so it is never framed, triggered or found.
        Engine.Roots.Remove(prefab);
        return prefab;
    }

    static GameObject Trigger(GameObject spot)
    {
        // With radius 1.5 and the player's default radius of 0.5, the player triggers a spot when
        // the centres are closer than 2 units.
        Add<Collider>(spot, ("radius", 1.5f));
        return spot;
    }

    static Animal Fish(GameObject fish, UnitTypes.ContainerType type)
    {
        Add<Collider>(fish);
        return Add<Animal>(fish, ("Name", fish.name), ("AnimalType", type));
    }

    static void Tank(GameObject tank, MenuInformation menu, UnitTypes.ContainerType type)
    {
        // Each array has three entries, one per level. The tests read Capacity 0/1 after Repair
        // and 1/2 after one Upgrade.
        Add<Exibit>(Trigger(tank), ("_menuItem", menu), ("type", type), ("_inTank", new List<Animal>()),
            ("_cost", new[] { 10, 20, 40 }), ("_maxAmount", new[] { 1, 2, 4 }),
            ("_lifeBonus", new[] { 0, 1, 2 }), ("_priceBonus", new[] { 1f, 1.2f, 1.5f }));
    }

    /// <summary>A button whose label is the Text of a child object.</summary>
    static Button AddButton(GameObject gameObject, string label)
    {
        // The label sits on a child Text, so Program.Label finds it through
        // GetComponentInChildren.
        Child("Label", gameObject).AddComponent<Text>().text = label;
        return gameObject.AddComponent<Button>();
    }

    /// <summary>Adds a component and sets its fields, private and inherited ones too, as the Inspector does.</summary>
    static T Add<T>(GameObject gameObject, params (string Name, object Value)[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        foreach ((string name, object value) in fields) {
            // The loop has no condition. A name that no type in the chain declares lets type
            // become null after object, and GetField then throws.
            for (System.Type type = typeof(T); ; type = type.BaseType) {
                // DeclaredOnly asks one type at a time, because GetField on a derived type does
                // not return private fields declared by its base types.
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null) {
                    // The boxed value must be assignable to the field's type, for example
                    // ("MaxCapacity", 3) into an int field.
                    field.SetValue(component, value);
                    break;
                }
            }
        }
        return component;
    }
}
