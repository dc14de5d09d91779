/*
 * Each test begins with Play, which rebuilds the scene with Scene.Build, runs commands through
 * Program.Run and keeps only the last screen split into lines, so Assert.Contains must match a
 * whole line. Run then continues on the same scene. Some tests read components such as Exibit,
 * CashierSpot and ChargingPoint to check state the screen doesn't print. The worker tests rest on
 * frame counts, so speeds, durations and the Engine's step order set their thresholds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, on the example's scene and through its commands. The scene is shared state, so
/// these tests stay in one class, which xunit runs one at a time.
/// </summary>
public class JobTests
{
    static string[] Play(params string[] commands)
    {
        Scene.Build();
        string[] screen = null;
        foreach (string command in commands) {
            screen = Run(command);
        }
        return screen;
    }

    static string[] Run(string command) => Program.Run(command).Split('\n');

    [Fact]
    public void WalkingOntoLooseFishPicksThemUp()
    {
        // The carried list keeps the pickup order. Assert.Empty holds because the prefab fish are
        // off the scene.
        Assert.Contains("Carrying 2 of 3: Goldfish, Clownfish", Play("walk Goldfish", "walk Clownfish"));
        Assert.Empty(Object.FindObjectsOfType<Animal>());
    }

    [Fact]
    public void TheCounterSellsBasicFishWhileThePlayerHasRoom()
    {
        string[] screen = Play("walk Counter");
        Assert.Contains("[Basic]", screen);
        Assert.Contains("[Salt]", screen);
        // The Floor is 10 units from the Counter, so walking there ends the overlap and the menu
        // leaves the screen.
        Assert.DoesNotContain("[Basic]", Run("walk Floor"));

        // Play rebuilds the scene, so this part starts with the player carrying nothing.
        screen = Play("walk Counter", "click Salt");
        Assert.Contains("[Clownfish]", screen);
        Assert.DoesNotContain("[Goldfish]", screen);
        Assert.Contains("Carrying 1 of 3: Clownfish", Run("click Clownfish"));
        Assert.DoesNotContain("[Clownfish]", Run("click Basic"));

        Play("walk Counter", "click Basic");
        Image[] images = Object.FindObjectsOfType<Image>();
        // The FishPanel's colour matches the Basic button's colour (0.4, 0.7, 1).
        Assert.Equal(images.First(i => i.gameObject.name == "Basic").color, images.First(i => i.gameObject.name == "FishPanel").color);
        Run("click Goldfish");
        Run("click Guppy");
        Assert.Contains("Carrying 3 of 3: Goldfish, Guppy, Goldfish", Run("click Goldfish"));
        // With 3 of 3 carried, further clicks leave the list unchanged.
        Assert.Contains("Carrying 3 of 3: Goldfish, Guppy, Goldfish", Run("click Guppy"));
    }

    [Fact]
    public void ATankIsRepairedThenStockedWithItsOwnFishAndUpgradedToTheLastLevel()
    {
        // The player now carries three fish, and the tank is still unrepaired, so Stock is
        // disabled.
        string[] screen = Play("walk Goldfish", "walk Clownfish", "walk Counter", "click Basic", "click Guppy",
            "walk BasicTank", "click Stock");
        Assert.Contains("Stock can't be pressed.", screen);
        screen = Run("click Repair");
        Assert.Contains("Repair: £0", screen);
        Assert.Contains("Capacity: 0/1", screen);
        // The Goldfish went into the basic tank; the Clownfish, a salt fish, stayed with the
        // player.
        Assert.Contains("Carrying 2 of 3: Clownfish, Guppy", Run("click Stock"));
        screen = Run("click Upgrade");
        Assert.Contains("Upgrade: £20", screen);
        Assert.Contains("Capacity: 1/2", screen);
        Run("click Upgrade");
        // The third upgrade reaches the last entry of the three-entry level arrays.
        Assert.Contains("Upgrade: £MAX LEVEL", Run("click Upgrade"));
        Exibit tank = Object.FindObjectsOfType<Exibit>().First(e => e.type == UnitTypes.ContainerType.BasicTank);
        tank.Level = tank.Level + 1;
        // Forcing Level past the last level leaves Cost at the last _cost entry, 40.
        Assert.Equal(40, tank.Cost);
        // Leaving the tank hides the panel, so its texts leave the screen.
        Assert.DoesNotContain("Upgrade: £MAX LEVEL", Run("walk Floor"));
    }

    [Fact]
    public void ATillIsRepairedThenPurchased()
    {
        Assert.Contains("Upgrade can't be pressed.", Play("walk Till", "click Upgrade"));
        Assert.Contains("[Purchase]", Run("click Repair"));
        string[] screen = Run("click Purchase");
        Assert.Contains("[Purchase] (can't be pressed)", screen);
        // Two of the shown lines read exactly "N/A".
        Assert.Equal(2, screen.Count(line => line == "N/A"));
        screen = Run("walk BasicTank");
        // The shared panel, reopened at an unrepaired tank, shows its own values, so no state from
        // the till carries over.
        Assert.Contains("Capacity: 0/0", screen);
        Assert.Contains("[Stock] (can't be pressed)", screen);
    }

    [Fact]
    public void AHiredWorkerStaffsTheTillAndRechargesAtTheCharger()
    {
        Play("walk Till", "click Repair", "click Purchase", "walk Floor", "click Hire");
        Worker worker = Object.FindObjectOfType<Worker>();
        CashierSpot till = Object.FindObjectsOfType<CashierSpot>().First(spot => spot.type == "till");
        ChargingPoint charger = Object.FindObjectOfType<ChargingPoint>();
        Material material = worker.GetComponent<Renderer>().sharedMaterial;
        Assert.True(Vector3.Distance(new Vector3(0, 0, -10), worker.transform.position) < 1);
        Assert.Same(worker, till.CheckWorker);

        // The till is 10 units from Spawn, which at 0.1 per frame takes 100 frames, so 200 frames
        // is enough.
        Run("frames 200");
        Assert.Equal(till.transform.position, worker.transform.position);
        Color working = material.GetColor("_myColor");
        Run("frames 2000");
        // Green (0.2, 1, 0.2) moves toward red (1, 0.2, 0.2), so red rises and green falls.
        Assert.True(material.GetColor("_myColor").r > working.r && material.GetColor("_myColor").g < working.g);

        Run("frames 1300");
        Assert.Null(till.CheckWorker);
        Assert.Same(worker, charger.CheckWorker);
        Run("frames 300");
        // The charger is 20 units from the till, which takes 200 frames at 0.1 per frame.
        Assert.Equal(charger.transform.position, worker.transform.position);
        Run("frames 4000");
        Assert.Same(worker, till.CheckWorker);
    }

    [Fact]
    public void TwoWorkersTakeTurnsAtTheOneCharger()
    {
        Play("walk Till", "click Repair", "click Purchase", "walk Floor", "click Hire", "click Hire");
        Worker[] workers = Object.FindObjectsOfType<Worker>();
        CashierSpot till = Object.FindObjectsOfType<CashierSpot>().First(spot => spot.type == "till");
        ChargingPoint charger = Object.FindObjectOfType<ChargingPoint>();
        bool[] charging = new bool[2];
        int[] backAtTheTill = new int[2];
        // 180 samples of 100 frames cover 18000 frames. A return is counted when a worker last
        // seen at the charger is next seen at the till, at 100-frame granularity.
        for (int sample = 0; sample < 180; sample++) {
            Run("frames 100");
            for (int i = 0; i < 2; i++) {
                if (charger.CheckWorker == workers[i]) {
                    charging[i] = true;
                }
                else if (charging[i] && till.CheckWorker == workers[i]) {
                    charging[i] = false;
                    backAtTheTill[i]++;
                }
            }
        }
        Assert.Equal(2, backAtTheTill[0]);
        Assert.Equal(1, backAtTheTill[1]);
    }

    [Fact]
    public void TheCameraEasesTowardThePlayerPlusItsStartingOffset()
    {
        // After one frame the camera is halfway from (0, 10, -10) toward (10, 10, -20); 20 more
        // frames bring it the rest of the way.
        Assert.Contains("Camera at (5.00, 10.00, -15.00)", Play("walk Till"));
        Assert.Contains("Camera at (10.00, 10.00, -20.00)", Run("frames 20"));
    }
}
