/*
 * Drives the Rob script through Host.Run commands against the in-memory world, then checks the
 * ped's animation, both money totals, the relationship and the wanted level. The player stands at
 * the origin, so a ped's distance is its x value.
 */
using System;
using System.IO;
using GTA;
using RobMoney;
using Xunit;

public class RobTests
{
    /// <summary>
    /// Each test builds its own writer and the constructor points Console at it, so Contains only
    /// sees text written during that test.
    /// </summary>
    StringWriter output = new StringWriter();

    // The host creates the script once; each test starts with an empty world.
    static RobTests()
    {
        new Rob();
    }

    public RobTests()
    {
        // Only the world is reset: Script.Bindings is static and never cleared, so the single Rob
        // created by the static constructor stays bound to M for every test.
        World.Peds.Clear();
        World.Player = new Player();
        Console.SetOut(output);
    }

    [Fact]
    public void RobsThePedAndDrawsACop()
    {
        // Placed at x 1.5, under the 2-unit limit from the player at 0, with 80 to hand over; the
        // cop is 20 units off.
        Host.Run("ped CivMale 1.5 80");
        Host.Run("ped Cop 20 0");
        Host.Run("aim 0");
        Host.Run("M");
        Ped ped = World.Peds[0];
        Assert.Equal("amb@cartcommon/give_obj", ped.Animation.Playing);
        Assert.Equal(80, World.Player.Money);
        Assert.Equal(0, ped.Money);
        Assert.Equal(Relationship.Respect, ped.Relationship);
        Assert.Equal(1, World.Player.WantedLevel);
        // The ped's money is now 0, so a second press gives the no-money message instead.
        Host.Run("M");
        Assert.Contains("This person doesn't have money", output.ToString());
    }

    // From 2 units on nothing is taken; cops and peds 6 units away are left alone.
    [Theory]
    [InlineData("CivFemale 4 50", "ped/handsup")]
    [InlineData("Medic 4 50 car", "veh@std/shock_front")]
    [InlineData("Cop 1 50", null)]
    [InlineData("CivMale 6 50", null)]
    public void ThreatensWithoutTaking(string ped, string animation)
    {
        Host.Run("ped " + ped);
        Host.Run("aim 0");
        Host.Run("M");
        Assert.Equal(animation, World.Peds[0].Animation.Playing);
        Assert.Equal(50, World.Peds[0].Money);
        Assert.Equal(0, World.Player.Money);
    }
}
