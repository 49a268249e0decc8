// The start: runs each scene as the engine would and prints one line after each step saying what
// the scripts changed. Unity is not here; stubs/UnityEngine stands in for it.
using System;
using System.Linq;
using UnityEngine;

// Every check here is only printed, one "step: result" line per step; nothing is asserted.
static void Step(string step, string result) => Console.WriteLine(step + ": " + result);
// Shows the draws of the latest Frame only, since Scenes.Frame clears GUI.drawn before its OnGUI
// passes.
static string Drawn() => GUI.drawn.Count == 0 ? "nothing drawn" : string.Join(", ", GUI.drawn.Select(d => d.texture.name + " at " + d.rect));
static string Shown(GameObject[] cars) => string.Join(" ", cars.Where(car => car.active).Select(car => car.name)) + " shown";
// Reads the first wheel only: a car's child 0 is its wheels object, whose child 0 is wheel0.
static string Wheels(GameObject car) => car.name + " wheels " + car.transform.GetChild(0).GetChild(0).renderer.material.name;

Console.WriteLine("== Menu");
var menu = Scenes.Menu();
Step("Start, Music unset", "music playing " + menu.music.audio.isPlaying);
PlayerPrefs.SetInt("Music", 1);
menu.music.musiccc_on();
Step("Music 1, musiccc_on", "music playing " + menu.music.audio.isPlaying);
PlayerPrefs.SetInt("Music", 0);
menu.music.music_off();
Step("Music 0, music_off", "music playing " + menu.music.audio.isPlaying);
menu.play.OnMouseUp();
Step("click play", "panel shown " + menu.panel.active);
menu.close.OnMouseUp();
Step("click close (deactivatte)", "panel shown " + menu.panel.active);
menu.play.OnMouseUp();
Step("click play again", "panel shown " + menu.panel.active);
menu.close1.OnMouseUp();
Step("click close (deactivatte1)", "panel1 shown " + menu.panel1.active + ", play's panel shown " + menu.panel.active);
// Escape stays pressed for every Frame until it is set back to None; each Frame runs close's
// Update and OnGUI, first on the desktop, then on Android.
Input.keyUp = KeyCode.Escape;
Scenes.Frame(1, menu.close);
Step("Escape on the desktop", "panel shown " + menu.panel.active);
Application.platform = RuntimePlatform.Android;
Scenes.Frame(2, menu.close);
Step("Escape on Android", "panel shown " + menu.panel.active);
Input.keyUp = KeyCode.None;
menu.play.OnMouseUp();
Step("click play", "panel shown " + menu.panel.active);
// The platform is static and Scenes.Load does not reset it, so it is set back here.
Application.platform = RuntimePlatform.WindowsPlayer;

Console.WriteLine("== Flag selection");
// The buttons are made in click_statess order, so casting the enum gives a button's index.
var (buttons, flag) = Scenes.Flags(0, 1);
var p_up = buttons[(int)click_statess.p_up];
var op_down = buttons[(int)click_statess.op_down];
string Flags() => "player shows " + p_up.playerflages_guitexture.texture.name + ", opponent shows " + p_up.oppontflages_guitexture.texture.name
    + ", saved " + PlayerPrefs.GetInt("playerteam") + "/" + PlayerPrefs.GetInt("oppentsteam") + ", flag object shows " + (flag.flag_guitexture.texture?.name ?? "nothing");
// The one-shot lists are not cleared within a scene, so each call lists every sound played so far.
string Sounds() => string.Join(" ", buttons.SelectMany(button => button.audio.playedOneShots).Select(clip => clip.name));
Step("Start with saved 0/1", Flags() + "; sounds: " + Sounds());
p_up.OnMouseEnter();
Step("hover p_up", "sounds: " + Sounds());
Scenes.Click(p_up);
Step("click p_up", Flags() + "; player plays " + p_up.playerflages_guitexture.animation.playing);
// The stub's clips play until EndClips stops them, so this click lands while player_out still
// plays.
Scenes.Click(p_up);
Step("click p_up while player_out plays", Flags() + ", state " + p_up.state_player);
Scenes.EndClips(buttons);
Step("end player_out", Flags() + "; player plays " + p_up.playerflages_guitexture.animation.playing);
// The first EndClips ended player_out; this one ends player_in.
Scenes.EndClips(buttons);
Step("end player_in", "state " + p_up.state_player);
Scenes.Click(op_down);
Scenes.EndClips(buttons);
Scenes.EndClips(buttons);
Step("click op_down, end its clips", Flags() + ", state " + op_down.state_oppont);
Scenes.Click(op_down);
Scenes.EndClips(buttons);
Scenes.EndClips(buttons);
Step("click op_down past 0, end its clips", Flags());
Step("IsMobile on the desktop", p_up.IsMobile().ToString());
Application.platform = RuntimePlatform.Android;
Step("IsMobile on Android", p_up.IsMobile().ToString());
Application.platform = RuntimePlatform.WindowsPlayer;

Console.WriteLine("== Garage");
var garage = Scenes.Garage();
Step("Start, nothing saved", Wheels(garage.cars[0]));
Scenes.Frame(0, garage);
Step("OnGUI", Drawn());
// In the stub, only a GUI.Button whose rect contains (350, 100) reports the click.
Scenes.GuiClick(350, 100, garage);
Step("click the blue rect", Wheels(garage.cars[0]) + ", saved " + PlayerPrefs.GetInt("selectedWheel") + ", highlighted " + GUI.drawn.Last().rect);
// From car 0, three next clicks end on car 2; the tests expect no wrap past it.
for (int i = 0; i < 3; i++)
{
    Scenes.GuiClick(700, 260, garage);
    Step("click next car", Shown(garage.cars) + ", " + Wheels(garage.cars.First(car => car.active)) + ", saved Car " + PlayerPrefs.GetInt("Car"));
}
Scenes.GuiClick(100, 260, garage);
Step("click previous car", Shown(garage.cars) + ", saved Car " + PlayerPrefs.GetInt("Car"));
Scenes.GuiClick(10, 10, garage);
Step("click on no button", Shown(garage.cars) + ", " + Wheels(garage.cars[0]) + ", saved Car " + PlayerPrefs.GetInt("Car"));

Console.WriteLine("== Race");
// Load keeps PlayerPrefs, so Music, and the Car and selectedWheel saved in the garage, reach the
// race scene's Start calls.
PlayerPrefs.SetInt("Music", 1);
var race = Scenes.Race();
Step("Start (Loading)", "Player shown " + race.loading.Player.active + ", Oponenet shown " + race.loading.Oponenet.active);
Step("Start (SetSelectedCar)", Shown(race.selected.cars) + ", " + Wheels(race.selected.cars[PlayerPrefs.GetInt("Car")]));
// Each Frame also resumes due coroutines, which is what starts the race music; the tests expect
// nothing drawn at whole seconds such as 5.
foreach (float time in new[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5f, 5.5f, 6f })
{
    Scenes.Frame(time, race.countDown);
    Step("frame at " + time + " s", Drawn() + ", music playing " + race.music.audio.isPlaying);
}
// The body, tagged AI, is child 0 because it is made before the two wheel objects.
var aiBody = race.ai.transform.GetChild(0).collider;
string Brakes() => "rear brakes " + race.ai.wheelRL.brakeTorque + "/" + race.ai.wheelRR.brakeTorque + ", inSector " + race.ai.inSector + ", isBreaking " + race.ai.isBreaking;
// 55 is above the sector's minCarSpeed of 40, and 38 is below it.
race.ai.currentSpeed = 55;
race.sector.OnTriggerStay(aiBody);
Step("AI car at 55 in the brake zone", Brakes());
race.ai.currentSpeed = 38;
race.sector.OnTriggerStay(aiBody);
Step("AI car at 38 in the brake zone", Brakes());
race.sector.OnTriggerExit(aiBody);
Step("AI car leaves the brake zone", Brakes());
race.finish.OnTriggerEnter(aiBody);
// Finish_Script's message comes through Debug.Log, which the stub prints to the console.
Step("AI car crosses the finish", "the line above");
// It is made mid-scene, so the constructor adds it to GameObject.all; the tests expect its Player
// tag to give the win message.
var playerCar = new GameObject("playercar") { tag = "Player" };
race.finish.OnTriggerEnter(playerCar.AddComponent<Collider>());
Step("player's car crosses the finish", "the line above");
race.finish.OnTriggerEnter(new GameObject("untagged").AddComponent<Collider>());
Step("untagged object crosses the finish", "no line");
