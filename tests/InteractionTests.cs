/*
 * Exercises the game's interaction scripts by building small scenes of named objects. Each test
 * attaches the real gameplay components with their fields preset, then clicks, walks or waits, and
 * asserts on what changed: item flags, the story and label texts, which audio sources play,
 * animator triggers and rigidbody constraints. Scene supplies the building, clicking and
 * time-stepping helpers, and the short helpers below place objects and read results. Scripts and
 * helpers look objects up with GameObject.Find, so the names passed to Make, Thing and Sound must
 * match exactly. Most tests call Step once after setup and before the first click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;
using static UnityEngine.Host;
using static Xunit.Assert;

public class InteractionTests : Scene
{
    /// <summary>
    /// Frozen equals RigidbodyConstraints.FreezeAll, the sum of every position and rotation freeze
    /// flag. Tests compare a door's constraints against Frozen and Free to tell locked from
    /// unlocked doors.
    /// </summary>
    const RigidbodyConstraints Frozen = (RigidbodyConstraints)126, Free = RigidbodyConstraints.None;

    /// <summary>
    /// Places a clickable thing on a circle of radius 2 at height 1.8, at angle i × 0.5 radians, so
    /// each index in a test gets its own spot. For example, i = 0 gives (0, 1.8, 2) and i = 1 gives
    /// about (0.96, 1.8, 1.76).
    /// </summary>
    static GameObject T(string n, int i) => Thing(n, 2 * (float)System.Math.Sin(i * .5), 1.8f, 2 * (float)System.Math.Cos(i * .5));
    static GameObject F(string n) => GameObject.Find(n);
    /// <summary>
    /// Joins the recorded trigger names of the object's Animator with commas, so a whole sequence
    /// compares as one string, such as "Open,Close". An empty string means no trigger fired.
    /// </summary>
    static string Tr(GameObject g) => string.Join(",", Triggers(g.GetComponent<Animator>()));
    /// <summary>
    /// Looks the object up by name and reads its first AudioSource. GameObject.Find returns null
    /// for an unknown name, so a misspelt name fails the test with a null reference instead of
    /// returning false.
    /// </summary>
    static bool On(string n) => F(n).GetComponent<AudioSource>().isPlaying;
    static void Stop(string n) => F(n).GetComponent<AudioSource>().Stop();
    Vector3 Me => player.transform.position;
    /// <summary>
    /// Moves the player to x 0, height 1, depth z, then steps once so trigger volumes can react
    /// before the next assertion. Tests use it to walk into and out of boxes placed along z.
    /// </summary>
    void Walk(float z) { player.transform.position = new Vector3(0, 1, z); Step(); }
    /// <summary>
    /// Clicks with the given mouse button and asserts that the story text begins with the expected
    /// prefix. Only the prefix is compared, so lines can continue past it.
    /// </summary>
    void Says(GameObject g, string text, int button = 0) { Click(g, button); StartsWith(text, story.text); }

    /// <summary>
    /// Loads the level before creating the player, then points the item script's story text at the
    /// shared story. Tests that use this setup click through the item script, and it reports lines
    /// through that field. The "gate" animator is looked up by name later, when the bolt cutters
    /// are picked up.
    /// </summary>
    void World(int level)
    {
        Load(level);
        Player();
        item.storyText = story;
        Make("gate").With<Animator>();
    }

    /// <summary>
    /// The door refuses while locked and plays its lock sound. Picking up the broken key sets the
    /// flags, fades the banner and shows the key line, and the door then opens. Opening disables
    /// the door's box collider, which is enabled again by about 1.1 s. A third click closes the
    /// door.
    /// </summary>
    [Fact]
    public void C2_MotelKeysAndDoors()
    {
        Player();
        var banner = Make("Banner");
        var bannerAnim = banner.With<Animator>();
        item.Set("objectiveScript", banner.With<objectiveScript>(("anim", bannerAnim), ("objective", banner.With<Text>())))
            .Set("brokenKeyCue", Sound("BrokenKeyCue")).Set("TrevorVoiceThree", Sound("Trevor"));
        var key = Thing("BrokenKey");
        var door = Thing("Kate Door Main_B", 0, 1.8f, -2);
        var doorAnim = door.With<Animator>();
        var creak = door.With<AudioSource>();
        var locked = Sound("Locked");
        var bx = door.GetComponent<BoxCollider>();
        var doorScript = door.With<DoorOperationScript>(("isLocked", true), ("doorLockSound", locked), ("bx", bx));
        Step();
        Click(door);
        True(locked.isPlaying && !doorScript.Open);
        Click(key);
        True(!key.activeSelf && item.hasBrokenKey && PlayerInteraction.checkpunt && bannerAnim.Got("Fadeout"));
        Equal("These look like room keys. They don't work on this door", story.text);
        Click(door);
        True(doorScript.Open && doorAnim.Got("Open") && creak.isPlaying && !bx.enabled);
        Run(1.1f);
        True(bx.enabled);
        Click(door);
        True(!doorScript.Open && doorAnim.Got("Close"));
    }

    /// <summary>
    /// Checks timing of labels and story text. The intro line shows by 3.1 s. A line stays while
    /// the player keeps looking, as the gore pile line does 3 s after a repeat click. Looking at
    /// the origin clears both texts within 2.5 s. The sign's line is still shown 5.5 s after the
    /// click and gone by 6.1 s.
    /// </summary>
    [Fact]
    public void C1_LabelsAndExamining()
    {
        Player();
        GameObject gore = T("GorePile", 0), goya = T("DeGoya", 1), sign = T("Festival Sign", 2);
        Run(3.1f);
        StartsWith("How long", story.text);
        Run(8);
        Says(gore, "It looks like");
        Equal("Pile of Gore", label.text);
        Run(3);
        Says(goya, "Are they");
        Run(2);
        Equal("", story.text);
        Says(gore, "It looks");
        Run(3);
        StartsWith("It looks", story.text);
        cam.LookAt(Vector3.zero);
        Run(2.5f);
        Equal("", label.text + story.text);
        Says(sign, "Man, they went");
        Run(5.5f);
        True(label.text == "Festival Sign" && story.text != "");
        Run(0.6f);
        Equal("", story.text);
    }

    /// <summary>
    /// key == null relies on Unity's overloaded equality, so it holds once the key object has been
    /// destroyed. Unlocking turns on dragging, makes the rigidbody non-kinematic, disables the
    /// NavMesh obstacle and plays the clock chime.
    /// </summary>
    [Fact]
    public void C3_LivingRoomKey()
    {
        Player();
        GameObject door = T("Door Main", 0), key = T("LivingRoomKey", 1);
        var script = door.With<DoorLockScript>(("locksfx", Sound("Locked")));
        var drag = door.With<DragRigidbody>();
        var rb = door.With<Rigidbody>(("isKinematic", true));
        var obstacle = door.With<NavMeshObstacle>();
        Sound("ClockChime");
        Step();
        Says(door, "It's Locked");
        True(On("Locked") && !drag.enabled);
        Says(key, "You picked up");
        True(item.hasLivingRoomKey && key == null);
        Says(door, "It Opened");
        True(drag.enabled && !rb.isKinematic && On("ClockChime") && !obstacle.enabled && !script.isLocked);
    }

    /// <summary>
    /// The bar door first states the problem, and the objective text changes after about 2 s. After
    /// the crowbar is picked up, the assertions follow the second click on the bar. By then the
    /// hidden crowbar prop is shown, the label reads "Pry the door open", the creak plays and the
    /// bar animator received "Break".
    /// </summary>
    [Fact]
    public void C4_CrowbarAndBarDoor()
    {
        Player();
        GameObject banner = Make("Banner"), bar = T("Kate Door Main_Bar", 0), crowbar = T("Crowbar", 1), prop = Make("Prop");
        var objective = banner.With<Text>();
        item.Set("objectiveScript", banner.With<objectiveScript>(("anim", banner.With<Animator>()), ("objective", objective)));
        item.Set("crowbarCue", Sound("CrowbarCue")).Set("doorCreek", Sound("Creak"));
        prop.SetActive(false);
        bar.With<BarDoorScript>(("anim", bar.With<Animator>()), ("crowbar", prop));
        Step();
        Says(bar, "This door looks");
        Run(2.1f);
        StartsWith("Find something to pry", objective.text);
        Says(crowbar, "I could use this");
        True(item.hasCrowbar && On("CrowbarCue") && !crowbar.activeSelf);
        Click(bar);
        Click(bar);
        True(label.text == "Pry the door open" && prop.activeSelf && On("Creak") && Tr(bar) == "Break");
        Run(2.1f);
        StartsWith("Find a way", objective.text);
    }

    /// <summary>
    /// Each button's number is the character at its index, so button i carries digit i + 1.
    /// </summary>
    [Fact]
    public void C5_Keypad()
    {
        Player();
        var garage = Make("Garage");
        var brain = Make("Keypad").With<KeypadBrain>(("code", "1234"), ("inputNumbers", ""), ("garageDoor", garage.With<Animator>()),
            ("denied", Sound("Denied")), ("granted", Sound("Granted")), ("ufo", Sound("Ufo")));
        var keys = "12345".Select((d, i) => T("KeypadButton", i).With<KeypadPress>(("beep", Sound("Beep")), ("keypad", brain), ("number", d + "")).gameObject).ToArray();
        // Maps a digit character to its button index: '3' - '1' gives 2. It steps once after the
        // whole sequence, not after each press.
        void Enter(string digits) { foreach (var d in digits) Click(keys[d - '1']); Step(); }
        Step();
        Enter("12");
        True(brain.inputNumbers == "12" && On("Beep"));
        // "12" followed by "43" makes four wrong digits, "1243". The input is cleared and denied
        // is played, and the garage animator gets no trigger.
        Enter("43");
        True(brain.inputNumbers == "" && On("Denied") && Tr(garage) == "");
        // Stopped so that the "!On("Denied")" check after the correct code shows the correct code
        // did not play it again.
        Stop("Denied");
        Enter("1234");
        True(Tr(garage).StartsWith("Open") && On("Granted") && On("Ufo") && !On("Denied"));
        Stop("Granted");
        // After a successful entry, even a single further digit is cleared and denied, and
        // re-entering the code does not grant again.
        Enter("5");
        True(brain.inputNumbers == "" && On("Denied"));
        Enter("1234");
        False(On("Granted"));
    }

    /// <summary>
    /// Before talking to the clerk, the door, bed and car refuse. Walking through the trigger at z
    /// 6 leaves the clerk in place, and the door stays frozen. The clerk's reply shows after 15.1
    /// s, in yellow, and the key appears with its sound after one more second. Taking the key and
    /// clicking the door frees the rigidbody. The bed and car then give new lines, and walking
    /// through the trigger removes the clerk.
    /// </summary>
    [Fact]
    public void C6_MotelCheckIn()
    {
        Load(4);
        Player();
        GameObject key = T("MotelKey", 0), clerk = T("Desk Clerk", 1), door = T("Motel Door", 2), bed = T("Bed", 3), car = T("My Car", 4);
        key.With<AudioSource>();
        var rb = door.With<Rigidbody>();
        door.With<MotelDoorLockScript>();
        Sound("MenuSound");
        Box(Make("Trigger", 0, 1, 6), 1, true).With<ClerkDisappearScript>(("itemToDestroy", clerk));
        Step();
        Click(door);
        Says(bed, "I probably shouldn't");
        Says(car, "I'm too tired");
        Walk(6);
        Walk(0);
        True(clerk != null && !key.activeSelf && !item.hasClickedBed && rb.constraints == Frozen);
        Click(clerk);
        Step();
        True(story.text == "Hi, can I use your phone?" && On("MenuSound"));
        Run(15.1f);
        True(story.text.StartsWith("Clerk: Don't worry") && story.color.Equals(Color.yellow) && !key.activeSelf);
        Run(1);
        True(key.activeSelf && On("MotelKey"));
        Click(clerk);
        Step();
        StartsWith("Clerk: Don't", story.text);
        Click(key);
        Click(door);
        True(item.hasMotelKey && !key.activeSelf && rb.constraints == Free);
        Says(bed, "I should ask");
        Says(car, "The lights will");
        Walk(6);
        True(item.hasClickedBed && clerk == null);
    }

    /// <summary>
    /// The lamp check compares against the light's starting state, so it holds whichever way the
    /// lamp starts. The murder lamp spawns a clone of "Scare" at its spawn point, x 9, and a second
    /// click turns the light and cue off. The TV switches its sound (volume 0.25), screen and both
    /// lights together. The radio object is clicked, but the music box is driven by calling
    /// ToggleRadio directly. Its first toggle also sends the farmer toward the player at speed 10.
    /// </summary>
    [Fact]
    public void C7_LightsTvsAndRadios()
    {
        Player();
        GameObject lamp = T("Lamp", 0), murder = T("MurderLamp", 1), tv = T("Television", 2), radio = T("Old Radio", 3), box = Make("Radio");
        Light lampLight = lamp.With<Light>(), murderLight = murder.With<Light>(), spot = Make("Tv Spotlight").With<Light>(), glow = Make("tv ambient light").With<Light>();
        AudioSource tvSound = tv.With<AudioSource>(), song = radio.With<AudioSource>(), music = box.With<AudioSource>();
        bool on = lamp.With<LightScript>().isLightOn;
        spot.enabled = glow.enabled = false;
        Sound("Second Cue");
        Sound("WomanScream");
        murder.With<MurderLightScript>(("itemToSpawn", Make("Scare")), ("spawnpoint", Make("Spawn", 9)));
        var screen = Make("TVON").With<MeshRenderer>(("enabled", false));
        tv.With<MotelTVScript>();
        var farmer = Make("Farmer").With<NavMeshAgent>();
        var radioScript = box.With<radioscript>();
        Step();
        Click(lamp);
        NotEqual(on, lampLight.enabled);
        Click(murder);
        True(murderLight.enabled && On("Second Cue") && F("Scare(Clone)").transform.position.x == 9);
        Stop("Second Cue");
        Click(murder);
        False(murderLight.enabled || On("Second Cue"));
        Says(tv, "Always");
        True(tvSound.volume == 0.25f && screen.enabled && spot.enabled && glow.enabled);
        Click(tv);
        False(tvSound.volume > 0 || screen.enabled || spot.enabled || glow.enabled);
        Says(radio, "I didn't like");
        False(song.enabled);
        Click(radio);
        True(song.enabled);
        radioScript.ToggleRadio();
        True(music.volume == 0.25f && farmer.speed == 10 && farmer.destination.Equals(Me));
        radioScript.ToggleRadio();
        Equal(0, music.volume);
    }

    [Fact]
    public void C8_FurnitureAndFixtures()
    {
        Player();
        // Objects get indexes 0 to 11 in this order and are placed by T with those same indexes.
        var g = new[] { "Drawer", "LeftDoor", "RightDoor", "LockerDoor", "Wardrobe", "PortapottyDoor", "Suitcase", "Lock", "BoxOfficeDoor",
            "TalvebexShitter", "ClosetLight", "KeyCardDoor" }.Select(T).ToArray();
        GameObject body = Make("Body"), key = Make("OfficeKey");
        // Slot 4 holds the body instead of the wardrobe, because the wardrobe trigger animates the
        // body. The slots line up with the pipe-separated groups in the expected string below.
        var anims = new[] { g[0], g[1], g[2], g[3], body, g[5], g[6], g[7], key };
        foreach (var o in anims) o.With<Animator>();
        foreach (var o in new[] { g[1], g[2], g[3] }) o.With<AudioSource>();
        g[0].With<isdraweropen>();
        g[1].With<CabinetScript>();
        g[2].With<CabinetScript>();
        var box = g[3].GetComponent<BoxCollider>();
        g[3].With<LockerScript>(("box", box));
        g[4].With<Wardrobe_DoorTrigScript>(("wds", body.With<Wardrobe_Script>()));
        g[5].With<PortOPottyScript>(("open", Sound("Open")), ("close", Sound("Close")));
        g[6].With<SuitcaseScript>();
        g[9].With<talvebexToiletScript>(("flush", Sound("Flush")));
        g[10].With<Light>();
        // Constraint order: rbs[0] is "Door", opened by the lock; rbs[1] is the box office door;
        // rbs[2] is the key card door; rbs[3] is "Door1", which belongs to the factory script.
        var rbs = new[] { Make("Door"), g[8], g[11], Make("Door1") }.Select(o => o.With<Rigidbody>(("constraints", Frozen))).ToArray();
        g[7].With<LockDoorScript>(("rb", rbs[0]));
        key.SetActive(false);
        g[8].With<BoxOfficeDoor>(("key", key.GetComponent<Animator>()), ("keyobject", key));
        var cardScript = g[11].With<keycarddoorscript>(("unlock", Sound("Unlock")), ("doorunlock", Sound("DoorUnlock")));
        var factory = Make("Factory").With<FactorySceneScript>(("firstdoor", rbs[3]));
        Run(1.1f);
        // Clicks objects 0 to 6 once each in order, then again, so each gets an open and a close.
        // The suitcase records only "Open" for both clicks.
        foreach (var o in g[..7].Concat(g[..7])) Click(o);
        Equal("Open,Close|LeftOpen,LeftClose|RightOpen,RightClose|Open,Close|Open,Close|Open,Close|Open", string.Join("|", anims[..7].Select(Tr)));
        // The locker's collider is off after its close click and is checked again after the 1.1 s
        // wait below.
        True(On("LeftDoor") && On("Close") && On("Open") && !box.enabled);
        Run(1.1f);
        Click(g[7]);
        True(box.enabled && Tr(g[7]) == "Unlock" && rbs[0].constraints == Free);
        item.hasBoxOfficeKey = true;
        Click(g[8]);
        // The office key is shown and animates only because hasBoxOfficeKey is set directly here.
        // About a second later it is hidden and its door is freed.
        True(key.activeSelf && Tr(key) == "Open");
        Run(1.1f);
        True(!key.activeSelf && rbs[1].constraints == Free);
        Click(g[9]);
        Stop("Flush");
        // The toilet ignores a click 11.9 s after the previous flush and accepts one at 12.1 s.
        // Its cooldown ends somewhere in that 0.2 s window.
        Run(11.9f);
        Click(g[9]);
        False(On("Flush"));
        Run(0.2f);
        Click(g[9]);
        True(On("Flush"));
        Says(g[10], "Now IT");
        True(g[10] == null);
        cardScript.opendoor();
        Click(g[11]);
        // UnlockFirstDoor frees the key card door but leaves "Door1" frozen until
        // hasFoundFirstKeys is set. The second call then frees it.
        factory.UnlockFirstDoor();
        True(rbs[2].constraints == Free && rbs[3].constraints == Frozen);
        factory.hasFoundFirstKeys = true;
        factory.UnlockFirstDoor();
        Equal(Free, rbs[3].constraints);
    }

    /// <summary>
    /// Covers the order of the power puzzle. The reader and fuse box refuse first. Taking the fuse
    /// and opening the box door plays its animation, and clicking the interior installs the fuse:
    /// power on, fuse visible, emergency lights active. A second interior click does not replay the
    /// turn-on sound. With power on, the card unlocks the reader, and clicking the door frees its
    /// rigidbody.
    /// </summary>
    [Fact]
    public void C9_PowerAndKeycard()
    {
        Player();
        var g = new[] { "WorldFuse", "WorldCard", "Fusebox_Door", "Fusebox_Interior", "CardReader", "KeyCardDoor" }.Select(T).ToArray();
        foreach (var o in new[] { g[2], g[3], g[5] }) o.With<AudioSource>();
        g[2].With<Animator>();
        g[5].With<Rigidbody>(("constraints", Frozen));
        g[5].With<keycarddoorscript>();
        Make("Fuse").With<MeshRenderer>(("enabled", false));
        Sound("TurnOn");
        Sound("DoorUnlock");
        var lights = Make("Lights");
        lights.SetActive(false);
        item.Set("emergencylights", lights);
        Step();
        Says(g[4], "I need to turn");
        Says(g[3], "I need to find a");
        Click(g[0]);
        Click(g[2]);
        True(item.hasFuse && pint.checkpoint && Tr(g[2]) == "Fusebox_Open" && On("Fusebox_Door"));
        Says(g[3], "Maybe these");
        True(item.powerIsOn && F("Fuse").GetComponent<MeshRenderer>().enabled && On("Fusebox_Interior") && On("TurnOn") && lights.activeSelf);
        Stop("TurnOn");
        Click(g[3]);
        False(On("TurnOn"));
        Says(g[4], "The power is on");
        Says(g[5], "It's locked, I");
        Click(g[1]);
        Click(g[4]);
        True(item.hasCard && On("DoorUnlock") && !g[5].GetComponent<keycarddoorscript>().isDoorLocked);
        Click(g[5]);
        Equal(Free, g[5].GetComponent<Rigidbody>().constraints);
    }

    /// <summary>
    /// The fuse box fence sits at z 50, away from the player, so its collider cannot interfere with
    /// clicks. Before the cutters, the chain only plays its cue and stays. The computer shows the
    /// decoy creeping, and another click 3.1 s later hides it. Taking the cutters sets both flags
    /// and cracks the gate twice. After that the chain and the fuse box chain come off, opening
    /// their fences.
    /// </summary>
    [Fact]
    public void C10_BoltCuttersChainsAndDecoy()
    {
        World(2);
        GameObject cutter = T("GateCutter", 0), chain = T("chain", 1), lockChain = T("FuseBoxChain", 2), pc = T("Computer", 3);
        GameObject decoy = Make("Decoy"), fence = Make("parkingfence"), fence2 = Box(Make("FuseBoxFence", 0, 50), 1);
        foreach (var o in new[] { decoy, fence, fence2 }) o.With<Animator>();
        foreach (var s in new[] { "Bolt Cutter Cue", "BoltCutCue", "DecoyAudio" }) Sound(s);
        var slam = Make("Fence Slam Trigger").With<GateSlamScript>();
        var cue = chain.With<AudioSource>();
        decoy.SetActive(false);
        item.Set("padlock", Sound("Padlock")).Set("farmerDecoy", decoy);
        Step();
        Says(chain, "Why is this");
        True(cue.isPlaying && chain.activeSelf);
        cue.Stop();
        Click(chain);
        Says(lockChain, "I need to find Bolt");
        Says(pc, "Grace checked");
        True(decoy.activeSelf && Tr(decoy) == "Creep" && On("DecoyAudio"));
        Run(3.1f);
        Click(pc);
        False(decoy.activeSelf || cue.isPlaying);
        Says(cutter, "I've got the bolt");
        True(On("Bolt Cutter Cue") && slam.hasBoltCutters && item.hasBoltCut && pint.checkpoint && !cutter.activeSelf && Tr(F("gate")) == "Crack,Crack");
        Says(chain, "Now to find");
        True(!chain.activeSelf && Tr(fence) == "Open" && On("Padlock") && On("BoltCutCue"));
        Click(lockChain);
        True(!lockChain.activeSelf && Tr(fence2) == "FenceOpen" && !fence2.GetComponent<BoxCollider>().enabled);
        Says(pc, "What the hell");
    }

    [Fact]
    public void C11_CarKeysCarsAndWinning()
    {
        World(3);
        // The farmer starts 40 units away and is deactivated right after the first step. The key
        // pickup switches him back on.
        GameObject farmer = Make("Farmer", 0, 0, 40), keys = T("Car Keys", 0), notCar = T("NotCar", 1), badCar = T("BadCar", 2), grace = T("GraceCar", 3), win = Make("Win");
        var agent = farmer.With<NavMeshAgent>();
        farmer.With<Animator>();
        var scream = Make("Scream", parent: farmer.transform).With<AudioSource>();
        foreach (var s in new[] { "Chase Music", "ptsd_audiosource", "Scream2" }) Sound(s).Play();
        Sound("ForestWalk");
        badCar.With<AudioSource>();
        farmer.With<BadGuyForestScript>(("player", player), ("lineofSightOrigin", farmer), ("walk", Sound("Walk")), ("fastwalk", Sound("FastWalk")));
        Make("BreakoutWall").With<BreakoutScript>(("breakoutsfx", Sound("Boom")));
        win.SetActive(false);
        Make("Win Game Canvas").With<WinGameScript>(("canvas", win), ("fpc", fpc));
        item.Set("badGuyCarAlarmSpawn", Make("Spawn", 20)).Set("caralarmcue", Sound("Alarm")).Set("carDoorLockSFX", Sound("CarLock"));
        Step();
        farmer.SetActive(false);
        Says(notCar, "I need to find the");
        Says(badCar, "I need to find the");
        Says(keys, "This is");
        // Picking up the keys plays the wall's boom, activates the farmer and sends him toward the
        // player. The forest walk sound plays, and the farmer's own walk does not.
        True(item.hasCarKeys && !keys.activeSelf && On("Boom") && farmer.activeSelf && !On("Walk") && On("ForestWalk") && agent.destination.Equals(Me));
        Says(notCar, "It's locked");
        Says(badCar, "That's not");
        // Using the keys on the wrong car sets off the alarm and the scream, and moves the farmer
        // to the alarm spawn at x 20. He runs at speed 10, and the ptsd source stops. A second
        // click on that car does not scream again.
        True(On("CarLock") && On("Alarm") && scream.isPlaying && Tr(farmer).Contains("Run") && agent.speed == 10 && !On("ptsd_audiosource") && farmer.transform.position.x == 20);
        scream.Stop();
        Click(badCar);
        False(scream.isPlaying);
        Says(grace, "I found her");
        // Reaching Grace's car stops the alarm, chase and forest audio, stops and disables the
        // agent, disables fpc and shows the win canvas.
        False(On("Alarm") || On("Chase Music") || On("ForestWalk") || agent.enabled || fpc.enabled);
        True(agent.isStopped && win.activeSelf);
    }

    [Fact]
    public void C12_Crystal()
    {
        World(3);
        // A fixed seed makes any random draws in the crystal's behaviour repeat from run to run.
        Random.InitState(12);
        GameObject crystal = T("Crystal", 0), head = Make("Head", 0, 1.8f, 2, crystal.transform);
        T("chain", 1).With<AudioSource>();
        crystal.With<Animator>();
        var agent = crystal.With<NavMeshAgent>();
        Make("CrystalLOS", 0, 1.8f, 2, crystal.transform);
        var script = crystal.With<CrystalForestScript>(("head", head), ("cam", cam.GetComponent<Camera>()));
        Step();
        StartsWith("The campsite is setup", story.text);
        // At the start the crystal idles with a stopped agent. Its head faces almost straight
        // along negative z: forward.z below -0.9.
        True(agent.isStopped && Tr(crystal).StartsWith("Idle") && head.transform.forward.z < -0.9f);
        Says(crystal, "Grace hasn't picked");
        // The blue check only shows the dialogue colour changed away from the default. It does not
        // identify a colour.
        True(script.hasBeenTalkedTo && story.color.b < 0.1f);
        Click(crystal);
        StartsWith("If we can't", story.text);
        // Clicking the chain moves the crystal's dialogue on to the next line.
        Click(F("chain"));
        Says(crystal, "Maybe there's");
        // Distance sets her pace: at z -5 she walks at speed 5, and at z -20 she runs at 13
        // straight to the player's position.
        Walk(-5);
        True(!agent.isStopped && agent.speed == 5 && Tr(crystal).EndsWith("Walk"));
        Walk(-20);
        True(agent.speed == 13 && Tr(crystal).EndsWith("Run") && agent.destination.Equals(Me));
    }

    /// <summary>
    /// The exit trigger at z 8 refuses until the car has been clicked. The car click marks the
    /// truck drive-by on both exits and starts the truck animation. The cue and idle sound play by
    /// 3.1 s. The truck speed sound starts between 19.9 s and 20.1 s after the click, with its
    /// story line, and the line clears 5 s later. Walking into the trigger then loads level 3.
    /// </summary>
    [Fact]
    public void C13_LeavingTheCampsite()
    {
        Load(1);
        Player();
        Make("Truck").With<Animator>();
        var exits = new[] { Box(Make("Level Trigger", 0, 1, 8), 2, true), Make("Level Triggerdos") }.Select(o => o.With<SceneChangeScript>()).ToArray();
        foreach (var s in new[] { "Truck Idle", "Truck Speed", "Third Cue" }) Sound(s);
        item.Set("campsite", Make("Campsite").With<CampsiteSceneScript>());
        var car = T("My Car", 0);
        Step();
        Walk(8);
        Equal("I shouldn't leave yet.", story.text);
        Walk(0);
        Says(car, "I can't drive");
        True(exits.All(e => e.truckhasdrivenby) && Tr(F("Truck")) == "DriveBy");
        Run(3.1f);
        True(On("Third Cue") && On("Truck Idle"));
        Run(16.8f);
        False(On("Truck Speed"));
        Run(0.2f);
        True(On("Truck Speed") && story.text.StartsWith("That was unsettling"));
        Run(5);
        Equal("", story.text);
        Walk(8);
        Equal(3, Application.loadedLevel);
    }

    /// <summary>
    /// The second argument to Click is the mouse button. Button 1 peeks and button 0 operates the
    /// door.
    /// </summary>
    [Fact]
    public void MotelDoors_PeekClerkDoorAndEnemy()
    {
        Player();
        GameObject door = T("Kate Door Main", 0), inside = Make("InsidePeek"), outside = Make("OutsidePeek"), farmer = Make("NewFarmer");
        foreach (var o in new[] { inside, outside, farmer }) o.SetActive(false);
        door.With<Animator>();
        var eye = cam.GetComponent<Camera>();
        var script = door.With<DoorOperationScript>(("slam", Sound("Slam")), ("outsidePeek", outside), ("insidePeek", inside), ("playercam", eye), ("fpcontrol", fpc));
        item.Set("newfarmer", farmer).Set("JanitorKeyCue", Sound("JanitorCue"));
        Step();
        Says(T("JanitorKey", 1), "These probably open");
        True(item.hasJanKey && farmer.activeSelf && On("JanitorCue"));
        // The clerk's door refuses a peek even with button 1.
        Says(T("Kate Door Main_Clerk", 2), "I can't peek", 1);
        item.isInside = true;
        Click(door, 1);
        // Peeking from inside shows the outside view and disables both the player camera and fpc
        // until the peek ends.
        True(outside.activeSelf && item.isPeek && !eye.enabled && !fpc.enabled);
        Click(door);
        Click(door, 1);
        True(!outside.activeSelf && !item.isPeek && eye.enabled && fpc.enabled && !script.Open);
        item.isInside = false;
        item.isOutside = true;
        Click(door, 1);
        True(inside.activeSelf);
        Click(door, 1);
        // An enemy box placed at the door's position makes the door open on the next step. Moving
        // the enemy far away makes it close again with a slam.
        var enemy = Box(Make("Killer", 0, 1.8f, 2, tag: "Enemy"), 0.4f, true);
        Step();
        True(script.Open && !inside.activeSelf);
        enemy.transform.position = new Vector3(9, 0, 9);
        Step();
        True(!script.Open && On("Slam") && Tr(door) == "Open,Close");
    }

    [Fact]
    public void CardReader_CardBeforePower()
    {
        Player();
        Click(T("WorldCard", 0));
        Says(T("CardReader", 1), "I have the card");
    }
}
