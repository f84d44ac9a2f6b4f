/*
 * Drives the player's scripts through simulated frames, key presses and clicks, and checks health,
 * the flashlight, debug and quip keys, VHS effects, held items and the three weapons. Each test
 * builds the player with the base class's Player helper, wires extra objects into script fields by
 * name through With and Set, then advances time with Host.Step or Host.Run and asserts on
 * components, sounds, animator triggers and the log. Timed events are bracketed by a check just
 * before and just after the deadline, which pins when they fire.
 */
using System.Linq;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
    /// <summary>
    /// Places the object at height 1 at the given z and runs one frame so scripts see the new
    /// position, which is how zones and hit boxes are entered and left.
    /// </summary>
    static void Move(GameObject go, float z)
    {
        go.transform.position = new Vector3(0, 1, z);
        Host.Step();
    }

    /// <summary>
    /// Presses the key and runs one frame so the scripts read the press.
    /// </summary>
    static void Key(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
    }

    /// <summary>
    /// Builds a held shotgun under the camera at world (0, 1.5, 0.5) with its muzzle inactive and
    /// its flash off, and wires both into shotgunScript by field name. The animator and shot sound
    /// come back through out parameters so tests can check triggers and playback.
    /// </summary>
    shotgunScript Shotgun(out Animator anim, out AudioSource shot)
    {
        var held = Make("HeldShotgun", 0, 1.5f, 0.5f, cam);
        anim = held.With<Animator>();
        shot = held.With<AudioSource>();
        var muzzle = Make("Muzzle", parent: held.transform);
        var flash = held.With<Light>();
        // The assignment turns the flash off and passes the same false to SetActive, so both start
        // hidden.
        muzzle.SetActive(flash.enabled = false);
        return held.With<shotgunScript>(("playercam", cam.gameObject), ("anim", anim), ("shotSound", shot), ("flash", flash), ("muzzle", muzzle));
    }

    [Fact]
    public void B1_DamageHealingAndDeath()
    {
        Player();
        var blood = Make("Bloodsil").With<Image>();
        blood.gameObject.With<BloodOverlayScript>();
        var scream = Sound("WomanScream");
        scream.gameObject.With<WomanScreamScript>();
        var machete = Box(Make("Machete", 0, 1, 5), 0.5f, true);
        var knife = machete.With<AudioSource>();
        machete.With<MacheteScript>();
        // A kinematic rigidbody without gravity keeps the player in place; the death check later
        // expects both settings flipped.
        var rb = player.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        Host.Step();

        // Moving the machete trigger onto the player is one hit. playerHealth grows with damage,
        // so 0 is unhurt and 1 is dead.
        Move(machete, 0);
        float hurt = pint.playerHealth;
        // One hit lands between 0.2 and 0.3, and the blood overlay's alpha mirrors the value
        // exactly.
        Assert.InRange(hurt, 0.2f, 0.3f);
        Assert.True(knife.isPlaying && scream.isPlaying);
        Assert.Equal(hurt, blood.color.a);
        // Seven seconds of healing take 0.1 off, e.g. 0.25 becomes 0.15, and the overlay follows.
        Host.Run(7);
        Assert.Equal(hurt - 0.1f, pint.playerHealth, 3);
        Assert.Equal(pint.playerHealth, blood.color.a);

        // Each trip out to z 5 and back is a fresh hit; the loop ends once playerHealth reaches 1.
        while (pint.playerHealth < 1) { Move(machete, 5); Move(machete, 0); }
        // On death the movement scripts are disabled and the rigidbody is released to fall.
        Assert.False(fpc.enabled || player.GetComponent<CharacterController>().enabled);
        Assert.True(!rb.isKinematic && rb.useGravity);
        // The player object is destroyed between 2.9 and 3.1 seconds after death.
        Host.Run(2.9f);
        Assert.True(player);
        Host.Run(0.2f);
        Assert.False(player);
    }

    [Fact]
    public void B2_Flashlight()
    {
        Player();
        Host.Step();
        // The flashlight starts lit, so the first F turns it off; stopping the click in between
        // proves the second press plays it again.
        var light = cam.GetComponentInChildren<Light>();
        var click = GameObject.Find("flashlightSFX").GetComponent<AudioSource>();
        Key(KeyCode.F);
        Assert.True(!light.enabled && click.isPlaying);
        click.Stop();
        Key(KeyCode.F);
        Assert.True(light.enabled && click.isPlaying);
    }

    [Fact]
    public void B3_DebugAndQuipKeys()
    {
        // Level 6 is loaded first so the F1 reload at the end can be seen to stay on it.
        Host.Load(6);
        Player();
        var farmer = Make("Farmer", 20, 0, 20).With<NavMeshAgent>();
        Host.Step();
        // P sets the Farmer agent's destination to the player's position.
        Key(KeyCode.P);
        Assert.Equal(player.transform.position, farmer.destination);
        // F5 toggles the time scale between 0.2 and 1.
        Key(KeyCode.F5);
        Assert.Equal(0.2f, Time.timeScale);
        Key(KeyCode.F5);
        Assert.Equal(1f, Time.timeScale);
        // Each quip key shows its line for 5 seconds: still there at 4.9 and cleared by 5.1.
        foreach (var (key, quip) in new[] { (KeyCode.I, "This isn't a video game, I don't have an inventory"), (KeyCode.Tab, "Nobody is keeping score here, right?") })
        {
            Key(key);
            Assert.Equal(quip, story.text);
            Host.Run(4.9f);
            Assert.Equal(quip, story.text);
            Host.Run(0.2f);
            Assert.Equal("", story.text);
        }
        // F1 destroys the player and reloads the current level, so the loaded level stays 6.
        Key(KeyCode.F1);
        Assert.False(player);
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void B4_VHSEffects()
    {
        Player();
        var vhs = cam.GetComponent<postVHSPro>();
        var canvas = Make("VHSCam").With<Canvas>();
        canvas.enabled = vhs.enabled = false;
        // The VHS canvas and effect start off and are handed to PlayerInteraction, which switches
        // them.
        pint.Set("VHSCAM", canvas).Set("playervhs", vhs);
        var zone = Box(Make("StaticZone", 0, 1, 10), 2, true);
        var noise = zone.With<AudioSource>();
        zone.With<VHSStaticScript>(("vhsstatic", noise), ("vhsscript", vhs));
        Host.Step();

        // Outside camera mode a chase sets tape noise 0.45 and bleed 4. ToggleVHS then enters
        // camera mode, enabling canvas, effect and fisheye, with bleed back at 2.
        pint.BeingChased();
        Assert.True(vhs.tapeNoiseTH == 0.45f && vhs.bleedAmount == 4f);
        pint.ToggleVHS();
        Assert.True(pint.cameraMode && canvas.enabled && vhs.enabled && vhs.fisheyeOn && vhs.bleedAmount == 2f);
        // In camera mode, ending a chase sets tape noise to 0.944 while bleed stays 2; a second
        // ToggleVHS turns everything off again.
        pint.BeingChased();
        pint.StopBeingChased();
        Assert.True(vhs.tapeNoiseTH == 0.944f && vhs.bleedAmount == 2f);
        pint.ToggleVHS();
        Assert.False(pint.cameraMode || canvas.enabled || vhs.enabled);

        // The static zone is a 2-unit trigger at z 10: entering starts its noise and line noise,
        // and leaving stops both.
        Move(player, 10);
        Assert.True(noise.isPlaying && vhs.lineNoiseOn);
        Move(player, 0);
        Assert.False(noise.isPlaying || vhs.lineNoiseOn);
    }

    [Fact]
    public void B5_HeldItems()
    {
        Host.Load(6);
        Player();
        // Three items stand at x -1.5, 0 and 1.5 (1.5 * i - 1.5), level with the camera at y 1.8
        // and 2 units ahead, so Click can aim at each one.
        var world = new[] { "WorldPhone", "WorldPartyPhone", "WorldNote" }.Select((n, i) => Thing(n, 1.5f * i - 1.5f, 1.8f, 2)).ToArray();
        foreach (var w in world) w.With<MeshRenderer>().gameObject.With<AudioSource>();
        // The note's light sits on the world note itself, while the two phone lights are separate
        // objects.
        Light[] lights = { Make("PhoneLight").With<Light>(), Make("PartyLight").With<Light>(), world[2].With<Light>() };
        GameObject[] held = { Make("HeldPhone", parent: cam), Make("HeldParty", parent: cam), Make("HeldNote", parent: cam) };
        var cue = Sound("NoteCue");
        player.With<PlayerGrabReadScript>(("phone", held[0]), ("partyPhone", held[1]), ("note", held[2]),
            ("phoneLight", lights[0]), ("partyPhoneLight", lights[1]), ("noteCue", cue));
        Host.Step();
        Assert.DoesNotContain(held, h => h.activeSelf);

        // Picking up each item hides its world mesh and light, shows the held copy and plays the
        // world item's sound.
        for (int i = 0; i < 3; i++)
        {
            Click(world[i]);
            Assert.False(world[i].GetComponent<MeshRenderer>().enabled || lights[i].enabled);
            Assert.True(held[i].activeSelf && world[i].GetComponent<AudioSource>().isPlaying);
        }
        // Reading the note plays the cue and shows this line for 6 seconds.
        var line = "We should look around the parking lot.";
        Assert.True(cue.isPlaying && story.text == line);
        Host.Run(5.9f);
        Assert.Equal(line, story.text);
        Host.Run(0.2f);
        Assert.Equal("", story.text);
        // A second click on the note does not play the cue again.
        cue.Stop();
        Click(world[2]);
        Assert.False(cue.isPlaying);

        // Turning round to an untagged object behind the player and clicking it puts every held
        // item away.
        Click(Make("Nothing", 0, 1.8f, -5));
        Assert.DoesNotContain(held, h => h.activeSelf);
    }

    [Fact]
    public void D1_Shotgun()
    {
        Player();
        var gun = Shotgun(out var anim, out var shot);
        var held = gun.gameObject;
        // The held shotgun stays hidden with its script off until the pickup is clicked.
        held.SetActive(gun.enabled = false);
        var pickupSound = Sound("ShotgunPickup");
        item.Set("shotgun", held).Set("shotgunPickup", pickupSound);
        var pickup = Thing("Shotgun");
        Sound("WomanScream").gameObject.With<WomanScreamScript>();
        var enemy = Make("Angel", 0, 1, 25, tag: "Enemy");
        var capsule = enemy.With<CapsuleCollider>();
        var nav = enemy.With<NavMeshAgent>();
        var enemyAnim = enemy.With<Animator>();
        AudioSource music = Sound("Music"), shotMusic = Sound("ShotMusic");
        var angel = enemy.With<WeepingAngelsScript>(("nav", nav), ("anim", enemyAnim), ("los", enemy), ("player", player),
            ("capsule", capsule), ("footsteps", music), ("chaseMusic", music), ("shotMusic", shotMusic), ("levelmusic", music),
            ("breathsound", music), ("look", enemy.With<lookatscript>(("cam", cam.gameObject))),
            ("macheteScript", Make("Machete", parent: enemy.transform).With<MacheteScript>()));
        Host.Step();

        Click(pickup);
        Assert.True(!pickup.activeSelf && item.hasShotgun && held.activeSelf && gun.enabled && pickupSound.isPlaying);
        // canDieBad is set so the test can check that killing the enemy clears it.
        pint.canDieBad = true;
        // A right click on the enemy at z 25 spends the single level-0 round, fires the Shoot
        // trigger, shows the muzzle and flash, and kills the enemy.
        Click(enemy, 1);
        Assert.True(anim.Got("Shoot") && shot.isPlaying && gun.ammo == 0);
        Assert.True(held.GetComponent<Light>().enabled && GameObject.Find("Muzzle"));
        Assert.True(angel.isDead && enemyAnim.Got("Die") && shotMusic.isPlaying);
        Assert.False(capsule.enabled || nav.enabled || pint.canDieBad);
        // The flash and muzzle are gone 0.12 seconds later; GameObject.Find only finds active
        // objects.
        Host.Run(0.12f);
        Assert.False(held.GetComponent<Light>().enabled || GameObject.Find("Muzzle"));
    }

    [Fact]
    public void D2_Pistol()
    {
        Player();
        var pistolObj = Make("Pistol", parent: cam);
        var gunshot = Sound("Gunshot");
        var enemy = Make("Killer", 0, 1, 20, tag: "Enemy");
        enemy.With<CapsuleCollider>();
        var anim = enemy.With<Animator>();
        var agent = enemy.With<NavMeshAgent>();
        var walk = enemy.With<AudioSource>();
        var brain = enemy.With<BadGuyForestScript>(("player", player), ("lineofSightOrigin", enemy), ("walk", walk), ("fastwalk", walk));
        var puppet = Make("Puppet").With<PuppetMaster>();
        var pistol = player.With<PistolScript>(("pistol", pistolObj), ("playerCam", cam.gameObject), ("gunshot", gunshot),
            ("emptymag", Sound("EmptyMag")), ("puppet", puppet));
        // The pistol model stays inactive until hasWep is set, and appears on the next frame.
        Host.Step();
        Assert.False(pistolObj.activeSelf);
        pistol.hasWep = true;
        Host.Step();
        Assert.True(pistolObj.activeSelf);

        // One right-click shot leaves no ammo and shuts down the enemy's animator, AI script,
        // agent and puppet.
        Click(enemy, 1);
        Assert.True(gunshot.isPlaying && pistol.ammo == 0);
        Assert.False(anim.enabled || brain.enabled || agent.enabled || puppet.isAlive);
    }

    [Fact]
    public void D3_Melee()
    {
        Player();
        var anim = cam.gameObject.With<Animator>();
        // The blade is a disabled trigger collider in front of the camera, and a swing switches it
        // on.
        var blade = Make("Blade", 0, 1.8f, 2, cam).With<BoxCollider>(("isTrigger", true), ("enabled", false));
        var swing = player.With<slashScript>(("anim", anim), ("col", blade));
        var trevor = Box(Make("Trevor", 0, 1, 10), 1);
        var trevorAnim = trevor.With<Animator>();
        var nav = trevor.With<NavMeshAgent>();
        var breath = trevor.With<AudioSource>();
        var slash = Sound("Slash");
        var fade = Make("Fade").With<Animator>();
        var health = trevor.With<playerMacheteScript>(("slash", slash), ("trevorBreath", breath), ("anim", trevorAnim),
            ("nav", nav), ("playerfade", fade), ("fpc", fpc));
        // Moving this trigger box from z 20 onto the box at z 10 counts as one strike.
        var idle = Box(Make("Trevor@Idle", 0, 1, 20), 1, true);
        breath.Play();
        Host.Step();

        // A left click starts a swing. A second click 0.3 seconds in is ignored, leaving one Slash
        // trigger, and by 0.5 seconds the blade is off and isSwing is false.
        Click(trevor);
        Assert.True(anim.Got("Slash") && blade.enabled);
        Host.Run(0.3f);
        Click(trevor);
        Assert.Single(Host.Triggers(anim));
        Host.Run(0.2f);
        Assert.False(blade.enabled || swing.isSwing);

        // Four strikes take trevorHealth from 100 to 75, 50, 25 and 0. Each pass moves the box
        // away again so that the next entry counts.
        for (int i = 1; i <= 4; i++)
        {
            Move(idle, 10);
            Assert.Equal(100 - 25 * i, health.trevorHealth);
            Move(idle, 20);
        }
        // At zero health the enemy dies, its breathing stops and its agent is stopped and
        // disabled.
        Assert.True(slash.isPlaying && trevorAnim.Got("Die") && nav.isStopped);
        Assert.False(breath.isPlaying || nav.enabled);
        // Movement is disabled with a Fadeout about 7 seconds after death, and the game quits 7
        // seconds after that.
        Host.Run(6.9f);
        Assert.True(fpc.enabled);
        Host.Run(0.2f);
        Assert.True(!fpc.enabled && fade.Got("Fadeout"));
        Host.Run(7);
        Assert.True(Host.Quit);
    }

    [Fact]
    public void Death_ReloadsLevelOrLoadsLevel4WithCanDieBad()
    {
        // Death takes about 3 seconds. It reloads level 6 normally, but loads level 4 when
        // canDieBad is set.
        foreach (var bad in new[] { false, true })
        {
            Host.Load(6);
            Player();
            pint.canDieBad = bad;
            Host.Step();
            pint.playerHealth = 1;
            Host.Run(3.1f);
            Assert.False(player);
            Assert.Equal(bad ? 4 : 6, Application.loadedLevel);
        }
    }

    [Fact]
    public void Healing_StopsBelowPointOne()
    {
        Player();
        // Healing takes 0.35 down to 0.05 within 20 seconds, goes no lower, and logs Max Health.
        pint.playerHealth = 0.35f;
        Host.Run(20);
        Assert.Equal(0.05f, pint.playerHealth, 3);
        Assert.Contains("Max Health", Host.Log);
    }

    [Fact]
    public void Shotgun_RoundsByLevel()
    {
        // Level 0 gives one round and the Shoot trigger, level 1 gives 5000 rounds and
        // Shoot_Midnight, and level 6 gives one round but fires no trigger.
        foreach (var (level, rounds, trigger) in new[] { (0, 1, "Shoot"), (1, 5000, "Shoot_Midnight"), (6, 1, null) })
        {
            Host.Load(level);
            Player();
            var gun = Shotgun(out var anim, out _);
            Host.Step();
            Assert.Equal(rounds, gun.ammo);
            // The click fires straight ahead at nothing and still spends a round; SingleOrDefault
            // also fails if more than one trigger fired.
            Host.Click(1);
            Host.Step();
            Assert.Equal(rounds - 1, gun.ammo);
            Assert.Equal(trigger, Host.Triggers(anim).SingleOrDefault());
        }
    }

    [Fact]
    public void EmptyGuns()
    {
        Player();
        var gun = Shotgun(out var anim, out var shot);
        AudioSource gunshot = Sound("Gunshot"), empty = Sound("EmptyMag");
        var pistol = player.With<PistolScript>(("pistol", Make("Pistol", parent: cam)), ("playerCam", cam.gameObject),
            ("gunshot", gunshot), ("emptymag", empty), ("puppet", Make("Puppet").With<PuppetMaster>()));
        var wall = Box(Make("Wall", 0, 1.8f, 10), 2);
        Host.Step();
        pistol.hasWep = true;
        // The shotgun and the pistol both fire on the same right click, each using its only round.
        Click(wall, 1);
        Assert.Equal(0, gun.ammo + pistol.ammo);
        Assert.False(empty.isPlaying);
        // Stopping the shot sounds lets the next click show that empty guns play neither.
        shot.Stop();
        gunshot.Stop();
        // The empty click logs Out of Ammo! and plays the empty-magazine sound. It adds no second
        // Wall hit to the log and no new animator trigger.
        Click(wall, 1);
        Assert.Equal("Out of Ammo!", Host.Log.Last());
        Assert.Single(Host.Log, "Wall");
        Assert.Single(Host.Triggers(anim));
        Assert.False(shot.isPlaying || gunshot.isPlaying);
        Assert.True(empty.isPlaying);
    }
}
