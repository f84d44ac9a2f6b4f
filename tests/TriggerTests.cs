/*
 * Tests the level's trigger zones, its timed camera and intro sequences, and scene dressing such
 * as flickering lights, random TVs, creaking doors, a spinning wheel and the post-processing
 * material cache. The constructor starts every test on level 6, and Dispose fails a test if Host
 * recorded any exception during it. Zone tests put the player into 2-unit trigger boxes with Walk
 * and check what the zone's scripts changed. Timed tests run Host to just before and just after a
 * deadline, and random tests seed UnityEngine.Random so their counts repeat. Some fields hold
 * objects built by a shared setup method and are read by the tests that call it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using Xunit;
using Random = UnityEngine.Random;

public class TriggerTests : Scene, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so level 6 is loaded before every test.
    /// </summary>
    public TriggerTests() : base(6) { }

    /// <summary>
    /// xUnit calls Dispose after each test, so an exception thrown inside any script during the
    /// test fails it.
    /// </summary>
    public void Dispose() => Assert.Empty(Host.Exceptions);

    /// <summary>
    /// A 2-unit trigger box centred at height 1 and the given z; Walk(z) puts the player inside it.
    /// </summary>
    static GameObject Zone(float z) => Box(Make("Zone", 0, 1, z), 2, true);

    /// <summary>
    /// Moves the player straight to the spot and runs one frame, so a zone is entered or left
    /// without any movement in between.
    /// </summary>
    void Walk(float z)
    {
        player.transform.position = new Vector3(0, 1, z);
        Host.Step();
    }

    [Fact]
    public void F1_ExitsAndPrompts()
    {
        Player();
        Zone(5).With<HighwayWallPrompt>(("storytext", story));
        Zone(10).With<HighwayNextLevel>();
        Host.Step();
        // The wall prompt shows its line for 4 seconds and leaves the level unchanged; only the
        // zone at z 10 loads level 4.
        Walk(5);
        Assert.Equal("I really shouldn't stray off the path.", story.text);
        Host.Run(3.9f);
        Assert.NotEmpty(story.text);
        Host.Run(0.2f);
        Assert.Empty(story.text);
        Assert.Equal(6, Application.loadedLevel);
        Walk(10);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void F2_InsideAndOutside()
    {
        Player();
        Zone(5).With<InsideDetector>();
        Zone(10).With<OutsideDetector>();
        Host.Step();
        // Entering a detector's zone sets only its own flag, and leaving clears it.
        Walk(5);
        Assert.True(item.isInside && !item.isOutside);
        Walk(0);
        Assert.False(item.isInside || item.isOutside);
        Walk(10);
        Assert.True(item.isOutside && !item.isInside);
        Walk(0);
        Assert.False(item.isInside || item.isOutside);
    }

    /// <summary>
    /// Set by CueZone and read by the tests that call it.
    /// </summary>
    AudioSource music;
    AudioSource[] cues;
    GameObject decoy;
    Animator creep;

    // One zone holding every one-shot cue of F3.
    void CueZone()
    {
        // All one-shot scripts share one zone at z 5, so a single Walk(5) fires them together.
        Player();
        var z = Zone(5);
        // The knock sound is a child of the zone. The strings cue goes to ItemInteraction, and the
        // others are handed to their scripts by field.
        cues = new[] { Sound("Strings"), Sound("Wood"), Make("Knock", parent: z.transform).With<AudioSource>(), Sound("Cue"), Sound("BoxCue"), Sound("Body") };
        item.Set("strings", cues[0]);
        z.With<StringScript>();
        z.With<TableScareScript>(("breakwood", cues[1]));
        z.With<knocktrigscript>();
        z.With<onetimecuescript>(("audio", cues[3]));
        z.With<disappearBoxScript>(("cue", cues[4]), ("ambientMusic", music = Sound("Ambient")));
        z.With<CrystalBodyRevealText>(("bodyCue", cues[5]), ("itemint", item));
        decoy = Make("Decoy");
        // The decoy starts inactive; the zone's script shows it and sets its Creep trigger.
        decoy.SetActive(false);
        z.With<DisappearHippyShackScript>(("otherdecoy", decoy), ("decoyanim", creep = decoy.With<Animator>()));
        // The ambient music plays before entry so the test can see the zone stop it.
        music.Play();
        Host.Step();
    }

    [Fact]
    public void F3_OneShotCues()
    {
        // These three objects are built before CueZone, so they exist from the first frame.
        var second = Sound("Second Cue");
        Make("Clerk Disappear Trigger").With<ClerkDisappearScript>();
        var lights = Make("Lights").With<SecondCueScript>();
        CueZone();
        Assert.DoesNotContain(cues, a => a.isPlaying);
        Walk(5);
        // Entering plays every cue, stops the ambient music, shows the body line and reveals the
        // decoy, which hides again between 1.9 and 2.1 seconds later.
        Assert.All(cues, a => Assert.True(a.isPlaying));
        Assert.False(music.isPlaying);
        Assert.Equal("Holy shit... is that... Crystal?!", story.text);
        Assert.True(decoy.activeSelf && creep.Got("Creep"));
        Host.Run(1.9f);
        Assert.True(decoy.activeSelf);
        Host.Run(0.2f);
        Assert.False(decoy.activeSelf);
        // LightCueTrig plays the object named Second Cue.
        lights.LightCueTrig();
        Assert.True(second.isPlaying);
    }

    [Fact]
    public void F4_SlowdownZone()
    {
        Player();
        Zone(5).With<slowdownScript>();
        Host.Step();
        // Inside the zone the run and walk speeds drop from 10 and 5 to 5 and 2.5, and they return
        // on leaving.
        Walk(5);
        Assert.Equal((5f, 2.5f), (fpc.m_RunSpeed, fpc.m_WalkSpeed));
        Walk(0);
        Assert.Equal((10f, 5f), (fpc.m_RunSpeed, fpc.m_WalkSpeed));
    }

    [Fact]
    public void F5_GateSlam()
    {
        Player();
        var crystal = Make("Crystal");
        var canim = crystal.With<Animator>();
        var agent = crystal.With<NavMeshAgent>();
        // The NPC script starts marked as talked to and disabled; the first entry must clear the
        // flag.
        var brain = crystal.With<CrystalForestScript>(("hasBeenTalkedTo", true));
        brain.enabled = false;
        var dead = Make("DeadCrystalScene").With<Animator>();
        var farmer = Make("Farmer");
        Make("FarmerTele", 50, 0, 50);
        AudioSource jon = Sound("Jon"), sfx = Sound("GateSfx"), ptsd = Sound("Ptsd"), chase = Sound("Chase");
        var gate = Make("gate").With<Animator>();
        var slam = Zone(5).With<GateSlamScript>(("gateanim", gate), ("gatesfx", sfx), ("joncue", jon), ("ptsd", ptsd), ("chasemusic", chase));
        chase.Play();
        Host.Step();
        // The first entry idles the NPC, disables its agent, slams the gate with its sounds and
        // sets a checkpoint.
        Walk(5);
        Assert.True(canim.Got("Idle") && !agent.enabled && !brain.hasBeenTalkedTo);
        Assert.True(gate.Got("Trap2") && jon.isPlaying && sfx.isPlaying && pint.checkpoint);
        // Re-entering without bolt cutters fires no second gate trigger and none of the
        // bolt-cutter events.
        Walk(0);
        Walk(5);
        Assert.Single(Host.Triggers(gate));
        Assert.False(ptsd.isPlaying || dead.Got("Appear"));
        Walk(0);
        // With hasBoltCutters, the next entry plays ptsd and shows the dead scene. It also hides
        // the farmer and moves it to FarmerTele at (50, 0, 50), stops the chase music and sets the
        // story line.
        slam.hasBoltCutters = true;
        Walk(5);
        Assert.True(ptsd.isPlaying && dead.Got("Appear") && !farmer.activeSelf && !chase.isPlaying);
        Assert.Equal(new Vector3(50, 0, 50), farmer.transform.position);
        Assert.StartsWith("Where did Crystal go?", story.text);
        // Once that event has run, a further entry does not replay it.
        ptsd.Stop();
        Walk(0);
        Walk(5);
        Assert.False(ptsd.isPlaying);
    }

    /// <summary>
    /// Built by KillerZone and used by the killer camera tests.
    /// </summary>
    Camera kcam, pcam;
    GameObject killer;
    /// <summary>
    /// The killer camera's rest rotation, facing +x; tests check that the camera returns to it.
    /// </summary>
    Quaternion head = Quaternion.LookRotation(new Vector3(1, 0, 0));

    // The player stands in the zone at z 5; the killer's camera rides on its head.
    void KillerZone()
    {
        // The killer starts 45 units ahead of the player in the zone, out of range, and carries
        // its camera as a child.
        Player();
        killer = Make("Killer", 0, 1, 50);
        kcam = Make("KillerCam", 0, 2, 50, killer.transform).With<Camera>();
        kcam.transform.rotation = head;
        pcam = cam.GetComponent<Camera>();
        Zone(5).With<KillerCameraSwitchScript>(("killerCam", kcam), ("playerCam", pcam), ("killer", killer), ("player", player), ("pi", pint));
        Host.Step();
        Walk(5);
    }

    /// <summary>
    /// Places the killer d units ahead of the player along z and runs 0.04 seconds so the camera
    /// script can react.
    /// </summary>
    void KillerAt(float d)
    {
        killer.transform.position = new Vector3(0, 1, player.transform.position.z + d);
        Host.Run(0.04f);
    }

    /// <summary>
    /// Killer view means the killer camera is on and the player camera and PlayerInteraction are
    /// off; PlayerView is the reverse.
    /// </summary>
    bool KillerView => kcam.enabled && !pcam.enabled && !pint.enabled;
    bool PlayerView => !kcam.enabled && pcam.enabled && pint.enabled;
    /// <summary>
    /// Angle in degrees between the killer camera's facing and the direction to the player; near 0
    /// means it is aimed at the player.
    /// </summary>
    float Aim => Vector3.Angle(kcam.transform.forward, player.transform.position - kcam.transform.position);

    [Fact]
    public void F6_KillerCamera()
    {
        KillerZone();
        // A solid crate sits at the player's spot, and the switch and aim still happen with it
        // there.
        Box(Make("Crate", 0, 1, 5), 1);
        // At 20 units the view switches but the camera keeps its rest rotation. At 10 it aims at
        // the player, and at 40 the player view and rest rotation return.
        KillerAt(20);
        Assert.True(KillerView);
        Assert.Equal(head, kcam.transform.rotation);
        KillerAt(10);
        Assert.InRange(Aim, 0, 0.1f);
        KillerAt(40);
        Assert.True(PlayerView);
        Assert.Equal(head, kcam.transform.rotation);
    }

    [Fact]
    public void F7_IntroCamerasAndTruck()
    {
        Player();
        pcam = cam.GetComponent<Camera>();
        pcam.enabled = false;
        var intro = Make("Intro Cam").With<Camera>();
        var horror = Sound("horrorise");
        Sound("jumpy");
        Make("Campfire").With<CampfireIntroCamScript>();
        Host.Step();
        // The flag is cleared after the first frame so the test can see the intro set it back.
        pint.isPlayerEnabled = false;
        Assert.True(horror.isPlaying && !item.enabled);
        // The campfire intro hands back control between 19.9 and 20.1 seconds: the item script,
        // player camera and flag come on, and the intro camera goes off.
        Host.Run(19.9f);
        Assert.False(item.enabled || pcam.enabled || pint.isPlayerEnabled || !intro.enabled);
        Host.Run(0.2f);
        Assert.True(item.enabled && pcam.enabled && pint.isPlayerEnabled && !intro.enabled);

        Host.Load(6);
        Player();
        pcam = cam.GetComponent<Camera>();
        pcam.enabled = fpc.enabled = pint.enabled = item.enabled = false;
        var thiscam = Make("IntroCam").With<Camera>();
        var canvas = Make("IntroCanvas").With<Canvas>();
        var on = Sound("Camera_On_SFX");
        var ic = Make("Intro").With<IntroCamScript>(("playerint", pint), ("itemint", item), ("playercam", pcam), ("introcanvas", canvas), ("fpc", fpc), ("thiscam", thiscam));
        // IntroCamScript switches between 14.8 and 15 seconds. The player scripts and camera come
        // on and the camera-on sound plays, while its own camera, canvas and the script itself go
        // off.
        Host.Run(14.8f);
        Assert.False(fpc.enabled || on.isPlaying || !thiscam.enabled);
        Host.Run(0.2f);
        Assert.True(fpc.enabled && pint.enabled && item.enabled && pcam.enabled && on.isPlaying);
        Assert.False(thiscam.enabled || canvas.enabled || ic.enabled);

        Host.Load(6);
        Player();
        // fpsdestroy hides the player by about 0.12 seconds (see G9), so only the end-intro script
        // can show it again.
        player.With<fpsdestroy>();
        AudioListener li = Make("IntroCam").With<AudioListener>(), lf = cam.gameObject.With<AudioListener>();
        Make("EndIntro").With<EndLevelIntroCamScript>(("intro", li), ("fps", lf));
        // The player stays hidden with the intro listener active until about 16 seconds; then the
        // player and its listener come back.
        Host.Run(15.9f);
        Assert.True(!player.activeSelf && li.enabled && !lf.enabled);
        Host.Run(0.2f);
        Assert.True(player.activeSelf && !li.enabled && lf.enabled);

        Host.Load(6);
        var truck = Make("Truck");
        var anim = truck.With<Animator>();
        Light l = Make("L").With<Light>(), r = Make("R").With<Light>();
        GameObject el = Make("EL"), er = Make("ER");
        AudioSource start = Sound("Start"), walk = Sound("Walk");
        Make("Truck Scene").With<HighwayTruckScript>(("truck", truck), ("trucklightL", l), ("trucklightR", r), ("trucklightemisL", el),
            ("trucklightemisR", er), ("truckanim", anim), ("carstart", start), ("highwaywalk", walk));
        // In total time, the start sound plays after 6 seconds, and the lights, emissive objects
        // and Highway trigger are on by 7. The walking sound plays by 10, and the truck is
        // destroyed between 33.8 and 34.
        Host.Run(5.9f);
        Assert.False(start.isPlaying || l.enabled || r.enabled || el.activeSelf || er.activeSelf);
        Host.Run(0.2f);
        Assert.True(start.isPlaying && !l.enabled);
        Host.Run(0.9f);
        Assert.True(l.enabled && r.enabled && el.activeSelf && er.activeSelf && anim.Got("Highway") && !walk.isPlaying);
        Host.Run(3);
        Assert.True(walk.isPlaying);
        Host.Run(23.8f);
        Assert.True(truck);
        Host.Run(0.2f);
        Assert.False(truck);
    }

    static Light Lamp(string name) => Make(name).With<Light>();

    [Fact]
    public void G1_FlickerAndFlash()
    {
        // Seeding Random makes the flicker counts below repeatable.
        Random.InitState(1);
        var fire = Lamp("Fire");
        fire.gameObject.With<CampfireLightScript>();
        Light red = Lamp("Red"), yellow = Lamp("Yellow"), bulb = Lamp("Bulb"), jl = Lamp("JL"), jr = Lamp("JR"), m1 = Lamp("M1"), m2 = Lamp("M2");
        Make("Candle").With<CandleScript>(("red", red), ("yellow", yellow));
        bulb.transform.position = new Vector3(0, 0, 10);
        bulb.gameObject.With<MeshRenderer>();
        bulb.gameObject.With<Light_Flicker_Script>(("boobs", bulb));
        var eye = Make("Eye").With<Camera>();
        Make("Jon").With<jonflashlinglight>(("leftlight", jl), ("rightlight", jr));
        Make("Meow").With<meowmix>(("one", m1), ("two", m2));
        // Traced lights are the campfire, both candle lights, the flicker bulb and the first meow
        // light.
        var lights = new[] { fire, red, yellow, bulb, m1 };
        float[][] t = null;
        // Steps the given number of frames and records each traced light's intensity per frame,
        // with 0 for a disabled light.
        void Trace(int frames) => t = Enumerable.Range(0, frames).Select(_ => { Host.Step(); return lights.Select(l => l.enabled ? l.intensity : 0).ToArray(); }).ToArray();
        // Counts the frames whose value differs from the previous frame; 50 frames give 49
        // comparisons.
        int Changes(int i) => t.Zip(t.Skip(1), (a, b) => a[i] != b[i] ? 1 : 0).Sum();
        Trace(50);
        // Over 50 frames the campfire changes 9 or 10 times, the candles 4 to 10, the bulb at
        // least 20 and the meow light 2 to 4.
        Assert.InRange(Changes(0), 9, 10);
        Assert.InRange(Changes(1), 4, 10);
        Assert.InRange(Changes(2), 4, 10);
        Assert.InRange(Changes(3), 20, 50);
        Assert.InRange(Changes(4), 2, 4);
        // Because a disabled light records 0, these minimums also require the first four lights to
        // stay on throughout.
        Assert.All(t, s => Assert.True(s[0] >= 0.1f && s[1] >= 0.5f && s[2] >= 0.5f && s[3] >= 0.7f));
        Assert.True(m1.enabled != m2.enabled && !jl.enabled && jr.enabled);
        // With the only camera turned away from the bulb at z 10, the bulb stops changing, and it
        // resumes once it is seen again.
        eye.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        Trace(25);
        Assert.Equal(0, Changes(3));
        eye.transform.rotation = Quaternion.identity;
        Trace(25);
        Assert.InRange(Changes(3), 10, 25);
        // The two jon lights swap after about another second and swap back two seconds later.
        Host.Run(1);
        Assert.True(jl.enabled && !jr.enabled);
        Host.Run(2);
        Assert.True(!jl.enabled && jr.enabled);
    }

    /// <summary>
    /// Off makes n inactive channel objects, and On lists the indices of the active ones.
    /// </summary>
    static GameObject[] Off(int n) => Enumerable.Range(0, n).Select(i => { var c = Make("Channel" + i); c.SetActive(false); return c; }).ToArray();
    static int[] On(GameObject[] ch) => Enumerable.Range(0, ch.Length).Where(i => ch[i].activeSelf).ToArray();

    [Fact]
    public void G2_RandomDressing()
    {
        // The seed fixes the random picks; the test asserts that both TV outcomes occur with it.
        Random.InitState(3);
        var lch = Off(4);
        var lv = Make("Lorveza").With<Lorveza_TV>(("ChannelOne", lch[0]), ("ChannelTwo", lch[1]), ("ChannelThree", lch[2]), ("ChannelFour", lch[3]), ("tvlight", Lamp("L")));
        var tvs = Enumerable.Range(0, 6).Select(_ =>
        {
            var ch = Off(3);
            var light = Lamp("TvLight");
            return (tv: Make("Tv").With<Tv_ambience_script>(("ChannelOne", ch[0]), ("ChannelTwo", ch[1]), ("ChannelThree", ch[2]), ("tvlight", light)), ch, light);
        }).ToArray();
        // Waypoints sit at (i, 0, 2i) for i from 1 to 3, each facing away from the origin, so a
        // copied pose identifies one point.
        var points = Enumerable.Range(1, 3).Select(i => Make("Point", i, 0, 2 * i)).ToArray();
        foreach (var p in points) p.transform.rotation = Quaternion.LookRotation(p.transform.position);
        var box = Make("Box").With<Spawn_Randomizer_Script>(("Waypoints", points));
        var car = Make("Car").With<GraceCarSpawnScript>(("spawnpoints", points));
        Host.Step();
        // The Lorveza TV turns on exactly channel rand - 1, e.g. rand 2 shows ChannelTwo at index
        // 1.
        Assert.Equal(new[] { lv.rand - 1 }, On(lch));
        foreach (var (tv, ch, light) in tvs)
        {
            // A TV with rand 1 to 3 shows that channel with its light off; a higher rand shows no
            // channel and turns the light on.
            Assert.Equal(tv.rand <= 3 ? new[] { tv.rand - 1 } : new int[0], On(ch));
            Assert.Equal(tv.rand > 3, light.enabled);
        }
        Assert.Contains(tvs, x => x.tv.rand <= 3);
        Assert.Contains(tvs, x => x.tv.rand > 3);
        // The box takes both the position and rotation of a waypoint, the car only its position.
        Assert.Contains(points, p => p.transform.position.Equals(box.transform.position) && p.transform.rotation.Equals(box.transform.rotation));
        Assert.Contains(points, p => p.transform.position.Equals(car.transform.position));
    }

    [Fact]
    public void G3_CameraFollowers()
    {
        Camera intro = Make("Intro Cam").With<Camera>(), pc = Make("Player Cam", 0, 2, 0).With<Camera>(), sky = Make("Sky").With<Camera>();
        var box = sky.gameObject.With<SkyboxScript>(("playercam", pc), ("introCam", intro));
        var face = Make("Face", 5, 0, 0).With<lookatscript>(("cam", pc.gameObject)).transform;
        // The gun is parented before the camera is rotated, so its rest local position is (0, 0,
        // 0.5).
        var gun = Make("Gun", 0, 2, 0.5f, pc.transform).With<WeaponSway>(("amount", 0.1f), ("smoothAmount", 10f)).transform;
        intro.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
        pc.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 1));
        Host.Step();
        // The sky camera copies the intro camera's rotation until isIntroToggle(true), and the
        // player camera's after that.
        Assert.Equal(intro.transform.rotation, sky.transform.rotation);
        box.isIntroToggle(true);
        Host.Step();
        Assert.Equal(pc.transform.rotation, sky.transform.rotation);
        pc.transform.position = new Vector3(0, 2, 9);
        Host.Step();
        // The face turns toward the moved camera gradually: it is still 30° or more off after one
        // frame and within 0.1° after 0.1 seconds.
        Assert.InRange(Vector3.Angle(face.forward, pc.transform.position - face.position), 30, 180);
        Host.Run(0.1f);
        Assert.InRange(Vector3.Angle(face.forward, pc.transform.position - face.position), 0, 0.1f);
        // Fifty frames of mouse input push the gun to about 0.1 right and 0.1 down, the amount
        // limit. A second without input brings it back to its rest distance of 0.5.
        for (int i = 0; i < 50; i++)
        {
            Host.Axis("Mouse X", 1);
            Host.Axis("Mouse Y", -1);
            Host.Step();
        }
        Assert.InRange(gun.localPosition.x, 0.099f, 0.1f);
        Assert.InRange(gun.localPosition.y, -0.1f, -0.099f);
        Host.Run(1);
        Assert.InRange(gun.localPosition.magnitude - 0.5f, -0.001f, 0.001f);
    }

    [Fact]
    public void G4_Typing()
    {
        TextMesh a = Make("A").With<TextMesh>(), b = Make("B").With<TextMesh>();
        Make("Typer").With<Typing>(("text", "Help me"), ("tm1", a), ("tm2", b), ("speed", 5f));
        // After one second both meshes show the first four characters, and after two seconds the
        // whole text.
        Host.Run(1);
        Assert.Equal(("Help", "Help"), (a.text, b.text));
        Host.Run(1);
        Assert.Equal(("Help me", "Help me"), (a.text, b.text));
    }

    Rigidbody[] bodies;
    AudioSource closet, door;

    /// <summary>
    /// A closet and a door, each with a child Creak sound and a rigidbody that Swing drives.
    /// </summary>
    void Creakers()
    {
        var c = Make("Closet");
        closet = Make("Creak", parent: c.transform).With<AudioSource>();
        c.With<ClosetSound>();
        var d = Make("Door");
        door = Make("Creak", parent: d.transform).With<AudioSource>();
        d.With<DoorCreakScript>();
        bodies = new[] { c.With<Rigidbody>(), d.With<Rigidbody>() };
    }

    (bool, bool) Swing(float v)
    {
        // Sets both bodies' speed along x, runs one frame and reports which creak sounds are
        // playing.
        foreach (var b in bodies) b.velocity = new Vector3(v, 0, 0);
        Host.Step();
        return (closet.isPlaying, door.isPlaying);
    }

    [Fact]
    public void G5_Creaks()
    {
        Creakers();
        // Both creaks play from 0.01, the door only up to 0.3 and the closet still at 0.5; speeds
        // of 0 and 0.0099 are silent.
        Assert.Equal((true, true), Swing(0.2f));
        Assert.Equal((true, false), Swing(0.5f));
        Assert.Equal((false, false), Swing(0));
        Assert.Equal((false, false), Swing(0.0099f));
        Assert.Equal((true, true), Swing(0.01f));
        Assert.Equal((true, true), Swing(0.3f));
        Assert.Equal((true, false), Swing(0.301f));
    }

    [Fact]
    public void G6_VideoQuad()
    {
        var movie = new MovieTexture();
        var quad = Make("Quad");
        quad.With<MeshRenderer>().material = new Material(null) { mainTexture = movie };
        quad.With<quadPlay>();
        Host.Step();
        // quadPlay sets the renderer's movie texture to loop and plays it.
        Assert.True(movie.loop && movie.isPlaying);
    }

    /// <summary>
    /// Built on the first Spin call and kept for the rest of the test.
    /// </summary>
    Rigidbody wheel;
    Material blur;

    /// <summary>
    /// Holds the key for the given number of frames and returns the blur material's _MotionAmount.
    /// </summary>
    float Spin(KeyCode key, int frames)
    {
        if (wheel == null)
        {
            var r = Make("Blur").With<MeshRenderer>();
            r.material = blur = new Material(null);
            wheel = Make("Wheel").With<Rigidbody>();
            wheel.gameObject.With<ExampleWheelController>(("acceleration", 100f), ("motionVectorRenderer", r));
            Host.Step();
        }
        for (int i = 0; i < frames; i++)
        {
            Host.Hold(key);
            Host.Step();
        }
        return blur.GetFloat(Shader.PropertyToID("_MotionAmount"));
    }

    [Fact]
    public void G7_Wheel()
    {
        // Five frames of Up reach an angular x of -10 and motion 0.1. Coasting keeps 0.1, and ten
        // frames of Down reach +10 and motion -0.1. These values fit motion = -x / 100.
        Assert.Equal(0.1f, Spin(KeyCode.UpArrow, 5), 4);
        Assert.Equal(-10, wheel.angularVelocity.x, 3);
        Assert.Equal(0.1f, Spin(KeyCode.None, 5), 4);
        Assert.Equal(-0.1f, Spin(KeyCode.DownArrow, 10), 4);
    }

    [Fact]
    public void G8_PostProcessingMaterials()
    {
        // Host only finds shaders registered with IncludeShader.
        Host.IncludeShader("Hidden/Post FX/Bloom");
        Host.IncludeShader("Plain");
        var f = new MaterialFactory();
        var bloom = f.Get("Hidden/Post FX/Bloom");
        // The material is named PostFX - plus the last part of the shader path and is not saved
        // with the scene. It is also cached, so a second Get returns the same object.
        Assert.Equal(("PostFX - Bloom", HideFlags.DontSave, "Hidden/Post FX/Bloom"), (bloom.name, bloom.hideFlags, bloom.shader.name));
        Assert.Same(bloom, f.Get("Hidden/Post FX/Bloom"));
        var plain = f.Get("Plain");
        Assert.Equal("PostFX - Plain", plain.name);
        // Dispose destroys the cached materials, which compare equal to null after the next frame;
        // a later Get builds a new one.
        f.Dispose();
        Host.Step();
        Assert.True(bloom == null && plain == null);
        Assert.NotSame(bloom, f.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void G9_FpsDestroy()
    {
        var fps = Make("FPSController");
        fps.With<fpsdestroy>();
        // fpsdestroy deactivates its object between 0.08 and 0.12 seconds.
        Host.Run(0.08f);
        Assert.True(fps.activeSelf);
        Host.Run(0.04f);
        Assert.False(fps.activeSelf);
    }

    [Fact]
    public void OnceOnlyTriggers()
    {
        // None of the one-shot cues, the story line or the decoy may run again after the player
        // leaves and re-enters the zone.
        CueZone();
        Walk(5);
        foreach (var a in cues) a.Stop();
        music.Play();
        // Six seconds lets the story text clear and the decoy hide before the second entry.
        Host.Run(6);
        Walk(0);
        Walk(5);
        Assert.DoesNotContain(cues, a => a.isPlaying);
        Assert.True(music.isPlaying);
        Assert.Empty(story.text);
        Assert.False(decoy.activeSelf);
        Assert.Single(Host.Triggers(creep));
    }

    [Fact]
    public void KillerCameraZoneDistances()
    {
        KillerZone();
        // The killer view turns on at 25 units or closer and off at 35 or further, and in between
        // the current view stays. So 30 on the way in does nothing and 25.1 on the way out keeps
        // the player view.
        KillerAt(30);
        Assert.False(kcam.enabled);
        KillerAt(25);
        Assert.True(KillerView);
        KillerAt(34.9f);
        Assert.True(KillerView);
        KillerAt(35);
        Assert.True(PlayerView);
        KillerAt(25.1f);
        Assert.True(PlayerView);
        // The camera aims at the player from 15 units and is at its rest rotation at 15.1.
        KillerAt(15);
        Assert.InRange(Aim, 0, 0.1f);
        KillerAt(15.1f);
        Assert.Equal(head, kcam.transform.rotation);
        // Once the player has left the zone, even a killer 5 units away leaves the player view and
        // the rest rotation in place.
        KillerAt(40);
        Walk(0);
        KillerAt(5);
        Assert.True(PlayerView);
        Assert.Equal(head, kcam.transform.rotation);
    }

    [Fact]
    public void MotionAmountClamp()
    {
        // Twenty frames of Up reach -40, where -x / 100 would give 0.4, but the motion amount is
        // capped at 0.25; forty frames of Down reach +40 and -0.25.
        Assert.Equal(0.25f, Spin(KeyCode.UpArrow, 20));
        Assert.Equal(-40, wheel.angularVelocity.x, 3);
        Assert.Equal(-0.25f, Spin(KeyCode.DownArrow, 40));
        Assert.Equal(40, wheel.angularVelocity.x, 3);
    }

    [Fact]
    public void MissingShader()
    {
        var f = new MaterialFactory();
        // A shader that was never included throws with its path in the message, and including it
        // afterwards lets Get succeed.
        var e = Assert.Throws<ArgumentException>(() => f.Get("Hidden/Post FX/Grain"));
        Assert.Equal("Shader not found (Hidden/Post FX/Grain)", e.Message);
        Host.IncludeShader("Hidden/Post FX/Grain");
        Assert.Equal("PostFX - Grain", f.Get("Hidden/Post FX/Grain").name);
    }
}
