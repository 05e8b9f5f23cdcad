using System.Linq;
using UnityEngine;
using ZenFulcrum.Track;

/// <summary>
/// The level's objects, built as the level scene would build them. The track runs along z from
/// the station at 0 to the end point at 80; the passengers wait beside the train.
/// </summary>
public class Level
{
    public readonly GameObject Train = new GameObject("Train");
    /// <summary>The cameras and panels that GamePlay switches.</summary>
    public readonly GameObject[] Cameras, Panels;
    public readonly GameObject[] Passengers, Targets;
    /// <summary>What moves, and what it can meet.</summary>
    public readonly GameObject[] Movers, Triggers;

    public Level()
    {
        var gamePlay = Train.AddComponent<GamePlay>();
        Train.AddComponent<AudioSource>().Play();
        Hidden("HeadLight").transform.SetParent(Train.transform);
        // Each entry both sets a GamePlay field and fills the array, so readers of Cameras see the
        // same objects GamePlay switches; StationCam is the only one left shown.
        Cameras = new[]
        {
            gamePlay.CockpitCamera = Hidden("Cockpit"),
            gamePlay.CockpitImage = Hidden("CockpitImage"),
            gamePlay.StationCam = new GameObject("StationCam"),
            gamePlay.FrontCamRight = Hidden("FrontCamRight"),
            gamePlay.FrontCamLeft = Hidden("FrontCamLeft"),
            gamePlay.MidCamRight = Hidden("MidCamRight"),
            gamePlay.MidCamLeft = Hidden("MidCamLeft"),
            gamePlay.BackCamRight = Hidden("BackCamRight"),
            gamePlay.BackCamLeft = Hidden("BackCamLeft"),
            gamePlay.BridgeCam = Hidden("BridgeCam"),
        };
        Panels = new[]
        {
            gamePlay.PlayPanel = new GameObject("PlayPanel"),
            gamePlay.BarrierHitText = Hidden("BarrierHitText"),
            gamePlay.LevelComplete = Hidden("LevelComplete"),
            gamePlay.LevelFail = Hidden("LevelFail"),
        };
        // Found by name as the crash sound; its AudioSource starts out not playing.
        new GameObject("Directional Light").AddComponent<AudioSource>();

        var car = Place("Car", "Untagged", 15, 25);
        // Disabled, so Engine.Frame skips it and the car stays put until something enables it.
        car.AddComponent<MoveTowardsSignal>().enabled = false;
        // The target for door k sits at x = -2, z = 3k - 7.5, so at z = -4.5, -1.5, 1.5 and 4.5;
        // its tag equals its name.
        Targets = Enumerable.Range(1, 4).Select(door => Place($"Door{door}Target", $"Door{door}Target", -2, 3 * door - 7.5f)).ToArray();
        Passengers = new[] { Passenger<MoveTowardsDoorOne>(1), Passenger<MoveTowardsDoorTwo>(2), Passenger<MoveTowardsDoorThree>(3), Passenger<MoveTowardsDoorFour>(4) };
        // Train comes first, because the example's report skips the first mover.
        Movers = new[] { Train, car }.Concat(Passengers).ToArray();
        // The barrier sits at x = 10, more than 1 unit from the track at x = 0, so the train meets
        // it only if it is moved onto the track. Bridge1 and Bridge2 share a tag but not a name.
        Triggers = new[]
        {
            Place("FrontCamActive", "FrontCamActive", 0, 5),
            Place("CrossingOff", "CrossingOff", 0, 20),
            Place("Bridge1", "BridgeCamCollider", 0, 40),
            Place("Bridge2", "BridgeCamCollider", 0, 60),
            Place("EndPoint", "EndPoint", 0, 80),
            Place("Signal", "Signal", 5, 25),
            Place("Barrier", "Barrier", 10, 70),
        }.Concat(Targets).ToArray();
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        // Inactive objects are unseen by Find and get no frames from Engine.Frame.
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Place(string name, string tag, float x, float z)
    {
        var placed = new GameObject(name) { tag = tag };
        // The collider is what gets handed to OnTriggerEnter and OnTriggerStay.
        placed.AddComponent<Collider>();
        placed.transform.position = new Vector3(x, 0, z);
        return placed;
    }

    static GameObject Passenger<T>(int door) where T : MonoBehaviour, new()
    {
        // Placed 3 units short of its door target in x, on the same z; for door 1 that is (-5, 0,
        // -4.5) against (-2, 0, -4.5).
        var passenger = Place("Passenger" + door, "Untagged", -5, 3 * door - 7.5f);
        passenger.AddComponent<T>();
        return passenger;
    }
}
