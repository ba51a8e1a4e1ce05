using System;
using UnityEngine;

/// <summary>
/// The start: a bus level with five riders boarding through two doors, run for twelve seconds of
/// frames at 60 per second.
/// </summary>
public static class Program
{
    public static void Main()
    {
        BusScene scene = BusScene.Build(5);
        Host.Frame(1f / 60f);
        scene.Layout();
        var taken = scene.Board();
        Host.Run(12 * 60);

        Console.WriteLine("HUD clock: " + scene.ui.gameTimeText.text);
        Console.WriteLine("Passengers: " + scene.ui.passenge.text);
        for (int i = 0; i < taken.Count; i++)
        {
            DancePeople rider = scene.riders[i];
            Vector3 offset = rider.transform.position - taken[i].transform.position;
            Console.WriteLine(rider.gameObject.name + " door " + rider.doorIndex + " -> " + taken[i].name
                + " at " + rider.transform.position + ", " + offset.magnitude.ToString("F2") + " m from the seat, "
                + (rider.danceAnimator.GetCurrentAnimatorStateInfo(0).IsName(rider.seatIdleStateName) ? "seated" : "standing"));
        }
    }
}
