using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void WalkingOntoALooseFishPicksItUp()
    {
        Engine.Reset();
        var player = new GameObject("Player");
        player.AddComponent<Collider>();
        var carrier = player.AddComponent<Player>();
        var fish = new GameObject("Goldfish");
        fish.transform.position = new Vector3(5, 0, 0);
        fish.AddComponent<Collider>();
        var goldfish = fish.AddComponent<Animal>();
        Engine.Frame();

        player.transform.position = fish.transform.position;
        Engine.Frame();

        Assert.Equal(new[] { goldfish }, carrier.Animals);
        Assert.Empty(Object.FindObjectsOfType<Animal>());
    }
}
