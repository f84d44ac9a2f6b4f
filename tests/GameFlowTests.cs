/*
 * Checks the menu, intro, scene-manager, police-countdown, ending, pause and credits scripts
 * against the game-time moments at which they act. Each test builds its objects in code, advances
 * time with To, After and Edge, and reads level changes from Application.loadedLevel. Edge pins
 * each moment to within a tenth of a second by checking false just before it and true just after.
 * Intro and Pause fill the shared fields that the tests then inspect.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class GameFlowTests : Scene
{
    /// <summary>
    /// Host.Run takes a duration, so this runs from the current game time up to the absolute time
    /// t.
    /// </summary>
    static void To(float t) => Host.Run(t - Time.time);
    // False just before game time t, true just after.
    static void Edge(float t, Func<bool> f) { To(t - 0.1f); Assert.False(f()); To(t + 0.1f); Assert.True(f()); }
    /// <summary>
    /// The relative form: at game time 12, After(65, f) checks false at 76.9 and true at 77.1.
    /// </summary>
    static void After(float s, Func<bool> f) => Edge(Time.time + s, f);
    static Func<bool> Level(int n) => () => Application.loadedLevel == n;
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// Presses the up arrow and steps one frame so the scripts read the press.
    /// </summary>
    static void Key() { Host.Press(KeyCode.UpArrow); Host.Step(); }

    static GameObject Car() => Off(Make("PoliceCar").With<Animator>().gameObject);
    /// <summary>
    /// The car counts as arrived only when it is active and its Police trigger was set.
    /// </summary>
    static bool Cops(GameObject car) => car.activeSelf && car.GetComponent<Animator>().Got("Police");

    /// <summary>
    /// A fresh inactive car goes first, ahead of any pairs the caller passes.
    /// </summary>
    static SceneManagementScript Manager(params (string, object)[] f) =>
        Make("Scene Manager").With<SceneManagementScript>(f.Prepend(("policeCar", Car())).ToArray());

    static countdownScript Clock(GameObject car)
    {
        // The timekeeper starts inactive; it gets its own animator and text, plus the car's
        // animator.
        var go = Off(Make("Timekeeper"));
        return go.With<countdownScript>(("anim", go.With<Animator>()), ("timeText", go.With<Text>()), ("policeCar", car), ("panim", car.GetComponent<Animator>()));
    }

    SceneManagementScript smc;
    GameObject intro, pl, canvas;
    Animator introAnim;
    AudioSource music;
    Transform sky;

    // Intro camera facing +x, inactive player, skybox camera, level music.
    void Intro()
    {
        intro = Make("IntroCam");
        // The intro camera faces +x, so a skybox rotation copied from it is not the identity.
        intro.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        (pl = Make("FPSController")).With<pauseScript>();
        sky = Make("3D Skybox Camera").With<SkyboxScript>(("introCam", intro.With<Camera>()), ("playercam", Make("Eye", parent: pl.transform).With<Camera>())).transform;
        // The player is handed over inactive; A3 and Timings check that it is active after the
        // handover.
        smc = Manager(("introcam", intro), ("player", Off(pl)), ("introcamanim", introAnim = intro.With<Animator>()), ("levelMusic", music = Sound("Music")));
    }

    pauseScript Pause()
    {
        // The full player from Scene, whose camera carries the postVHSPro that ToggleVHS flips.
        Player();
        return player.With<pauseScript>(("pauseCanvas", canvas = Off(Make("PauseCanvas"))), ("fpsControl", fpc), ("pint", pint), ("iint", item),
            ("pauseMusic", music = Sound("PauseMusic")), ("vhs", cam.GetComponent<postVHSPro>()));
    }

    [Fact]
    public void A1_TitleIntro()
    {
        Host.AddScene(6, "IntroHighway", null);
        Text play = Make("PlayText").With<Text>(), credits = Make("Credits").With<Text>();
        var vhs = Make("Cam").With<postVHSPro>();
        play.enabled = credits.enabled = vhs.enabled = false;
        var tick = Sound("CloclTick");
        var fade = Make("Fade").With<Animator>();
        Make("Menu").With<PlayScript>(("playText", play), ("credits", credits), ("vhs", vhs), ("clockTick", tick), ("kyle", Sound("Kyle")), ("fadeanim", fade));
        // The menu timeline: play text on at 3 s and off at 7, VHS on at 5.5, tick at 53, credits
        // at 57.4, fade with credits off at 65.4, level 6 at 67.4.
        Edge(3, () => play.enabled);
        Edge(5.5f, () => vhs.enabled);
        Edge(7, () => !play.enabled);
        Edge(53, () => tick.isPlaying);
        Edge(57.4f, () => credits.enabled);
        Edge(65.4f, () => fade.Got("Fade") && !credits.enabled);
        Edge(67.4f, Level(6));
        // The tick found by name after the load to level 6 is the object made before it, so it
        // survived the load.
        Assert.Same(tick.gameObject, GameObject.Find("CloclTick"));
    }

    [Fact]
    public void A2_HighwayIntro()
    {
        Host.Load(6);
        var tick = Sound("CloclTick");
        var cam = Make("IntroCam", 1, 2, 3);
        var fade = Make("Fade").With<Animator>();
        cam.With<IntroHighwaySceneScript>(("fadein", fade), ("drone", Sound("Drone")));
        // On the first frame the tick, made before the script, is parented to the intro camera and
        // moved onto it, and the fade-in starts.
        Host.Step();
        Assert.Same(cam.transform, tick.transform.parent);
        Assert.Equal(cam.transform.position, tick.transform.position);
        Assert.True(fade.Got("Fade"));
        To(10);
        // Return at 10 s fades out, and level 2 loads at 11.
        Host.Press(KeyCode.Return);
        Host.Step();
        Assert.True(fade.Got("FadeOut"));
        Edge(11, Level(2));
    }

    [Fact]
    public void A3_LevelIntroHandover()
    {
        Intro();
        // Two presses before 5 s do nothing. The first press after that starts the intro
        // animation, the next leaves the intro camera on, and the third hands control to the
        // player.
        To(4.9f); Key(); Key();
        Assert.False(introAnim.Got("Start"));
        To(5.1f); Key();
        Assert.True(introAnim.Got("Start"));
        Key();
        Assert.True(intro.activeSelf);
        Key();
        Assert.True(!intro.activeSelf && pl.activeSelf && pl.GetComponent<pauseScript>().isIngame);
    }

    [Fact]
    public void A4_MidnightCheck()
    {
        smc = Manager();
        smc.MidnightCheck();
        // Midnight means the real clock hour is 0, so the expected result depends on when the test
        // runs.
        Assert.Equal(DateTime.Now.Hour < 1, smc.isMidnight);
        Assert.StartsWith(smc.isMidnight ? "It's Midnight, precisely " : "It's not midnight, it's ", Host.Log.Last());
        // The check script reports midnight whatever the time and loads level 1 on its first
        // frame.
        Make("Check").With<midnightCheckScript>();
        Host.Step();
        Assert.StartsWith("It's Midnight, precisely ", Host.Log.Last());
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void A5_PoliceCall()
    {
        Player();
        var banner = Make("Banner");
        var objective = banner.With<Text>();
        var clock = Clock(Car());
        item.Set("timekeep", clock.gameObject).Set("objectiveScript", banner.With<objectiveScript>(("anim", banner.With<Animator>()), ("objective", objective)));
        var lights = Make("Lamp").With<Light>().gameObject.With<LightScript>();
        var hall = Make("Hall").With<Light>();
        GameObject tv1 = Make("TV1"), tv2 = Make("TV2"), crashScene = Off(Make("Crash")), car = Car();
        AudioSource crash = Sound("CarCrash"), down = Sound("PowerDown"), cue = Sound("PowerCue");
        smc = Manager(("policeCar", car), ("lytscript", new[] { lights }), ("levelLights", new[] { hall }), ("tvscreens", new[] { tv1, tv2 }),
            ("carCrash", crash), ("powerdown", down), ("powerdowncue", cue), ("carcrashScene", crashScene), ("countdown", 3));
        var phone = Thing("Phone");
        Host.Step();
        Click(phone);
        // The first phone click calls the police, allows the bad death, shows the clock and starts
        // the crash. A second click at 1 s does not replay the stopped crash.
        Assert.True(item.calltheLaw && pint.canDieBad && clock.gameObject.activeSelf && crash.isPlaying && crashScene.activeSelf);
        crash.Stop();
        To(1); Click(phone);
        Assert.False(crash.isPlaying);
        To(2.5f);
        Assert.Equal("Survive until the police get here", objective.text);
        Assert.Equal("0:13", clock.GetComponent<Text>().text);
        // At 5 s the lamp, the hall light and both screens go out, and the power-down sounds play.
        Edge(5, () => !lights.enabled && !hall.enabled && !tv1.activeSelf && !tv2.activeSelf && down.isPlaying && cue.isPlaying);
        // The manager's countdown, set to 3, reads 1 at 7.1 s and 0 at 12.
        To(7.1f); Assert.Equal(1, smc.countdown);
        To(12); Assert.Equal(0, smc.countdown);
        smc.CopsAppear();
        Assert.True(Cops(car));
    }

    [Fact]
    public void A6_PoliceClock()
    {
        var car = Car();
        var clock = Clock(car);
        var (anim, text) = (clock.GetComponent<Animator>(), clock.GetComponent<Text>());
        clock.gameObject.SetActive(true);
        clock.CountDownStart();
        // seen starts with an empty entry so the first change is recorded; Skip(1) drops that
        // entry before the comparison.
        var seen = new[] { "" }.ToList();
        while (Time.time < 15.8f) { Host.Step(); if (seen.Last() != text.text) seen.Add(text.text); }
        Assert.True(anim.Got("Fadein"));
        // Range(0, 16), reversed and formatted, gives 0:15 down to 0:00, one text per change up to
        // 15.8 s.
        Assert.Equal(Enumerable.Range(0, 16).Reverse().Select(s => "0:" + s.ToString("00")), seen.Skip(1));
        Edge(16, () => anim.Got("Fadeout"));
        Edge(21, () => Cops(car));
    }

    [Fact]
    public void A7_EndingsAndCredits()
    {
        // The player box sits at the origin; the End trigger is at z 10 and TheEnd at z 20.
        pl = Box(Make("FPSController", tag: "Player"), 1);
        void At(float z) => pl.transform.position = new Vector3(0, 0, z);
        fpc = pl.With<FirstPersonController>();
        canvas = Off(Make("EndCanvas"));
        GameObject tape = Off(Make("StopTape")), farmer = Make("NewFarmer");
        AudioSource cue = Sound("EndCue"), drone = Sound("TapeDrone"), music = Sound("Music");
        music.Play();
        var fade = Make("Fade").With<Animator>();
        Box(Make("End", 0, 0, 10), 2, true).With<endgameScript>(("canvas", canvas), ("endgameCue", cue), ("fpc", fpc));
        Box(Make("TheEnd", 0, 0, 20), 2, true).With<endthegamescript>(("levelFade", fade), ("stopTape", tape), ("jonmusic", music),
            ("fp", fpc), ("breathing", music), ("clock", music), ("tapedrone", drone), ("cry", music));
        Host.AddScene(5, "Credits", () => Make("Roll").With<EndCredits_Manager>());
        Host.Step();
        At(20);
        // Reaching TheEnd starts the end fade. At 6 s control, music and fade stop and the stop
        // tape and drone come on, but the game quits only after a key press.
        Host.Step();
        Assert.True(fade.Got("end"));
        Edge(6, () => !fade.enabled && !fpc.enabled && !music.isPlaying && tape.activeSelf && drone.isPlaying);
        Assert.False(Host.Quit);
        Key();
        Assert.True(Host.Quit);
        fpc.enabled = true;
        At(10);
        Host.Step();
        float t0 = Time.time;
        // The End trigger pauses listeners while its cue ignores the pause, and the farmer is
        // hidden.
        Assert.True(canvas.activeSelf && cue.isPlaying && cue.ignoreListenerPause && AudioListener.pause);
        Assert.False(fpc.enabled || farmer.activeSelf);
        // Leaving and re-entering a second later does not move the load: level 5 still comes 33 s
        // after the first entry, with listeners unpaused.
        At(0);
        To(t0 + 1);
        At(10);
        Edge(t0 + 33, Level(5));
        Assert.False(AudioListener.pause);
        // Return in the credits loads level 7.
        Host.Press(KeyCode.Return);
        Host.Step();
        Assert.Equal(7, Application.loadedLevel);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void A8_PauseMenu()
    {
        var pause = Pause();
        Host.Step();
        pause.isIngame = true;
        // Two rounds: the first unpauses with Escape and the second with ContinueButton. Both must
        // restore the cursor, the time scale, the controls and the audio.
        for (int i = 0; i < 2; i++)
        {
            Host.Press(KeyCode.Escape);
            Host.Step();
            Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible && Time.timeScale == 0);
            Assert.False(fpc.enabled || pint.enabled || item.enabled);
            Assert.True(canvas.activeSelf && music.isPlaying && music.ignoreListenerPause && AudioListener.pause);
            if (i == 0) { Host.Press(KeyCode.Escape); Host.Step(); } else pause.ContinueButton();
            Assert.True(Cursor.lockState == CursorLockMode.Confined && !Cursor.visible && Time.timeScale == 1);
            Assert.True(fpc.enabled && pint.enabled && item.enabled);
            Assert.False(canvas.activeSelf || music.isPlaying || AudioListener.pause);
        }
        var vhs = cam.GetComponent<postVHSPro>();
        pause.ToggleVHS(); Assert.False(vhs.enabled);
        pause.ToggleVHS(); Assert.True(vhs.enabled);
        // Exit goes to level 0, registered here to build a Reloaded object. After two frames the
        // player is destroyed, game time moves again and listeners are unpaused.
        Host.AddScene(0, "House", () => Make("Reloaded"));
        pause.TogglePause();
        pause.ExitButton();
        Host.Step();
        var t = Time.time;
        Host.Step();
        Assert.True(GameObject.Find("Reloaded") && !player && Time.time > t && !AudioListener.pause);
    }

    [Fact]
    public void A9_ObjectiveBanner()
    {
        var banner = Make("Banner");
        var anim = banner.With<Animator>();
        var text = banner.With<Text>();
        var obj = banner.With<objectiveScript>(("anim", anim), ("objective", text));
        Host.Step();
        foreach (var (name, line) in new[] { ("SecondObjective", "Find a way into the office"), ("Crowbar", "Find something to pry the door open with"),
            ("Clerk", "Find a way into the office"), ("CopsWait", "Survive until the police get here") })
        {
            // Triggers recorded before this round are skipped, so seen() gives only this round's
            // triggers, then the text.
            int n = Host.Triggers(anim).Count;
            Func<string> seen = () => string.Join(" ", Host.Triggers(anim).Skip(n)) + ":" + text.text;
            text.text = "";
            obj.ObjectiveChange(name);
            // The change fades out at once and leaves the text alone.
            Assert.Equal("Fadeout:", seen());
            After(2, () => seen() == "Fadeout Fadein:" + line);
            // After measures from the previous check at about 2.1 s, so the final Fadeout comes
            // about 10 s after the change.
            After(7.9f, () => seen() == "Fadeout Fadein Fadeout:" + line);
        }
    }

    [Fact]
    public void Timings()
    {
        Intro();
        To(5.1f); Key();
        // With one press at 5.1 s and no more, music starts at 10.1 and the handover comes by
        // itself at 60.1. Until then the skybox copies the intro camera's rotation; afterwards it
        // returns to the identity.
        Edge(10.1f, () => music.isPlaying);
        Assert.Equal(intro.transform.rotation, sky.rotation);
        Edge(60.1f, () => !intro.activeSelf && pl.activeSelf && pl.GetComponent<pauseScript>().isIngame);
        Assert.Equal(Quaternion.identity, sky.rotation);
        foreach (var level in new[] { 4, 5 })
        {
            // At levels 4 and 5 the manager goes to level 3 after 65 s, and the post-credit
            // manager after 125 s.
            Host.Load(level); Manager(); After(65, Level(3));
            Host.Load(level); Make("Post").With<postCreditSceneManager>(); After(125, Level(3));
        }
        // Credits at level 6 go to level 5 after 100 s; WinGame at level 0 shows its canvas, turns
        // off control and goes to level 5 after 33 s.
        Host.Load(6); Make("Roll").With<EndCredits_Manager>(); After(100, Level(5));
        Host.Load(0);
        canvas = Off(Make("Win Game Canvas"));
        fpc = Make("FPSController").With<FirstPersonController>();
        Make("Win").With<WinGameScript>(("canvas", canvas), ("fpc", fpc)).WinGame();
        Assert.True(canvas.activeSelf && !fpc.enabled);
        After(33, Level(5));
        Host.Load(6);
        Sound("CloclTick");
        var drone = Sound("Drone");
        Make("IntroCam").With<IntroHighwaySceneScript>(("fadein", Make("Fade").With<Animator>()), ("drone", drone));
        float t0 = Time.time;
        // Left alone, the highway intro starts the drone 68 s in and loads level 2 at 132.
        Edge(t0 + 68, () => drone.isPlaying);
        Edge(t0 + 132, Level(2));
    }

    [Fact]
    public void CountdownRollover()
    {
        var car = Car();
        var clock = Clock(car);
        clock.gameObject.SetActive(true);
        Host.Step();
        // From 1:00, 1.1 s of countdown reads 0:49. After EndCountdown the clock fades, the police
        // come and the seconds stay at 49 for two more seconds.
        clock.minuteint = 1;
        clock.secondint = 0;
        clock.CountDownStart();
        Host.Run(1.1f);
        Assert.Equal("0:49", clock.GetComponent<Text>().text);
        clock.EndCountdown();
        Assert.True(clock.GetComponent<Animator>().Got("Fadeout") && Cops(car));
        Host.Run(2);
        Assert.Equal(49, clock.secondint);
    }

    [Fact]
    public void PauseBeforeIngame()
    {
        var pause = Pause();
        Host.Step();
        // isIngame is never set here, so Escape must leave the game unpaused.
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.False(pause.isPaused || canvas.activeSelf || AudioListener.pause || Time.timeScale == 0);
    }

    [Fact]
    public void LevelDependentStarts()
    {
        Host.Load(1);
        Intro();
        var pause = Make("Pause").With<pauseScript>();
        Host.Step();
        // At level 1 the manager reports midnight and both pause scripts are in game from the
        // first frame. The skybox is at the identity, and a key at 6 s does not start the intro.
        Assert.True(smc.isMidnight && pl.GetComponent<pauseScript>().isIngame && pause.isIngame);
        Assert.Equal(Quaternion.identity, sky.rotation);
        To(6); Key();
        Assert.False(introAnim.Got("Start"));
        Host.Load(3);
        Intro();
        Host.Step();
        // At level 3 the skybox is also at the identity from the first frame.
        Assert.Equal(Quaternion.identity, sky.rotation);
        Host.Load(0);
        // At level 0, a manager told it is midnight loads level 1 on its first frame.
        Manager(("isMidnight", true));
        Host.Step();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Empty(Host.Exceptions);
    }
}
