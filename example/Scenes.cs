// The engine's part, done by hand since Unity is not here: each method builds one scene's objects
// with the scripts and their Inspector values (blank named placeholders for art and sound) and
// calls Start; Click and Frame feed input and time as the engine would.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>Unloads the last scene: its objects, draws, waits, time and input go.</summary>
    public static void Load()
    {
        // Find and GetChild search this list, so objects left from the last scene would still be
        // found. PlayerPrefs is not cleared, which is how saved settings pass from one scene to
        // the next.
        GameObject.all.Clear();
        // Without this, coroutines of the last scene would resume in this one at its next Frame.
        MonoBehaviour.ClearCoroutines();
        GUI.drawn.Clear();
        // Waits are stored as absolute resume times, so the clock restarts before any Start
        // schedules one.
        Time.timeSinceLevelLoad = 0;
        Input.keyUp = KeyCode.None;
        Screen.width = 800;
        Screen.height = 600;
    }

    /// <summary>
    /// Parenting is set through Transform.parent alone; the stub finds children by scanning
    /// GameObject.all, so child order is creation order.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>Red, blue, yellow and black wheels, in the garage's rects order.</summary>
    static Material[] WheelColors() =>
        new[] { "red", "blue", "yellow", "black" }.Select(name => new Material { name = name }).ToArray();

    /// <summary>Hidden cars whose root's first child holds four wheel renderers.</summary>
    static GameObject[] Cars()
    {
        // Three cars, all hidden; the wheels object is a car's first child, so
        // GetChild(0).GetChild(j) reaches wheel j, whose Renderer has no material until a script
        // sets one.
        var cars = new GameObject[3];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = new GameObject("car" + i);
            cars[i].active = false;
            var wheels = Child("wheels", cars[i]);
            for (int j = 0; j < 4; j++)
                Child("wheel" + j, wheels).AddComponent<Renderer>();
        }
        return cars;
    }

    /// <summary>
    /// panel starts hidden and is the object that Play_Script opens and deactivatte closes; panel1
    /// starts shown. Start runs on the two closers and the music only, since Play_Script has no
    /// Start.
    /// </summary>
    public static (Play_Script play, GameObject panel, deactivatte close, GameObject panel1, deactivatte1 close1, MusicPlayer music) Menu()
    {
        Load();
        var panel = new GameObject("panel");
        panel.active = false;
        var play = new GameObject("play").AddComponent<Play_Script>();
        play.gameobject = panel;
        var close = Child("close", panel).AddComponent<deactivatte>();
        close.gameobject = panel;
        var panel1 = new GameObject("panel1");
        var close1 = Child("close", panel1).AddComponent<deactivatte1>();
        close1.gameobject = panel1;
        var musicObject = new GameObject("music");
        musicObject.AddComponent<AudioSource>();
        var music = musicObject.AddComponent<MusicPlayer>();
        close.Start();
        close1.Start();
        music.Start();
        return (play, panel, close, panel1, close1, music);
    }

    /// <summary>The flag selection with the saved teams; buttons are p_up, p_down, op_up, op_down.</summary>
    public static (FlagSelector[] buttons, Flag_Script flag) Flags(int playerteam, int oppentsteam)
    {
        Load();
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("playerteam", playerteam);
        PlayerPrefs.SetInt("oppentsteam", oppentsteam);
        var menu = new GameObject("selectionmenu");
        var player = Child("player", menu);
        var opponent = Child("opponent", menu);
        player.AddComponent<Animation>();
        opponent.AddComponent<Animation>();
        var playerflages = player.AddComponent<GUITexture>();
        var oppontflages = opponent.AddComponent<GUITexture>();
        var flages = Enumerable.Range(0, 10).Select(i => new Texture2D { name = "flag" + i }).ToArray();
        var flag = new GameObject("flag").AddComponent<Flag_Script>();
        flag.flag_guitexture = flag.gameObject.AddComponent<GUITexture>();
        flag.flages_texture2d = flages;
        var buttons = new FlagSelector[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Buttons are made in enum order and named after their click_statess, so buttons[i]
            // has BtnType i.
            var button = new GameObject(((click_statess)i).ToString());
            button.AddComponent<AudioSource>();
            buttons[i] = button.AddComponent<FlagSelector>();
            buttons[i].BtnType = (click_statess)i;
            // All four buttons share the same two GUITextures and flag array, so a click on any
            // button changes what every button sees.
            buttons[i].playerflages_guitexture = playerflages;
            buttons[i].oppontflages_guitexture = oppontflages;
            buttons[i].flages_texture2d = flages;
            buttons[i].click_BtnSound = new AudioClip { name = "click" };
            buttons[i].swipeSound = new AudioClip { name = "swipe" };
        }
        // Start runs only after all four buttons exist.
        foreach (var button in buttons)
            button.Start();
        return (buttons, flag);
    }

    public static Gardge_GUI Garage()
    {
        Load();
        var garage = new GameObject("garage").AddComponent<Gardge_GUI>();
        garage.cars = Cars();
        garage.cars[0].active = true;
        garage.colors = WheelColors();
        garage.redWheel = new Texture { name = "redWheel" };
        garage.blueWheel = new Texture { name = "blueWheel" };
        garage.yellowWheel = new Texture { name = "yellowWheel" };
        garage.blackWheel = new Texture { name = "blackWheel" };
        garage.selectWheelTexture = new Texture { name = "selectWheel" };
        garage.emptyStyle = new GUIStyle();
        garage.Start();
        return garage;
    }

    /// <summary>
    /// Start runs for loading, selected and music only; countDown, sector and finish are driven by
    /// Frame and by direct trigger calls.
    /// </summary>
    public static (Loading loading, SetSelectedCar selected, CountDown_GUI countDown, MusicPlayer music, AIBrakeSector sector, AICarScript ai, Finish_Script finish) Race()
    {
        Load();
        var loading = new GameObject("loading").AddComponent<Loading>();
        loading.Player = new GameObject("Player");
        loading.Oponenet = new GameObject("Oponenet");
        var selected = new GameObject("cars").AddComponent<SetSelectedCar>();
        selected.cars = Cars();
        selected.colors = WheelColors();
        var countDown = new GameObject("countdown").AddComponent<CountDown_GUI>();
        countDown.signalTexture1 = new Texture { name = "signal1" };
        countDown.signalTexture2 = new Texture { name = "signal2" };
        countDown.signalTexture3 = new Texture { name = "signal3" };
        countDown.signalTexture4 = new Texture { name = "signal4" };
        var musicObject = new GameObject("music");
        musicObject.AddComponent<AudioSource>();
        var music = musicObject.AddComponent<MusicPlayer>();
        // With false, the tests find the music starting only at about 5.85 s, through a coroutine
        // that Frame resumes.
        music.is_stage_1_sound = false;
        var sector = new GameObject("brakesector").AddComponent<AIBrakeSector>();
        sector.gameObject.AddComponent<Collider>();
        // The tests expect these numbers back: a brake torque of 500 above a speed of 40.
        sector.minCarSpeed = 40;
        sector.maxBreakTorque = 500;
        var ai = new GameObject("aicar").AddComponent<AICarScript>();
        // The body is made before the wheels so it is the AI car's child 0, where the tests and
        // Program look for its collider.
        var body = Child("body", ai.gameObject);
        body.tag = "AI";
        body.AddComponent<Collider>();
        ai.wheelRL = Child("wheelRL", ai.gameObject).AddComponent<WheelCollider>();
        ai.wheelRR = Child("wheelRR", ai.gameObject).AddComponent<WheelCollider>();
        var finish = new GameObject("finish").AddComponent<Finish_Script>();
        finish.gameObject.AddComponent<Collider>();
        loading.Start();
        selected.Start();
        music.Start();
        return (loading, selected, countDown, music, sector, ai, finish);
    }

    /// <summary>A mouse click on a scene object: hover, then release.</summary>
    public static void Click(FlagSelector button)
    {
        button.OnMouseEnter();
        button.OnMouseUp();
    }

    /// <summary>One frame at the given time, with the host's GUI click if any.</summary>
    public static void Frame(float time, params MonoBehaviour[] scripts)
    {
        // Time is set first so that StepCoroutines compares resume times with the new time.
        // GUI.drawn is cleared so that, after the frame, it holds only this frame's draws.
        Time.timeSinceLevelLoad = time;
        MonoBehaviour.StepCoroutines();
        GUI.drawn.Clear();
        // Every Update runs before any OnGUI. Type.GetMethod(string) finds public methods only,
        // and a script without the method is skipped.
        foreach (var script in scripts)
            script.GetType().GetMethod("Update")?.Invoke(script, null);
        foreach (var script in scripts)
            script.GetType().GetMethod("OnGUI")?.Invoke(script, null);
    }

    /// <summary>A GUI click: one OnGUI pass with the click at (x, y).</summary>
    public static void GuiClick(float x, float y, MonoBehaviour script)
    {
        // The click lasts for one pass and is then cleared, so no later Frame presses a button
        // again; the time stays unchanged.
        GUI.click = (x, y);
        Frame(Time.timeSinceLevelLoad, script);
        GUI.click = null;
    }

    /// <summary>Ends the flags' playing clips and lets the buttons see it.</summary>
    public static void EndClips(FlagSelector[] buttons)
    {
        // Find matches only active objects on this path; both clips stop whether they are playing
        // or not, then one frame runs every button so each sees its clip end.
        GameObject.Find("selectionmenu/player").animation.Stop();
        GameObject.Find("selectionmenu/opponent").animation.Stop();
        Frame(Time.timeSinceLevelLoad, buttons);
    }
}
