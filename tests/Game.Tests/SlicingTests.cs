/*
 * Checks the EzySlice extension methods on a scaled, rotated crate: planes that cross its collider
 * give hulls, and planes that miss it give null.
 */
using EzySlice;
using UnityEngine;
using Xunit;

public class SlicingTests : GameTest
{
    [Fact]
    public void APlaneThroughAnObjectGivesTwoHullsAndOneThatMissesGivesNull()
    {
        Boot();
        // A turned, doubled crate: its collider reaches 1 unit around (0, 5, 0).
        GameObject crate = new GameObject("Crate");
        crate.AddComponent<Collider>().radius = 0.5f;
        crate.transform.position = new Vector3(0, 5, 0);
        crate.transform.rotation = Quaternion.Euler(0, 0, 90);
        crate.transform.localScale = Vector3.one * 2;
        Material cut = new Material(GameSetting.SliceMaterial);

        // With a reach of 1 unit around y 5, the crate's top is at y 6: 5.9 cuts it and 6.1 misses
        // it.
        Assert.NotNull(crate.Slice(new Vector3(0, 5.9f, 0), Vector3.up, cut));
        Assert.Null(crate.Slice(new Vector3(0, 6.1f, 0), Vector3.up, cut));

        // The same holds along x, from -1 to 1: -0.9 cuts into two pieces and 1.1 misses.
        Assert.Equal(2, crate.SliceInstantiate(new Vector3(-0.9f, 5, 0), Vector3.right, cut).Length);
        Assert.Null(crate.SliceInstantiate(new Vector3(1.1f, 5, 0), Vector3.right, cut));
    }
}
