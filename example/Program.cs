// The start: plays the Unity engine's part for one level, through the engine stand-in in stubs/
// and the game's scripts as they are. Without an argument the train ends the level at the end
// point; with "barrier" it hits the barrier on the track instead and the level fails.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZenFulcrum.Track;

const float step = 0.02f; // Unity's default physics step; one step a frame
var level = new Level();
var train = level.Train;
var gamePlay = train.GetComponent<GamePlay>();
var headLight = train.transform.FindChild("HeadLight").gameObject;
var end = GameObject.Find("EndPoint").transform.position;
if (args.Contains("barrier"))
    GameObject.Find("Barrier").transform.position = new Vector3(0, 0, 70);
PlayerPrefs.SetInt("Level", 1); // as the level menu sets it
var touching = new HashSet<(GameObject, GameObject)>();
int frame = 0;
Report("the level starts");

for (frame = 1; frame <= 1000 && Time.timeScale > 0; frame++)
{
    // The UI's buttons, pressed at the station.
    if (frame == 25)
    {
        gamePlay.OnChangeCamView();
        Report("camera button");
    }
    if (frame == 50)
    {
        gamePlay.OnHeadLightOnOffClick();
        Report("headlight button");
    }
    Engine.Frame(step);
    // The train leaves once every passenger has boarded.
    if (level.Passengers.All(passenger => !passenger))
        train.transform.position = Vector3.MoveTowards(train.transform.position, end, 10 * Time.deltaTime);
    Physics();
    if (frame % 50 == 0)
        Report("so far");
}
Report("the level is over");

// Delivers what the engine's physics would: a mover meets whatever comes within 1 unit of it.
void Physics()
{
    foreach (var mover in level.Movers)
        foreach (var other in level.Triggers)
        {
            if (!mover || !other || (mover.transform.position - other.transform.position).magnitude > 1)
                continue;
            bool entered = touching.Add((mover, other));
            if (other.CompareTag("Barrier"))
            {
                if (entered)
                    mover.SendMessage("OnCollisionEnter", new Collision(other));
            }
            else
                mover.SendMessage(entered ? "OnTriggerEnter" : "OnTriggerStay", other.GetComponent<Collider>());
            if (entered)
                Report($"{mover.name} meets {other.name}");
        }
}

string OnOff(GameObject source) => source.GetComponent<AudioSource>().isPlaying ? "on" : "off";

string Shown(IEnumerable<GameObject> objects) => string.Join(" ", objects.Where(shown => shown.activeSelf).Select(shown => shown.name));

void Report(string what)
{
    Console.WriteLine($"[{frame * step:F2}s] {what}: train at {train.transform.position}, sound {OnOff(train)}, crash sound {OnOff(GameObject.Find("Directional Light"))}, headlight {(headLight.activeSelf ? "on" : "off")}; view: {Shown(level.Cameras)}; panels: {Shown(level.Panels)}; time scale {Time.timeScale}; Level {PlayerPrefs.GetInt("Level")}, LevelTwoUnlock \"{PlayerPrefs.GetString("LevelTwoUnlock")}\"");
    Console.WriteLine("  " + string.Join("; ", level.Movers.Skip(1).Select(mover => mover ? $"{mover.name} at {mover.transform.position} facing {mover.transform.forward}" : $"{mover.name} boarded")));
}
