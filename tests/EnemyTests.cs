/*
 * Runs each enemy script through a small scene over simulated frames. The player is moved into and
 * out of an enemy's sight, and the tests assert the enemy's state text, agent speed and
 * destination, playing sounds and animator triggers, timing each change in game time with Until
 * and In. Foe builds the enemy and fills the shared fields e, nav, anim, eyes, pts and wall, which
 * Hide, Near, Roams, N and ToPlayer then read, so Bad3, Forest or Angel must run first. A second
 * Foe call repoints all of these fields at the newer enemy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Scene
{
    GameObject eyes, wall, hold;
    NavMeshAgent nav;
    Transform e;
    GameObject[] pts;
    Animator anim;
    const string Meal = "Chasing a new meal";
    static readonly string[] Bad = { "Start Sound", "Scream", "Chase Music", "StringAudio", "Scream2" }, Cool = { "c0", "c1", "c2" };

    Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// GameObject.Find returns only objects active in the hierarchy, so asking for a sound whose
    /// object is inactive or missing throws a null reference here.
    /// </summary>
    AudioSource S(string n) => GameObject.Find(n).GetComponent<AudioSource>();
    /// <summary>
    /// True only when every named source is playing; with no names it is true.
    /// </summary>
    bool On(params string[] n) => n.All(s => S(s).isPlaying);
    GameObject Off(GameObject g) { g.SetActive(false); return g; }
    /// <summary>
    /// Each sound made by Sound is handed to the component under the sound's own name, and the
    /// component comes back for chaining.
    /// </summary>
    T Wire<T>(T c, params string[] sounds) { foreach (var s in sounds) c.Set(s, Sound(s)); return c; }
    /// <summary>
    /// Steps frames until f holds and returns the game time that took, summed from Host.FrameTime.
    /// f is tested before each step, so a condition that is already true gives 0. At 400 seconds it
    /// gives up and returns about 400, so the range in In fails instead of the test hanging.
    /// </summary>
    float Until(System.Func<bool> f) { float t = 0; for (; !f() && t < 400; t += Host.FrameTime) Host.Step(); return t; }
    void In(float lo, float hi, System.Func<bool> f) => Assert.InRange(Until(f), lo, hi);
    void At(float z, float x = 0) => player.transform.position = V(x, 1, z);
    /// <summary>
    /// Relative to the enemy and one unit up: with the enemy at z 30, Near(-10) puts the player at
    /// z 20.
    /// </summary>
    void Near(float dz) => player.transform.position = e.position + V(0, 1, dz);
    /// <summary>
    /// An exact match, so this holds only while the destination is a waypoint's current position;
    /// moving a waypoint makes it false until the enemy picks again.
    /// </summary>
    bool Roams => pts.Any(w => w.transform.position.Equals(nav.destination));
    postVHSPro Vhs => player.GetComponentInChildren<postVHSPro>();
    /// <summary>
    /// Also exact: after the player moves, this stays false until the enemy sets a fresh
    /// destination.
    /// </summary>
    bool ToPlayer => nav.destination.Equals(player.transform.position);
    /// <summary>
    /// Counts how many times this trigger was recorded on the enemy's animator, to check whether it
    /// was set again.
    /// </summary>
    int N(string trigger) => Host.Triggers(anim).Count(t => t == trigger);

    void Player(float z) { Player(); At(z); }

    // The bare player, with a camera.
    void Man(float z = 0)
    {
        (player = Make("FPSController", 0, 1, z, tag: "Player")).With<CharacterController>();
        // The camera is a child 0.8 above the body, at eye height 1.8, and it is the cam that Look
        // and Glance turn.
        cam = Make("Cam", 0, 1.8f, z, player.transform).With<Camera>().transform;
    }

    // An enemy: agent, animator, eyes, far waypoints, a wall (off) and the named sounds.
    GameObject Foe(float x, float z, params string[] sounds)
    {
        foreach (var s in sounds) Sound(s);
        // A size-4 box that stays inactive until Hide places it between the enemy and the player.
        wall = Off(Box(Make("Wall"), 4));
        pts = new[] { Make("WP", 0, 0, 300), Make("WP", 5, 0, 400) };
        var go = Make("Farmer", x, 0, z);
        (e, nav, anim, eyes) = (go.transform, go.With<NavMeshAgent>(), go.With<Animator>(), Make("Eyes", x, 1.5f, z, go.transform));
        return go;
    }

    // The player goes d units past the enemy, behind a wall.
    void Hide(float d = 1000)
    {
        // Centred 4 units on the enemy's -z side at height 1, the side Near(-d) puts the player
        // on, so it blocks the line from the eyes.
        wall.transform.position = e.position + V(0, 1, -4);
        wall.SetActive(true);
        Near(-d);
    }

    /// <summary>
    /// An enemy at (0, 0, 30) with the five Bad sounds, the eyes, both waypoints and a waypoint
    /// count of 2.
    /// </summary>
    T Bad3<T>() where T : Component, new() => Foe(0, 30, Bad).With<T>(("lineofSightOrigin", eyes), ("waypoints", pts), ("numberofWaypoints", 2));

    /// <summary>
    /// Placed at x 50 and disabled. No enemy is handed it here; the tests wait for its enabled flag
    /// to turn on as the sign of an attack.
    /// </summary>
    BoxCollider Machete() => Make("machete", 50).With<BoxCollider>(("enabled", false));

    /// <summary>
    /// The enemy stands at (x, 0, 10) with no Bad sounds; its eight sounds go in through Wire.
    /// </summary>
    BadGuyForestScript Forest(float x) => Wire(Foe(x, 10).With<BadGuyForestScript>(("player", player), ("lineofSightOrigin", eyes), ("playerint", pint), ("waypoints", pts)),
        "forestwalk", "scream", "scream2", "chasemusic", "playerbreath", "jumpscare", "walk", "fastwalk");

    WeepingAngelsScript Angel(float z)
    {
        var go = Foe(0, z);
        // Hold stays inactive; Kill_AtAndOutsideMidnight checks that a shot outside level 1
        // disables the two scripts it carries.
        hold = Off(Make("Hold"));
        // The single teleport point is at x 500, where E6 expects the angel after its chase. Blood
        // and the disappear box start as inactive children of the enemy.
        return Wire(go.With<WeepingAngelsScript>(("nav", nav), ("anim", anim), ("los", eyes), ("player", player), ("capsule", go.With<CapsuleCollider>()),
            ("rend", go.With<MeshRenderer>()), ("cooldowns", Cool.Select(Sound).ToArray()), ("badGuyTeleLoc", new[] { Make("Tele", 500) }),
            ("waypoints", pts), ("look", hold.With<lookatscript>()), ("macheteScript", hold.With<MacheteScript>()),
            ("blood", Off(Make("Blood", 0, 0, z, e))), ("disappearBox", Off(Make("DBox", 0, 0, z, e)))),
            "footsteps", "chaseMusic", "shotMusic", "breathsound", "distantScream", "levelmusic");
    }

    /// <summary>
    /// With no point given, the camera faces -z, away from enemies placed at positive z. One frame
    /// is stepped so the scripts see the new view.
    /// </summary>
    void Look(Vector3? at = null) { cam.LookAt(at ?? cam.position - Vector3.forward); Host.Step(); }
    void Shoot(WeepingAngelsScript a) { a.isDead = true; a.Kill(); }
    /// <summary>
    /// One frame looking at the enemy, then one looking away.
    /// </summary>
    void Glance() { Look(e.position); Look(); }

    [Fact]
    public void E1_BadGuyBrains()
    {
        Man(-1000);
        var b = Bad3<BadGuyBrains>();
        Host.Step();
        // After one frame the enemy is wandering toward one of the far waypoints.
        Assert.True(b.currentBehavior == "Wandering" && Roams);
        At(0);
        In(0, 1, () => b.currentBehavior == Meal);
        Assert.True(nav.speed == 8 && On("Chase Music", "Scream") && ToPlayer);
        // Moved 1 unit sideways; after a second of the chase the destination has followed the
        // player.
        At(0, 1);
        Host.Run(1);
        Assert.True(ToPlayer);
        // Hidden 1000 units behind the wall, the enemy starts searching within a second. About 3 s
        // later it turns to an alerted roam, and about 12 s after that it wanders again.
        Hide();
        In(0, 1, () => b.currentBehavior == "Searching for fresh meat");
        In(2.9f, 3.1f, () => b.currentBehavior == "Alerted Roam");
        Assert.True(nav.speed == 5.5f && On("Start Sound") && !On("Chase Music") && !On("Scream"));
        In(11.9f, 12.5f, () => b.currentBehavior == "Wandering");
        // Calling Alert directly sends it at the player at once, with a scream.
        b.Alert();
        Assert.True(ToPlayer && On("Scream"));
    }

    [Fact]
    public void E2_MotelBadGuy()
    {
        Man(-1000);
        var b = Bad3<MotelBadGuy>();
        Host.Run(3);
        // Three seconds of wandering leave this enemy exactly where it started.
        Assert.True(b.currentBehavior == "Wandering" && e.position.Equals(V(0, 0, 30)));
        At(0);
        In(0, 1, () => b.currentBehavior == Meal);
        Assert.True(nav.speed == 18 && anim.Got("Attack") && On("Chase Music", "Scream") && ToPlayer);
        Hide();
        // Searching begins within a tenth of a second, faster than the one-second allowance in E1.
        In(0, 0.1f, () => b.currentBehavior == "Searching for fresh meat");
        In(2.9f, 3.1f, () => b.currentBehavior == "Alerted Roam");
        Assert.True(On("Start Sound") && !On("Chase Music"));
    }

    [Fact]
    public void E3_NewBadGuyScript()
    {
        Player(-1000);
        var m = Machete();
        var b = Bad3<NewBadGuyScript>();
        Host.Step();
        Assert.True(b.status == "Wandering" && nav.speed == 2 && Roams && anim.Got("Walk"));
        At(0);
        In(0, 0.2f, () => b.status == "Chasing");
        // The chase also drops the tape-noise threshold on the player's camera effect to 0.45 and
        // plays three sounds.
        Assert.True(nav.speed == 10 && Vhs.tapeNoiseTH == 0.45f && On("Chase Music", "Scream", "Scream2") && ToPlayer);
        Until(() => m.enabled);
        // By the time the machete turns on, the enemy is within 3 units and has triggered Attack.
        Assert.True(b.distanceToPlayer <= 3 && anim.Got("Attack"));
        Hide(10);
        // The player hides only 10 units behind, and last records that spot.
        var last = player.transform.position;
        In(0, 0.2f, () => b.status == "Wandering");
        // Within 0.2 s the status reads Wandering, but the destination is still the player's last
        // spot.
        Assert.True(nav.speed == 2 && ToPlayer);
        // With the player now 1000 units off, the enemy ends within 0.5 of that spot when Start
        // Sound plays. It then roams with the tape noise back at 0.944, the chase sounds stopped
        // and the machete off.
        Hide();
        Until(() => On("Start Sound"));
        Assert.True(Vector3.Distance(e.position, last) < 0.5f && Roams && Vhs.tapeNoiseTH == 0.944f && !On("Chase Music") && !On("Scream") && !m.enabled);
    }

    [Fact]
    public void E4_HighwayBadGuyScript()
    {
        Player(-1000);
        var m = Machete();
        var h = Wire(Bad3<HighwayBadGuyScript>(), "forestwalk");
        Host.Step();
        // Wandering here runs at speed 4 with the forestwalk sound.
        Assert.True(h.status == "Wandering" && nav.speed == 4 && Roams && On("forestwalk") && anim.Got("Walk"));
        At(15);
        In(0, 0.2f, () => h.status == "Chasing");
        Assert.True(nav.speed == 10 && !On("forestwalk"));
        Until(() => m.enabled);
        // Attack triggers are counted once the machete is on. For 0.7 s after that no new ones
        // come, and the machete stays on.
        int attacks = N("Attack");
        Host.Run(0.7f);
        Assert.True(h.distanceToPlayer <= 3 && m.enabled && attacks > 0 && N("Attack") == attacks && On("Scream", "Scream2"));
        In(0, 3, () => On("Chase Music"));
        // Walking 1000 units behind with no wall: within one frame the enemy is looking for the
        // player at speed 9.5, with forestwalk and Start Sound playing.
        Near(-1000);
        Host.Step();
        Assert.True(h.status == "Looking for Player" && nav.speed == 9.5f && On("forestwalk", "Start Sound"));
        Host.Run(5);
        Near(-10);
        In(0, 0.1f, () => h.status == "Chasing");
        // Walk triggers are counted after the second chase begins. Losing the player adds none,
        // and the return to Wandering about 11 s later adds exactly one.
        int walks = N("Walk");
        Host.Run(8);
        Hide();
        Host.Step();
        Assert.True(h.status == "Looking for Player" && N("Walk") == walks);
        In(10.9f, 11.2f, () => h.status == "Wandering");
        Host.Step();
        Assert.True(nav.speed == 4 && !On("Chase Music") && N("Walk") == walks + 1);
        // The player is 5000 units to the side. The destination becomes the player when game time
        // is close to a multiple of 20: at time 100, (100 + 1) % 20 gives 1, inside the range.
        At(0, 5000);
        Until(() => ToPlayer);
        Assert.InRange((Time.time + 1) % 20, 0.95f, 1.05f);
        // Speed 5 shows up only at about 300 s of game time.
        Until(() => nav.speed == 5);
        Assert.InRange(Time.time, 300, 300.1f);
    }

    [Fact]
    public void E5_BadGuyForestScript()
    {
        Player(-1000);
        var f = Forest(0);
        Host.Step();
        Assert.True(f.state == "Wander" && nav.speed == 3 && On("walk") && anim.Got("Walk"));
        // Both waypoints are moved to 2 units from the enemy at (0, 0, 10), so they can be
        // reached.
        pts[0].transform.position = V(0, 0, 12);
        pts[1].transform.position = V(2, 0, 10);
        In(0.9f, 1.1f, () => Roams);
        var d = (nav.destination - e.position).magnitude;
        // The distance to the destination shrinks over one frame, so the enemy is moving.
        Host.Step();
        Assert.True((nav.destination - e.position).magnitude < d);
        Until(() => e.position.Equals(nav.destination));
        // Shifting both waypoints 1 along x breaks the exact match, so Roams holds again only once
        // a new waypoint is picked.
        foreach (var w in pts) w.transform.position += V(1, 0, 0);
        In(0.9f, 2.1f, () => Roams);
        // The player stands 10 units in front; one frame later the chase is on at speed 8.
        At(0);
        Host.Step();
        var t0 = Time.time;
        Assert.True(f.state == "Chasing" && nav.speed == 8 && anim.Got("Run") && !On("walk") && On("fastwalk", "chasemusic", "scream2") && ToPlayer);
        Until(() => nav.isStopped);
        Assert.True(f.distanceToPlayer <= 1.5f && anim.Got("Attack"));
        // About 10 s into the chase the speed rises to 13, and about 3 s after that it falls back
        // to 8.
        Until(() => nav.speed == 13);
        Assert.InRange(Time.time - t0, 10, 10.7f);
        In(2.9f, 3.1f, () => nav.speed == 8);
        // Hidden, the agent stops; about a second later the enemy is back to Wander at speed 3 and
        // moving, with the jumpscare, breath and walk sounds.
        Hide();
        Host.Run(0.5f);
        Until(() => nav.isStopped);
        In(0.85f, 1.1f, () => f.state == "Wander");
        Assert.True(nav.speed == 3 && !nav.isStopped && !On("chasemusic") && On("jumpscare", "playerbreath", "walk"));
        // The player is seen and then hidden again. The killer is then deactivated and
        // ActiveKiller is called, and being seen afterwards still starts a chase.
        wall.SetActive(false);
        Near(5);
        Host.Step();
        Hide();
        Host.Step();
        f.gameObject.SetActive(false);
        f.ActiveKiller();
        Host.Step();
        wall.SetActive(false);
        Near(5);
        Host.Step();
        Assert.Equal("Chasing", f.state);
    }

    [Fact]
    public void E6_WeepingAngelsScript()
    {
        // A fixed seed makes the random picks repeat between runs.
        Random.InitState(6);
        Man();
        var a = Angel(30);
        // A wall 3 units in front of the player at z 0 blocks the angel at z 30 while the camera
        // faces away.
        wall.SetActive(true);
        wall.transform.position = V(0, 1, 3);
        Look();
        Host.Step();
        Assert.True(Roams && !a.hasSeenPlayer && anim.Got("Walk"));
        wall.SetActive(false);
        Host.Step();
        // With the view clear, the angel sees the player and remembers it but does not chase yet.
        Assert.True(a.canSeePlayer && a.hasSeenPlayer && !a.isChasing);
        wall.SetActive(true);
        Host.Step();
        Assert.True(ToPlayer);
        // Blocked again, it still walks toward the player and halts 14.5 to 15 units short.
        Until(() => nav.isStopped);
        Assert.InRange(a.distance, 14.5f, 15);
        // A glance followed by looking away lets it move; being looked at stops it.
        Glance();
        Assert.False(nav.isStopped);
        Look(e.position);
        Assert.True(nav.isStopped);
        // Two clear frames start the real chase at speed 9.5, with chase music and Run.
        wall.SetActive(false);
        Host.Step();
        Host.Step();
        Assert.True(a.isChasing && nav.speed == 9.5f && On("chaseMusic") && anim.Got("Run"));
        // In each round the player stands 10 units behind the angel and glances at it, for at most
        // 99 rounds or until the chase ends.
        for (int i = 0; i < 99 && a.isChasing; i++)
        {
            Near(-10);
            Glance();
        }
        // The angel ends at the teleport point at x 500, stopped at speed 3, with one cooldown
        // sound playing. Five seconds later the distant scream plays.
        Assert.True(e.position.Equals(V(500, 0, 0)) && nav.isStopped && nav.speed == 3 && !On("chaseMusic") && Cool.Any(c => On(c)));
        Host.Run(5);
        Assert.True(On("distantScream"));
    }

    [Fact]
    public void E7_trevorBrains()
    {
        Man(-10);
        Foe(0, 0).With<trevorBrains>(("anim", anim), ("navagent", nav), ("waypoints", pts), ("los", eyes), ("player", player));
        // An Enemy-tagged box 5 units from the enemy toward the player, kept inactive until the
        // test shows it.
        var foe = Off(Box(Make("Killer", 0, 1, -5, tag: "Enemy"), 1));
        Host.Step();
        Assert.True(anim.Got("Idle"));
        // The enemy is idle first, then heads to a waypoint 0.4 to 0.52 s in, walking rather than
        // running.
        In(0.4f, 0.52f, () => Roams);
        Host.Step();
        Assert.True(anim.Got("Walk") && !anim.Got("Run"));
        // Shown for one frame only: within about a second the speed goes to 10 with Run, and about
        // 9 s later it drops to 2.2.
        foe.SetActive(true);
        Host.Step();
        foe.SetActive(false);
        In(0.9f, 1.1f, () => nav.speed == 10);
        Host.Step();
        Assert.True(anim.Got("Run"));
        In(8.9f, 9.1f, () => nav.speed == 2.2f);
    }

    [Fact]
    public void E8_EndFarmer()
    {
        Man(-20);
        var text = Make("KT").With<Text>();
        Make("im gay").With<KillerTextScript>(("killertext", text));
        Sound("myers");
        var f = Make("end farmer", 0, 0, 10);
        var end = f.With<BadGuyEndScript>(("bganim", anim = f.With<Animator>()), ("navmesh", nav = f.With<NavMeshAgent>()), ("player", player));
        // T1 sits at the origin and T2 at z 30, both of size 2; the farmer starts at z 10 and the
        // player at z -20.
        Box(Make("T1", 0, 1, 0), 2, true).With<TriggerEndBGScript>();
        Box(Make("T2", 0, 1, 30), 2, true).With<SecondEndingScript>();
        Host.Step();
        // Entering T1 plays the peek, the myers sound and the first line. Hide follows about 3.4 s
        // later, the farmer vanishes about 1.5 s after that, and the text clears 2 s later.
        At(0);
        Host.Run(0.1f);
        Assert.True(anim.Got("peek") && On("myers") && text.text == "We will answer it");
        In(3.3f, 3.5f, () => anim.Got("hide"));
        In(1.4f, 1.6f, () => !f.activeSelf);
        In(1.9f, 2.1f, () => text.text == "");
        // Entering T2 brings the farmer back to follow the player; it stops 1.5 to 2 units away.
        At(30);
        Host.Step();
        Assert.True(f.activeSelf && end.followPlayer && anim.Got("follow") && text.text == "We always answer The Void.");
        Until(() => nav.isStopped);
        Assert.InRange(end.distanceToPlayer, 1.5f, 2);
        Until(() => text.text == "The Void is calling again");
        // The third line appears at 17 s of game time and clears about 7 s later.
        Assert.InRange(Time.time, 17, 17.1f);
        In(6.9f, 7.1f, () => text.text == "");
    }

    [Fact]
    public void E9_RoachBrain()
    {
        Random.InitState(1);
        var r = Make("Roach", 1, 0, 1);
        nav = r.With<NavMeshAgent>();
        // Four waypoints sit 5 units out along each axis. The roach starts at (1, 0, 1) and has
        // not moved after the first frame.
        pts = new[] { Make("WP", 5), Make("WP", -5), Make("WP", 0, 0, 5), Make("WP", 0, 0, -5) };
        r.With<RoachBrain>(("Waypoints", pts));
        Host.Step();
        Assert.Equal(V(1, 0, 1), r.transform.position);
        In(0.5f, 2.5f, () => Roams);
        int stops = 0;
        for (int i = 0; i < 3; i++)
        {
            var (d, s) = (nav.destination, nav.isStopped);
            // Each of three legs must end with a new destination 5.5 to 7.55 s after the last one.
            // The lambda compares the previous s with the new isStopped before storing it, so
            // every flip is counted.
            In(5.5f, 7.55f, () => { stops += s != (s = nav.isStopped) ? 1 : 0; return !d.Equals(nav.destination); });
        }
        // More than 10 stop or start flips across the three legs.
        Assert.True(Roams && stops > 10);
    }

    [Fact]
    public void Sight_GainedLostAndBlocked()
    {
        Player(-1000);
        var b = Bad3<BadGuyBrains>();
        // Steps one frame, then checks whether the first enemy sees the player.
        void Sees(bool v) { Host.Step(); Assert.Equal(v, b.canSeePlayer); }
        Sees(false);
        At(0);
        Sees(true);
        At(-1000);
        Sees(false);
        At(0);
        Sees(true);
        // Behind the wall the player is unseen. With the wall gone the player is still 1000 units
        // off, so still unseen.
        Hide();
        Sees(false);
        wall.SetActive(false);
        Sees(false);
        // A second enemy at x 100 repoints nav, pts, e and the wall; b still names the first
        // enemy.
        var f = Forest(100);
        Host.Step();
        // Waypoints on the enemy's own spot keep it in place while it wanders.
        foreach (var w in pts) w.transform.position = e.position;
        // Raycasts skip disabled colliders, so with the controller off no ray can hit the player.
        player.GetComponent<CharacterController>().enabled = false;
        // The player stands 2.5 units in front. After the first F press the light is off and the
        // killer keeps wandering.
        At(7.5f, 100);
        Host.Press(KeyCode.F);
        Host.Run(1.1f);
        Assert.True(!pint.islighton && !f.canSeePlayer && f.state == "Wander");
        // Turning the light on starts a chase within 1.1 s, though the killer still cannot see the
        // player. The chase ends about 3 s later, without chase music.
        Host.Press(KeyCode.F);
        In(0, 1.1f, () => f.state == "Chasing");
        Assert.True(nav.speed == 8 && !f.canSeePlayer);
        In(2.9f, 3.1f, () => f.state == "Wander");
        Assert.False(On("chasemusic"));
        // Seen in the open with the light on, the wandering killer closes in; one ChaseTimer runs.
        Host.Run(0.5f);
        player.GetComponent<CharacterController>().enabled = true;
        At(5, 100);
        In(0, 0.1f, () => f.state == "Chasing");
        Host.Run(2.05f);
        Assert.True(f.distanceToPlayer <= 1.5f);
        // Hidden mid-chase, the killer keeps chasing for 1.8 s, stops 0.1 to 0.3 s later and
        // wanders a second after that.
        Hide();
        Host.Run(1.8f);
        Assert.True(f.state == "Chasing" && !nav.isStopped);
        In(0.1f, 0.3f, () => nav.isStopped);
        In(0.9f, 1.1f, () => f.state == "Wander");
    }

    [Fact]
    public void SeenOnTheFirstFrame()
    {
        Man();
        // Two enemies at (0, 0, 30), with the player already 30 units in front; the first frame
        // must start both chases without any recorded exception.
        var b = Bad3<BadGuyBrains>();
        var m = Bad3<MotelBadGuy>();
        Host.Step();
        Assert.True(b.currentBehavior == Meal && m.currentBehavior == Meal && On("Chase Music"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SearchAndAlertTimers()
    {
        Player(-1000);
        var b = Bad3<BadGuyBrains>();
        Host.Step();
        At(0);
        Until(() => b.currentBehavior == Meal);
        Hide();
        Until(() => b.currentBehavior == "Searching for fresh meat");
        wall.SetActive(false);
        Near(-20);
        // Seen again while searching, from 20 units behind with the wall gone.
        Host.Step();
        Assert.True(b.canSeePlayer && On("Chase Music"));
        // Start Sound still plays about 3 s later, yet the chase continues at speed 8.
        In(2.9f, 3.1f, () => On("Start Sound"));
        Assert.True(b.currentBehavior == Meal && nav.speed == 8 && On("Chase Music"));
        Hide();
        Until(() => b.currentBehavior == "Searching for fresh meat");
        // The second search turns to wandering 15.2 to 15.5 s in, and the following second logs no
        // hurried walk.
        In(15.2f, 15.5f, () => b.currentBehavior == "Wandering");
        Host.Log.Clear();
        Host.Run(1);
        Assert.DoesNotContain("Currently walking to destination in a hurry", Host.Log);
        var f = Forest(100);
        Host.Step();
        // The player at (100, 1, 0) is 10 units in front of the forest killer; after leaving, the
        // agent stops about 1 s later and wanders about 1 s after that.
        At(0, 100);
        Host.Step();
        Assert.Equal("Chasing", f.state);
        Host.Run(1);
        Near(-1000);
        In(0.9f, 1.1f, () => nav.isStopped);
        In(0.9f, 1.1f, () => f.state == "Wander");
    }

    [Fact]
    public void Kill_AtAndOutsideMidnight()
    {
        // At level 1 the shot plays Die and stops the agent but leaves it enabled, with no shot
        // music. The angel is destroyed about 3 s later, which == null reports.
        Host.Load(1);
        Man();
        var a = Angel(20);
        Host.Step();
        Shoot(a);
        Assert.True(anim.Got("Die") && nav.isStopped && nav.enabled && !On("shotMusic"));
        In(2.9f, 3.1f, () => a == null);
        Host.Load(0);
        Man();
        var sm = Make("Scene Manager").With<SceneManagementScript>();
        sm.enabled = false;
        var police = Off(Make("Police"));
        var panim = police.With<Animator>();
        Make("CountDown").With<countdownScript>(("anim", panim), ("policeCar", police), ("panim", panim)).enabled = false;
        a = Angel(20);
        Look();
        S("levelmusic").Play();
        // At level 0 the shot disables the agent and the capsule, swaps the level music for shot
        // music and disables both hold scripts.
        Shoot(a);
        Assert.True(anim.Got("Die") && !nav.enabled && !a.GetComponent<CapsuleCollider>().enabled && On("shotMusic") && !On("levelmusic"));
        Assert.True(!hold.GetComponent<MacheteScript>().enabled && !hold.GetComponent<lookatscript>().enabled);
        // Glanced at from 10 units, the dead angel stays. From 20 units it vanishes, leaving blood
        // and the disappear box active, a countdown of 20 and the police car shown with its Police
        // trigger.
        At(10);
        Glance();
        Assert.True(a.gameObject.activeSelf && GameObject.Find("Blood") == null);
        At(0);
        Glance();
        Assert.True(!a.gameObject.activeSelf && GameObject.Find("Blood") && GameObject.Find("DBox") && sm.countdown == 20 && police.activeSelf && panim.Got("Police"));
    }
}
