/*
 * Drives the game's scripts directly with SendMessage and Engine.Frame rather than the example's
 * proximity check, so each test chooses exactly which trigger or collision arrives. xUnit builds a
 * new instance for each test, so the constructor's restart gives every test an empty scene,
 * cleared PlayerPrefs and a time scale of 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZenFulcrum.Track;

/// <summary>
/// Each job through the game's scripts in the example's level. The engine stand-in's state is
/// static, so the tests share one class, which runs them one at a time, each on a new engine.
/// </summary>
public class LevelTests
{
    readonly Level level;
    readonly GamePlay gamePlay;

    public LevelTests()
    {
        // Restart before building; otherwise Find would hit the previous test's objects first.
        Engine.Restart();
        level = new Level();
        gamePlay = level.Train.GetComponent<GamePlay>();
    }

    static void Enter(GameObject mover, string trigger)
    {
        // Find sees only active objects that are not destroyed, so entering a trigger that is
        // already gone throws here.
        mover.SendMessage("OnTriggerEnter", GameObject.Find(trigger).GetComponent<Collider>());
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Vector3 float arithmetic leaves small errors, so positions are compared within 1e-4.
        Assert.True((expected - actual).magnitude < 1e-4, $"{actual} is not {expected}");
    }

    string View() => string.Join(" ", level.Cameras.Where(view => view.activeSelf).Select(view => view.name));

    [Fact]
    public void PassengersWalkToTheirDoorsAndBoardThere()
    {
        var starts = level.Passengers.Select(passenger => passenger.transform.position).ToArray();
        // One frame of one second, so deltaTime is 1. Each passenger starts 3 units from its
        // target along +x, so it is expected at x = -4, facing (1, 0, 0).
        Engine.Frame(1);
        for (int k = 0; k < 4; k++)
        {
            var passenger = level.Passengers[k];
            var facing = (level.Targets[k].transform.position - starts[k]).normalized;
            Near(starts[k] + facing, passenger.transform.position);
            Near(facing, passenger.transform.forward);
            // Another door's target must not board the passenger; only its own target removes it
            // from Find.
            Enter(passenger, level.Targets[(k + 1) % 4].name);
            Assert.NotNull(GameObject.Find(passenger.name));
            Enter(passenger, level.Targets[k].name);
            Assert.Null(GameObject.Find(passenger.name));
        }
    }

    [Fact]
    public void CrossingOffDrivesTheCarToTheSignal()
    {
        var car = GameObject.Find("Car").transform;
        var signal = GameObject.Find("Signal").transform.position;
        var start = car.position;
        Engine.Frame(1);
        // The car's script starts disabled, so a frame leaves the car where it was.
        Near(start, car.position);

        Enter(level.Train, "CrossingOff");
        Engine.Frame(1);
        // The car starts at (15, 0, 25) and the signal is at (5, 0, 25). After one second the car
        // is expected 5 units along, at (10, 0, 25), still 5 short of the signal.
        Assert.Equal(5, (car.position - start).magnitude, 3);
        Assert.Equal((signal - start).magnitude - 5, (signal - car.position).magnitude, 3);

        Enter(car.gameObject, "Signal");
        var stop = car.position;
        Engine.Frame(1);
        Near(stop, car.position);
    }

    [Fact]
    public void CameraButtonCyclesTheViews()
    {
        Assert.Equal("StationCam", View());
        // Eight presses: seven distinct views, then back to the cockpit pair.
        foreach (var view in new[] { "Cockpit CockpitImage", "FrontCamRight", "FrontCamLeft", "MidCamRight", "MidCamLeft", "BackCamRight", "BackCamLeft", "Cockpit CockpitImage" })
        {
            gamePlay.OnChangeCamView();
            Assert.Equal(view, View());
        }
    }

    [Fact]
    public void TriggersAlongTheTrackSwitchTheViews()
    {
        Enter(level.Train, "FrontCamActive");
        Assert.Equal("Cockpit CockpitImage", View());
        Enter(level.Train, "Bridge1");
        Assert.Equal("BridgeCam", View());
        // Each bridge trigger is expected to be gone after use, so Find returns null for it.
        Assert.Null(GameObject.Find("Bridge1"));
        Enter(level.Train, "Bridge2");
        Assert.Equal("FrontCamRight", View());
        Assert.Null(GameObject.Find("Bridge2"));
    }

    [Fact]
    public void FrontCamActiveKeepsTheViewTheButtonChose()
    {
        // Two presses from the station view reach FrontCamRight.
        gamePlay.OnChangeCamView();
        gamePlay.OnChangeCamView();
        Enter(level.Train, "FrontCamActive");
        Assert.Equal("FrontCamRight", View());
    }

    [Fact]
    public void HeadLightButtonTurnsTheHeadLightOnThenOff()
    {
        var headLight = level.Train.transform.FindChild("HeadLight").gameObject;
        gamePlay.OnHeadLightOnOffClick();
        Assert.True(headLight.activeSelf);
        gamePlay.OnHeadLightOnOffClick();
        Assert.False(headLight.activeSelf);
    }

    [Theory]
    [InlineData(3, 4, "LevelFourUnlock")]
    [InlineData(null, 0, null)]
    [InlineData(15, 15, null)]
    public void StayingAtTheEndPointCompletesTheLevel(int? saved, int next, string unlocked)
    {
        // A null row leaves Level unset, and an unset int reads 0.
        if (saved != null)
            PlayerPrefs.SetInt("Level", saved.Value);
        var endPoint = GameObject.Find("EndPoint").GetComponent<Collider>();
        // 201 stays leave the level running; the 202nd completes it.
        for (int step = 0; step <= 200; step++)
            level.Train.SendMessage("OnTriggerStay", endPoint);
        Assert.False(gamePlay.LevelComplete.activeSelf);
        Assert.Equal(1, Time.timeScale);

        level.Train.SendMessage("OnTriggerStay", endPoint);
        Assert.True(gamePlay.LevelComplete.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("EndPoint"));
        // Rows: a saved 3 becomes 4 and sets LevelFourUnlock to "T"; an unset Level stays 0; 15
        // stays 15.
        Assert.Equal(next, PlayerPrefs.GetInt("Level"));
        if (unlocked != null)
            Assert.Equal("T", PlayerPrefs.GetString(unlocked));
    }

    [Fact]
    public void HittingTheBarrierFailsTheLevel()
    {
        var crash = GameObject.Find("Directional Light").GetComponent<AudioSource>();
        var trainSound = level.Train.GetComponent<AudioSource>();
        // The crash sound, both failure panels and frozen time go together, and the train sound is
        // expected to be the opposite.
        void AssertFailed(bool failed)
        {
            Assert.Equal(failed, crash.isPlaying);
            Assert.Equal(!failed, trainSound.isPlaying);
            Assert.Equal(failed, gamePlay.BarrierHitText.activeSelf);
            Assert.Equal(failed, gamePlay.LevelFail.activeSelf);
            Assert.Equal(failed ? 0 : 1, Time.timeScale);
        }

        // A collision with the car must change nothing; only the barrier's collision fails the
        // level.
        level.Train.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Car")));
        AssertFailed(false);
        level.Train.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Barrier")));
        AssertFailed(true);
    }
}
