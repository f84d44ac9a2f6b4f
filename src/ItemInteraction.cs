/*
 * Runs first-person interaction for several levels. Each frame, Update casts a short ray from the
 * player's child camera. When the ray hits an object tagged Interactive, the object's name picks a
 * branch: it sets a hover label in canvasText and, on left click, shows a line in storyText, plays
 * cues, sets progress flags or calls the hit object's own scripts. The boolean flags (keys, fuse,
 * card, bolt cutters, power, peek) are the state shared between branches, because a pickup sets a
 * flag that a later door, reader or lock branch checks. Clicked lines are cleared by timer
 * coroutines, mostly StoryTextTimer, which the istalk flag guards. Awake and Start find scene
 * objects by name and run setup chosen by Application.loadedLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Sits on the player object. The child Camera is the ray origin, and PlayerInteraction on the same
/// object is reached through GetComponent to mark checkpoints and enable the bad death.
/// </summary>
public class ItemInteraction : MonoBehaviour {
	//////////////////////UI ELEMENTS//////////////////////////////
	public Text canvasText;
	/// <summary>
	/// Awake and Start both re-find this by the name "StoryText", so whatever the Inspector holds
	/// is replaced. Click branches write their line here, and StoryTextTimer or SpecialTextTimer
	/// later empties it.
	/// </summary>
	public Text storyText;
	public Text Objectives;
	////////////////////// Camera//////////////////////////////
	private Camera cam;
	////////////////////// AUDIO SOURCES//////////////////////////////
	private AudioSource clickSFX;
	/// <summary>
	/// Played only through PlayStrings, which other scripts call.
	/// </summary>
	[SerializeField] AudioSource strings;
	private AudioSource menuSFX;
	////////////////////// PUBLIC BOOLS//////////////////////////////
	public bool calltheLaw;
	/// <summary>
	/// isInside and isOutside are public and set outside this class; they decide which peek method
	/// a right click on a peekable door calls.
	/// </summary>
	public bool isOutside;
	public bool isInside;
	/// <summary>
	/// Toggled by right click on peekable doors. While it is true, a left click on such a door, or
	/// on a keyed door without its key, does not open it.
	/// </summary>
	public bool isPeek;
	/// <summary>
	/// The key flags are set only by their pickup branches and never cleared here; each is checked
	/// by the door branch of the matching name.
	/// </summary>
	public bool hasBrokenKey;
	public bool hasJanKey;
	public bool hasSecondSet;
	public bool hasMasterKey;
	public bool hasShotgun;
	/// <summary>
	/// Once the bar door has been pried open this turns true, which hides the "Pry the door open"
	/// label and blocks a second DoorBreak.
	/// </summary>
	bool bardoorhap;
	////////////////////// GAME OBJECTS//////////////////////////////
	[SerializeField] GameObject newfarmer;
	[SerializeField] GameObject timekeep;
	[SerializeField] GameObject shotgun;
	/// <summary>
	/// Receives the names of new objectives when the broken key is picked up or the bar door is
	/// tried or broken, and when the police are called.
	/// </summary>
	[SerializeField] objectiveScript objectiveScript;
	private bool hasNote;
	/// <summary>
	/// Set before ClerkConvo starts, so the clerk talk runs once. It also switches the lines shown
	/// for "My Car" and "Bed".
	/// </summary>
	private bool hasHadConvo;
	private Text firstTimeText;
	/// <summary>
	/// First-talk flag for the companion object named in the talk branch. The first click gives a
	/// fixed line; later clicks give random ones.
	/// </summary>
	bool hasTalkedToCrystal;
	////////////////////////WORLD 1 UI SOUNDS////////////////////////////
	[SerializeField] AudioSource brokenKeyCue;
	[SerializeField] AudioSource JanitorKeyCue;
	[SerializeField] AudioSource secondKeyCue;
	[SerializeField] AudioSource crowbarCue;
	[SerializeField] AudioSource doorCreek;
	[SerializeField] AudioSource masterKey;
	[SerializeField] AudioSource shotgunPickup;
	[SerializeField] AudioSource TrevorVoiceOne;
	[SerializeField] AudioSource TrevorVoiceTwo;
	[SerializeField] AudioSource TrevorVoiceThree;
	/////////////////////////////////WORLD 2//////////////////////////
	//dialog bools///////////////
	public bool hasCrowbar;
	/// <summary>
	/// Lock held by StoryTextTimer while it waits, so only one clearing timer is pending at a time.
	/// </summary>
	bool istalk;
	/// <summary>
	/// The level 2 and level 3 setup sets this true. While it is false, the companion's click line
	/// is replaced by the "wait here" line.
	/// </summary>
	public bool hasBeenTrapped;
	/// <summary>
	/// Set by the first click on "chain". After that, the companion's random line is replaced by
	/// the bolt-cutter hint.
	/// </summary>
	bool hasChainCuePlayed;
	/// <summary>
	/// Makes the decoy appear only on the first click on "Computer", whichever bolt-cutter branch
	/// runs.
	/// </summary>
	bool hasCheckedComputer;
	//////////////
	[SerializeField] GameObject farmerDecoy;
	public bool hasFuse;
	public bool hasCard;
	public bool hasBoltCut;
	public bool hasBoxOfficeKey;
	[SerializeField] GameObject emergencylights;
	[SerializeField] AudioSource padlock;
	[SerializeField] AudioSource caralarmcue;
	/// <summary>
	/// Holds the LockDoorScript of the last "Lock" clicked; it is re-fetched on every click.
	/// </summary>
	private LockDoorScript lockdoor;
	public bool hasClickedBed;
	//////////////////// FOR SLOMO///////////////////////////Debugging Only
	bool isSlowMo;
	public bool hasLivingRoomKey;
	/// <summary>
	/// Set once, when the fuse is installed. The card reader needs it, and the fuse box checks it
	/// so that installation happens only once.
	/// </summary>
	public bool powerIsOn;
	////////////////////// SCRIPT TWO SCRIPTS//////////////////////////////
	private DoorLockScript doorscript;
	private LightScript lightScript;
	private MotelTVScript tvscript;
	////////////////////// MOTEL//////////////////////////////
	private MotelDoorLockScript motelDoorLock;
	private GameObject motelKey;
	private AudioSource motelKeySound;
	public bool hasMotelKey;
	[SerializeField] CampsiteSceneScript campsite;
	////////////////////// MOVING OUTSIDE//////////////////////////////
	public bool hasCarKeys;
	/// <summary>
	/// Makes the car-alarm ambush on "BadCar" run only on the first click.
	/// </summary>
	bool hastriggeredalarmonce;
	[SerializeField] AudioSource carDoorLockSFX;
	[SerializeField] GameObject badGuyCarAlarmSpawn;
	[SerializeField] Animator gateanim;
	/// <summary>
	/// Found by the name "Farmer" during level 2 and level 3 setup, and refreshed on each "BadCar"
	/// click.
	/// </summary>
	GameObject badguy;
	//extra
	bool hasFoundCarKeys;
	bool hasFoundCar;

	/// <summary>
	/// Scene setup keyed on the build index of the loaded level. The shared lookups (Canvas label,
	/// StoryText, ClickSFX, camera) run at every level, and the per-level blocks add their own
	/// objects.
	/// </summary>
	void Awake()
	{
		// Level 3 shows the campsite line, which SpecialTextTimer clears after 6 s, and finds the
		// Farmer and the gate Animator that the "chain" branch triggers.
		if (Application.loadedLevel == 3) { //the follow up level for world 2
			storyText.text = "The campsite is setup, we should go meet Grace.";
			StartCoroutine (SpecialTextTimer ());
			badguy = GameObject.Find ("Farmer");
			gateanim = GameObject.Find ("gate").GetComponent<Animator> ();

		}
		// Level 4 finds the motel key and hides it until ClerkConvo shows it. Start reads
		// motelKey, so this lookup must run in Awake first.
		if (Application.loadedLevel == 4) {
			motelKey = GameObject.Find ("MotelKey");
			motelKeySound = motelKey.GetComponentInChildren<AudioSource> ();
			motelKey.SetActive (false);
			menuSFX  = GameObject.Find ("MenuSound").GetComponent<AudioSource> ();
		}
		// Level 8 fires the gate's "Trap2" trigger at load.
		if (Application.loadedLevel == 8) {
			GameObject.Find ("gate").GetComponent<Animator> ().SetTrigger ("Trap2");
		}
		
		// GetComponentInChildren returns the first Text under the object named "Canvas". That Text
		// becomes the hover label.
		canvasText = GameObject.Find ("Canvas").GetComponentInChildren<Text>();
		storyText = GameObject.Find ("StoryText").GetComponent<Text>();
		clickSFX = GameObject.Find ("ClickSFX").GetComponent<AudioSource>();
		cam = GetComponentInChildren<Camera>();
		// Level 2 runs the same setup as level 3 and also marks the player as trapped, which
		// changes the companion's lines.
		if (Application.loadedLevel == 2) {
			storyText.text = "The campsite is setup, we should go meet Grace.";
			StartCoroutine (SpecialTextTimer ());
			badguy = GameObject.Find ("Farmer");
			gateanim = GameObject.Find ("gate").GetComponent<Animator> ();
			hasBeenTrapped = true;
		}
		// Level 0 starts the intro monologue. It shows after 3 s and is cleared about 11 s after
		// load.
		if (Application.loadedLevel == 0) {
			//starts dialog boxes
			StartCoroutine (TrevorIntroText ()); 
         
		}
		hasBoltCut = false;


	}


	/// <summary>
	/// Repeats most of Awake's per-level setup and lookups. For levels 2 and 3 that means the
	/// campsite line and its timer are started again, and level 3 also gets hasBeenTrapped set
	/// here.
	/// </summary>
	void Start () {
		if (Application.loadedLevel == 3) { //the follow up level for world 2
			storyText.text = "The campsite is setup, we should go meet Grace.";
			StartCoroutine (SpecialTextTimer ());
			badguy = GameObject.Find ("Farmer");
			gateanim = GameObject.Find ("gate").GetComponent<Animator> ();
			hasBeenTrapped = true;
		}
		if (Application.loadedLevel == 4) {
			// Relies on motelKey having been found in Awake during this same level 4 load.
			motelKeySound = motelKey.GetComponentInChildren<AudioSource> ();
			motelKey.SetActive (false);
			menuSFX  = GameObject.Find ("MenuSound").GetComponent<AudioSource> ();
		}

		canvasText = GameObject.Find ("Canvas").GetComponentInChildren<Text>();
		storyText = GameObject.Find ("StoryText").GetComponent<Text>();
		clickSFX = GameObject.Find ("ClickSFX").GetComponent<AudioSource>();
		cam = GetComponentInChildren<Camera>();
		if (Application.loadedLevel == 2) { //the follow up level for world 2
			storyText.text = "The campsite is setup, we should go meet Grace.";
			StartCoroutine (SpecialTextTimer ());
			badguy = GameObject.Find ("Farmer");
			gateanim = GameObject.Find ("gate").GetComponent<Animator> ();
			hasBeenTrapped = true;
		}
		hasBoltCut = false;
		// Clears the StoryTextTimer lock at load, so the first story line can start its clearing
		// timer.
		istalk = false;


	}
	
	// Update is called once per frame
	void Update () {
		PlayerRaycast();
		slowmo();
		InventoryQuip();
	}
	/// <summary>
	/// Checks names in a long chain of independent ifs rather than else-ifs, so every check runs
	/// each frame. An object matching two checks, such as "Phone", runs both, and the later one
	/// wins any text it overwrites.
	/// </summary>
	void PlayerRaycast()
		//Takes in mouselook cam as its origin; pushes out a 3-meter raycast that interacts with Tags (Interactive specifically, in this case)
	{

		RaycastHit interactHit;
		// Maximum distance is 3 world units along the camera's forward axis. A miss falls to the
		// final else, which empties the hover label.
		if (Physics.Raycast (cam.transform.position, cam.transform.forward, out interactHit, 3)) {	

			// Only objects tagged Interactive are handled. A hit on any other tag clears the
			// label, even when the untagged object blocks a tagged one behind it.
			if (interactHit.transform.tag == "Interactive") {

				if (Input.GetMouseButtonDown(0)) {
					StopCoroutine (StoryTextTimer ());
				}


				// Toggles the enabled state of the radio's child AudioSource. Only the switch-off
				// path shows a line.
				if (interactHit.transform.name == "Old Radio") {

					canvasText.text = interactHit.transform.name;
					if (Input.GetMouseButtonDown(0)) {
						print(interactHit.transform.name);
						if(interactHit.transform.GetComponentInChildren<AudioSource>().enabled)
						{
							interactHit.transform.GetComponentInChildren<AudioSource>().enabled = false;
							clickSFX.Play();
							storyText.text = "I didn't like that song, anyways..";
							StartCoroutine (StoryTextTimer ());
						}
						else if(!interactHit.transform.GetComponentInChildren<AudioSource>().enabled)
						{
							interactHit.transform.GetComponentInChildren<AudioSource>().enabled = true;
							clickSFX.Play();
						}
					}
				}

				if(interactHit.transform.name == "Closet Door")
				{
					canvasText.text = interactHit.transform.name;
                    
				}

				// Opening and closing are left to the hit object's isdraweropen component.
				if (interactHit.transform.name == "Drawer")  
				{
					canvasText.text = "Drawer";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponent<isdraweropen> ().ToggleDrawer ();
					}
				} 

				// The light is switched off before the bulb is destroyed; Destroy takes effect at
				// the end of the frame.
				if(interactHit.transform.name == "ClosetLight")
				{
					canvasText.text = "Break Lightbulb";
					if (Input.GetMouseButtonDown(0))
					{
                       
						interactHit.transform.GetComponentInChildren<Light> ().enabled = false; //disables the light from the bulb
						Destroy(interactHit.transform.gameObject); //destroys the lightbulb
						storyText.text = "Now IT can't see me.. I hope.";
						StartCoroutine (StoryTextTimer ());
					}
				}

				if(interactHit.transform.name == "GorePile")
				{
					canvasText.text = "Pile of Gore";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "It looks like human remains";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// Reacts only to a click. A locked door with no living-room key plays the lock
				// sound. With the key, the door unlocks and its NavMeshObstacle is disabled, so
				// navmesh agents can path through the doorway. An unlocked door is left alone.
				if(interactHit.transform.name == "Door Main" && Input.GetMouseButtonDown(0))
				{
						doorscript = interactHit.transform.GetComponent<DoorLockScript>();
						if(doorscript.isLocked && !hasLivingRoomKey)
						{
							storyText.text = "It's Locked";
							doorscript.PlayLockSound ();
							StartCoroutine (StoryTextTimer ());
						}
						else if(doorscript.isLocked && hasLivingRoomKey)
						{
							doorscript.UnlockDoor ();
							storyText.text = "It Opened";
							StartCoroutine (StoryTextTimer ());
							interactHit.transform.GetComponent<NavMeshObstacle>().enabled = false;
						}
				}



				if (interactHit.transform.name == "ClockWire") {
					canvasText.text = "Wire";
					if (Input.GetMouseButtonDown(0)) {
						storyText.text = "It's crudely connected to the Clock and Door";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// Destroying the pickup removes it from later raycasts, so the key is collected
				// once.
				if (interactHit.transform.name == "LivingRoomKey") {
					canvasText.text = "Key";
					if (Input.GetMouseButtonDown(0)) {
						Destroy(interactHit.transform.gameObject);
						storyText.text = "You picked up a key";
						StartCoroutine (StoryTextTimer ());
						hasLivingRoomKey = true;
					}
				}

				if (interactHit.transform.name == "LorvezaHead") {
					canvasText.text = "A human Head";
					if (Input.GetMouseButtonDown(0)) {
						storyText.text = "I think i'm going to be sick";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// In level 1 the out-of-gas line replaces whichever line was set just above, and
				// the truck event on the serialized campsite script starts. Each click in level 1
				// calls TruckDriveBy again.
				if(interactHit.transform.name == "My Car")
				{
					canvasText.text = interactHit.transform.name;
					if (Input.GetMouseButtonDown(0))
					{
						if(hasHadConvo)
						{
							storyText.text = "The lights will shut off, it's fime.";
							StartCoroutine (StoryTextTimer ());
						}
						else
						{
							storyText.text = "I'm too tired to drive, I need to get a room.";
							StartCoroutine (StoryTextTimer ());
						}
						if (Application.loadedLevel == 1) {
							storyText.text = "I can't drive, i'm out of gas! Better start walking.";
							campsite.TruckDriveBy ();
						}
					}
				}

				if (interactHit.transform.name == "Lamp") 
				{
					canvasText.text = "Toggle Light";
					if (Input.GetMouseButtonDown(0)) 
					{
						interactHit.transform.GetComponent<LightScript> ().ToggleLight ();
					}
				}

				// Toggles the light and fires the jump scare in the same click.
				if (interactHit.transform.name == "MurderLamp") 
				{
					canvasText.text = "Toggle Light";
					if (Input.GetMouseButtonDown(0)) 
					{
						interactHit.transform.GetComponent<MurderLightScript> ().ToggleLight ();
						interactHit.transform.GetComponent<MurderLightScript> ().JumpScare ();
					}
				}
					

				if(interactHit.transform.name == "Television")
				{
					canvasText.text = "Toggle TV";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponent<MotelTVScript>().ToggleTV();
						storyText.text = "Always something bad going on in this world..";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				// Only after the clerk talk does the bed set hasClickedBed; before that it just
				// shows a warning line.
				if(interactHit.transform.name == "Bed")
				{
					canvasText.text = "Bed";
					if (Input.GetMouseButtonDown(0)) {
						if(hasHadConvo)
						{
							storyText.text = "I should ask the clerk if she has a gas can.";
							StartCoroutine (StoryTextTimer ());
							hasClickedBed = true;
						}
						else
						{
							storyText.text = "I probably shouldn't be in here..";
							StartCoroutine (StoryTextTimer ());
						}
					}
				}




				// hasHadConvo is set before the coroutine starts, so clicks during the 16-second
				// conversation do not start a second copy.
				if(interactHit.transform.name == "Desk Clerk")
				{
					canvasText.text = "Talk to Clerk";
					if (Input.GetMouseButtonDown(0))
					{
						if(!hasHadConvo)
						{
							hasHadConvo = true;
							StartCoroutine (ClerkConvo ());
						}
					}
				}

				// Uses the motelKey field found in Awake rather than the hit object, so this
				// branch depends on the level 4 setup having run.
				if(interactHit.transform.name == "MotelKey")
				{
					canvasText.text = "Room Key";
					if (Input.GetMouseButtonDown(0))
					{
						motelKeySound.Play ();
						motelKey.SetActive (false);
						hasMotelKey = true;
					}
				}

				// Needs the motel key. Without it, a click does nothing and this branch shows no
				// label.
				if(interactHit.transform.name == "Motel Door" && Input.GetMouseButtonDown(0) && hasMotelKey)
				{
					motelDoorLock = interactHit.transform.GetComponent<MotelDoorLockScript>();
					motelDoorLock.UnlockDoor();
				}
				//the following is set up for a door right now
				if (interactHit.transform.name == "Lock") {
					// Every click calls UnlockDoor on the hit object's LockDoorScript; no key flag
					// is checked.
					canvasText.text = "Door Lock";
					if (Input.GetMouseButtonDown(0)) {
						lockdoor = interactHit.transform.GetComponent<LockDoorScript> ();
						lockdoor.UnlockDoor ();
					}

				
				}

				if (interactHit.transform.name == "bong") {
						canvasText.text = "A Bong";
						if (Input.GetMouseButtonDown (0)) {
							storyText.text = "I really shouldn't smoke anymore, I'm pretty fucked up.";
							StartCoroutine (StoryTextTimer ());
						}
					}

				// Level 3 gets the "freshly lit" line; every other level gets the generic one.
				if (interactHit.transform.name == "Campfire") {
					canvasText.text = "Warm Fire";
					if (Input.GetMouseButtonDown (0)) {
						if (Application.loadedLevel == 3) {
							storyText.text = "It's freshly lit, someone must be close.";
							StartCoroutine (StoryTextTimer ());
						} else {
							storyText.text = "It's nice and warm";
							StartCoroutine (StoryTextTimer ());
						}
					}
				}

				if(interactHit.transform.name == "Hiking_Backpack")
				{
					canvasText.text = "My Backpack";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Everything I have to my name.. It's not much.";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				if (interactHit.transform.name == "Blakes Mansion") {
					canvasText.text = "Old Man Reible's House";
					if (Input.GetMouseButtonDown(0)) {
						storyText.text = "This house has been here for as long as I remember.";
						StartCoroutine (StoryTextTimer ());
					}
				}

				if (interactHit.transform.name == "Taxi") {
					canvasText.text = "An Abandoned Car..";
					if (Input.GetMouseButtonDown(0)) {
						storyText.text = "Who would just leave a car running like that?";
						StartCoroutine (StoryTextTimer ());
					}
				}

				if (interactHit.transform.name == "machete") {
					canvasText.text = "A bloody Machete";
					if (Input.GetMouseButtonDown(0)) {
						storyText.text = "It's old and rusted and has blood on it.";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				if(interactHit.transform.name == "DeGoya")
				{
					canvasText.text = "A Creepy Painting";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Are they watching me?";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				if(interactHit.transform.name == "Trash")
				{
					canvasText.text = "Trash";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "It smells like sulfur and rotten cheese";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				if(interactHit.transform.name == "tent_01b (1)")
				{
					canvasText.text = "A Tent";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "It's completely abandoned.";
						StartCoroutine (StoryTextTimer ());
					}
				}
					

				if(interactHit.transform.name == "tent1")
				{
					canvasText.text = "Horrible smelling tent";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "You couldn't pay me to go in there.";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// Uses SpecialTextTimer (6 s, no istalk lock) instead of StoryTextTimer.
				if(interactHit.transform.name == "Festival Sign")
				{
					canvasText.text = interactHit.transform.name;
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Man, they went really heavy on the electronic music this year...";
						StartCoroutine(SpecialTextTimer());
					}
				}
					

				if(interactHit.transform.name == "BP Table")
				{
					canvasText.text = "Beer Pong Table";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Where is everyone?";
						StartCoroutine (StoryTextTimer ());
					}
				}


				// Collecting the keys deactivates the pickup, so this runs once. It also sets
				// hasCarKeys, which the car branches check, and starts Breakout on the object
				// named "BreakoutWall".
				if(interactHit.transform.name == "Car Keys")
				{
					canvasText.text = "Crystal's Car Keys";
					if (Input.GetMouseButtonDown(0))
					{
						hasCarKeys = true;
						storyText.text = "This is crazy, I need to get help.";
						StartCoroutine (StoryTextTimer ());
						interactHit.transform.gameObject.SetActive(false);
						GameObject.Find ("BreakoutWall").GetComponent<BreakoutScript> ().Breakout ();
					}
				}

				// Without keys, the line is set every frame the ray rests on the car, with no
				// click needed. Each frame also starts a StoryTextTimer, but the istalk lock makes
				// the extra ones end at once.
				if(interactHit.transform.name == "NotCar")
				{
					if (hasCarKeys) {
						canvasText.text = "Try to open the car";
						if (Input.GetMouseButtonDown (0)) {
							carDoorLockSFX.Play ();
							storyText.text = "It's locked";
							StartCoroutine (StoryTextTimer ());
						}
					} else if (!hasCarKeys) {
						storyText.text = "I need to find the keys! Crystal had them. Where did she go?";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// With keys, the first click sounds the alarm and ambushes the player. The Farmer
				// is moved to badGuyCarAlarmSpawn, screams, runs at 10 speed toward the player's
				// position at that moment, and the ambient track stops. Later clicks only repeat
				// the chase setup, the lock sound and the car's own sound.
				if(interactHit.transform.name == "BadCar")
				{
					if (hasCarKeys) {
						canvasText.text = "Try to open the car";
						if (Input.GetMouseButtonDown (0)) {
							if (!hastriggeredalarmonce) {
								caralarmcue.Play ();
								hastriggeredalarmonce = true;
								// This local shadows the badguy field. The field is refreshed
								// separately just below.
								GameObject badguy = GameObject.Find ("Farmer");
								badguy.transform.position = badGuyCarAlarmSpawn.transform.position;
								badguy.transform.Find ("Scream").GetComponent<AudioSource> ().Play ();
								badguy.GetComponent<NavMeshAgent> ().SetDestination (this.transform.position);
								badguy.GetComponent<Animator> ().SetTrigger ("Run");
								badguy.GetComponent<NavMeshAgent> ().speed = 10f;
								GameObject.Find ("ptsd_audiosource").GetComponent<AudioSource> ().Stop ();
							}
							badguy = GameObject.Find ("Farmer");
							badguy.GetComponent<NavMeshAgent> ().SetDestination (this.transform.position);
							badguy.GetComponent<Animator> ().SetTrigger ("Run");
							badguy.GetComponent<NavMeshAgent> ().speed = 10f;
							carDoorLockSFX.Play ();
							interactHit.transform.GetComponentInChildren<AudioSource> ().Play ();
							storyText.text = "That's not good.";
							StartCoroutine (StoryTextTimer ());
						}
					} else if (!hasCarKeys) {
						storyText.text = "I need to find the keys! Crystal had them. Where did she go?";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// The winning interaction: it stops the alarm and the named chase and walk sounds,
				// halts and disables the Farmer's NavMeshAgent, then calls WinGame. Without keys
				// it only blanks storyText every frame.
				if(interactHit.transform.name == "GraceCar")
				{
					if (hasCarKeys) {
						canvasText.text = "Try to open the car";
						if (Input.GetMouseButtonDown (0)) {
							GameObject badguy = GameObject.Find ("Farmer");
							storyText.text = "I found her car!";
							StartCoroutine (StoryTextTimer ());
							caralarmcue.Stop ();
							GameObject.Find("Scream").GetComponent<AudioSource>().Stop();
							GameObject.Find("Scream2").GetComponent<AudioSource>().Stop();
							GameObject.Find("Chase Music").GetComponent<AudioSource>().Stop();
							GameObject.Find("ForestWalk").GetComponent<AudioSource>().Stop();
							GameObject.Find("FastWalk").GetComponent<AudioSource>().Stop();
							GameObject.Find("Walk").GetComponent<AudioSource>().Stop();
							badguy.GetComponent<NavMeshAgent>().Stop();
							badguy.GetComponent<NavMeshAgent>().enabled = false;
							GameObject.Find ("Win Game Canvas").GetComponent<WinGameScript> ().WinGame ();
						}
					} else if (!hasCarKeys) {
						storyText.text = string.Empty;
						StartCoroutine (StoryTextTimer ());
					}
				}

				// The open state lives on the parent PortOPottyScript. Each click flips it and
				// fires the matching "Open" or "Close" animator trigger.
				if(interactHit.transform.name == "PortapottyDoor")
				{
					canvasText.text = "Door";
					if (Input.GetMouseButtonDown(0))
					{
						if(!interactHit.transform.GetComponentInParent<PortOPottyScript>().isOpen)
						{
							interactHit.transform.GetComponentInParent<PortOPottyScript>().isOpen = true;
							interactHit.transform.GetComponentInParent<Animator>().SetTrigger("Open");
							interactHit.transform.GetComponentInParent<PortOPottyScript>().opendoor ();
						}
						else if(interactHit.transform.GetComponentInParent<PortOPottyScript>().isOpen)
						{
							interactHit.transform.GetComponentInParent<PortOPottyScript>().isOpen = false;
							interactHit.transform.GetComponentInParent<Animator>().SetTrigger("Close");
							interactHit.transform.GetComponentInParent<PortOPottyScript>().closedoor ();
						}
					}
				}

				// The first click marks the hit object's CrystalForestScript as talked to. Later
				// lines can be replaced in order within the same click: the random line by the
				// bolt-cutter hint once the chain cue has played, then any line by the "wait here"
				// line while hasBeenTrapped is false.
				if (interactHit.transform.name == "Crystal") {
					canvasText.text = "Crystal";
					if (Input.GetMouseButtonDown(0)) { 
						
						if(!hasTalkedToCrystal)
						{
							interactHit.transform.GetComponent<CrystalForestScript> ().hasBeenTalkedTo = true;
							storyText.color = Color.yellow;
							storyText.text = "Grace hasn't picked up her phone in hours, they're probably wasted!";
							StartCoroutine (StoryTextTimer ());
							hasTalkedToCrystal = true;
						}
						else if(hasTalkedToCrystal)
						{
							storyText.color = Color.yellow;
							// The integer Random.Range excludes its upper bound, so it returns 1,
							// 2 or 3. Each of the three lines below has a one-in-three chance.
							int randomnumber = Random.Range (1,4);
							if(randomnumber == 1)
							{
								storyText.text = "Shouldn't you know these trails by now?";
								StartCoroutine (StoryTextTimer ());
							}
							if(randomnumber == 2)
							{
								storyText.text = "Stop staring at me, weirdo.";
								StartCoroutine (StoryTextTimer ());
							}
							if(randomnumber == 3)
							{
								storyText.text = "If we can't find Grace, I say we just leave. She always does this";
								StartCoroutine (StoryTextTimer ());
							}
							if(hasChainCuePlayed)
							{
								storyText.color = Color.yellow;
								storyText.text = "Maybe there's Bolt Cutters or something at that industrial zone.";
								StartCoroutine (StoryTextTimer ());
							}

						}

						if(!hasBeenTrapped)
						{
							storyText.text = "Shit! I'll wait here, see if you can find a way out.";
							StartCoroutine (StoryTextTimer ());
						}
					}
				}


				if(interactHit.transform.name == "LockerDoor")
				{
					canvasText.text = "Door";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponentInParent<LockerScript>().DoorToggle ();
					}
				}

				if(interactHit.transform.name == "FishTank")
				{
					canvasText.text = "Fish Tank";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "It's fake.";
						StartCoroutine (StoryTextTimer ());
					}
				}

				if(interactHit.transform.name == "LeftDoor")
				{
					canvasText.text = "Door";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponent<CabinetScript>().CabinetLeft();
					}
				}

				if(interactHit.transform.name == "RightDoor")
				{
					canvasText.text = "Door";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponent<CabinetScript>().CabinetRight();
					}
				}

				if(interactHit.transform.name == "BodyBag")
				{
					canvasText.text = "Body";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I think that's a dead body.. Oh my God.";
						StartCoroutine (StoryTextTimer ());
					}
				}

				if(interactHit.transform.name == "Control Panel")
				{
					canvasText.text = "Control Panel";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I can't use this.. and there's no power!";
						StartCoroutine (StoryTextTimer ());
					}
				}

				// The first click on the chain plays its cue and fires "Crack" on gateanim, which
				// is found only in the level 2 and 3 setup unless set in the Inspector. With bolt
				// cutters, the click also hides the chain and opens "parkingfence". Holding the
				// cutters on the first click makes both happen together.
				if(interactHit.transform.name == "chain")
				{
					canvasText.text = "Lock";
					if (Input.GetMouseButtonDown(0))
					{
						if(!hasChainCuePlayed)
							{
							interactHit.transform.GetComponentInChildren<AudioSource>().Play();
							hasChainCuePlayed = true;
							gateanim.SetTrigger("Crack");
							}
						if(!hasBoltCut)
						{
							storyText.text = "Why is this locked? Where the hell is everyone? We need to cut this lock.";
							StartCoroutine (StoryTextTimer());
						}
						if(hasBoltCut)
						{
							interactHit.transform.gameObject.SetActive(false);
							GameObject.Find("parkingfence").GetComponent<Animator>().SetTrigger("Open");
							padlock.Play();
							storyText.text = "Now to find Crystals's car...";
							GameObject.Find("BoltCutCue").GetComponent<AudioSource>().Play();
							StartCoroutine (StoryTextTimer());

						}													
					}

				}

				if(interactHit.transform.name == "Our Car")
				{
					canvasText.text = "Our Car";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Our piece of shit car. The battery is dead..";
						StartCoroutine (StoryTextTimer());
					}
				}

				// Gives its hint only while hasFoundCarKeys is false.
				if(interactHit.transform.name == "gate")
				{
					{
						canvasText.text = "Gate";
						if (Input.GetMouseButtonDown(0))
						{
						if(!hasFoundCarKeys)
						{
							storyText.text = "There's a car lot around here somewhere..";
							StartCoroutine (StoryTextTimer());
						}
							

						}					
					}
				}
				/////////////////////////////////////////////////////////////
				//////////////////WORLD TAG SCRIPTS FROM HERE/////////////////
				/////////////////////////////////////////////////////////////
				if(interactHit.transform.name == "GateCutter")
				{
					// Picking up the cutters sets hasBoltCut for the chain, the fuse-box chain and
					// the computer lines. It also tells the "Fence Slam Trigger" object's
					// GateSlamScript, fires "Crack" on the gate and marks a checkpoint on
					// PlayerInteraction.
					canvasText.text = "Bolt Cutters";
					if(Input.GetMouseButtonDown(0))
						{
						storyText.text = "I've got the bolt cutters, now to get to the car and get the hell out of here";
						StartCoroutine (SpecialTextTimer());
						GameObject.Find("Bolt Cutter Cue").GetComponent<AudioSource>().Play();
						GameObject.Find("Fence Slam Trigger").GetComponent<GateSlamScript>().hasBoltCutters = true;
						hasBoltCut = true;
						interactHit.transform.gameObject.SetActive(false);
						GameObject.Find("gate").GetComponent<Animator>().SetTrigger("Crack");
						GetComponent<PlayerInteraction> ().checkpoint = true;
						}
					
				}
				if(interactHit.transform.name == "HintPoster")
				{
					canvasText.text = "A small poster";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "Some bolt cutters and a way out of here would be nice, I need to open the fence";
						StartCoroutine (SpecialTextTimer());
					}
				}

				if(interactHit.transform.name == "IndustrialTV")
				{
					canvasText.text = "A Television";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "It's a woman crying about her baby, sounds like she lost it.";
						StartCoroutine (StoryTextTimer());
					}
				}

				// Sets no hover label. The lock check is done by the door's keycarddoorscript,
				// whose isDoorLocked flag the CardReader branch clears.
				if (interactHit.transform.name == "KeyCardDoor") 
				{
					if (Input.GetMouseButtonDown (0)) {
						interactHit.transform.GetComponent<keycarddoorscript> ().DoorCheck ();
					}
				}

				// Only plays the opening animation and sound; the fuse itself goes in at
				// "Fusebox_Interior".
				if (interactHit.transform.name == "Fusebox_Door") {
					canvasText.text = "Fuse Box";
					if (Input.GetMouseButtonDown (0)) {
						interactHit.transform.GetComponentInParent<Animator> ().SetTrigger ("Fusebox_Open");
						interactHit.transform.GetComponentInChildren<AudioSource> ().Play ();
					}
				}

				// Without a fuse it gives a hint. With a fuse and the power still off, it makes
				// the "Fuse" mesh visible, turns on power and the emergency lights, and plays both
				// sounds. Once the power is on, further clicks with the fuse do nothing.
				if (interactHit.transform.name == "Fusebox_Interior") {
					canvasText.text = "Fuse Box Interior";
					if (Input.GetMouseButtonDown (0)) {
						if (!hasFuse) {
							storyText.text = "I need to find a fuse, this is getting ridiculous";
							StartCoroutine (StoryTextTimer ());
						}
						if (hasFuse && !powerIsOn) {
							GameObject.Find("Fuse").GetComponent<MeshRenderer>().enabled = true;
							interactHit.transform.GetComponentInChildren<AudioSource>().Play();
							powerIsOn = true;
							storyText.text = "Maybe these lights will help a bit.";
							GameObject.Find("TurnOn").GetComponent<AudioSource>().Play();
							emergencylights.SetActive(true);
							StartCoroutine (SpecialTextTimer ());
						}
					}
				}

				// Hiding the pickup makes it collectable once, and a checkpoint is marked on
				// PlayerInteraction.
				if (interactHit.transform.name == "WorldFuse") {
					canvasText.text = "A Fuse";
					if (Input.GetMouseButtonDown (0)) {
						interactHit.transform.gameObject.SetActive(false);
						hasFuse = true;
						storyText.text = "A fuse, maybe I can get the power on";
						StartCoroutine (StoryTextTimer ());
						GetComponent<PlayerInteraction> ().checkpoint = true;
					

					}
				}

				if (interactHit.transform.name == "WorldCard") {
					canvasText.text = "A Keycard";
					if (Input.GetMouseButtonDown (0)) {
						interactHit.transform.gameObject.SetActive(false);
						hasCard = true;
						storyText.text = "Maybe this keycard can open a door";
						StartCoroutine (SpecialTextTimer ());
						GetComponent<PlayerInteraction> ().checkpoint = true;

					}
				}

				// Four cases by card and power. Only card plus power unlocks "KeyCardDoor" and
				// plays "DoorUnlock". For example, with the card but no power, the click shows the
				// "turn the power on" line and the door stays locked.
				if (interactHit.transform.name == "CardReader") {
					canvasText.text = "A keycard reader";
					if (Input.GetMouseButtonDown (0)) {
						if (!hasCard) {
							if (!powerIsOn) {
								storyText.text = "I need to turn the power on and probably find a keycard.";
								StartCoroutine (StoryTextTimer ());
							} else if (powerIsOn) {
								storyText.text = "The power is on, but it's locked, I need a keycard.";
								StartCoroutine (StoryTextTimer ());
							}
						}
						if (hasCard) {
							if (!powerIsOn) {
								storyText.text = "I have the card, I just need to turn the power on somehow.";
								StartCoroutine (StoryTextTimer ());
							}
							if (powerIsOn) {
								GameObject.Find ("KeyCardDoor").GetComponent<keycarddoorscript> ().isDoorLocked = false;
								GameObject.Find ("DoorUnlock").GetComponent<AudioSource> ().Play ();
							}
						}

					}
				}
					

				if(interactHit.transform.name == "IndustrialRadio")
				{
					canvasText.text = "Old Radio";
				}

				// The door's BoxOfficeDoor gets Locked() or Unlock() depending on hasBoxOfficeKey,
				// which is public and not set in this class.
				if (interactHit.transform.name == "BoxOfficeDoor") {
					canvasText.text = "Click and Drag to open door";
					if (Input.GetMouseButtonDown (0)) {
						if (!hasBoxOfficeKey) {
							interactHit.transform.GetComponent<BoxOfficeDoor> ().Locked ();
						}
						if (hasBoxOfficeKey) {
							interactHit.transform.GetComponent<BoxOfficeDoor> ().Unlock ();
						}
					}
				}

				// The line depends on hasBoltCut. On the first click either way, the decoy Farmer
				// appears with its "Creep" animation and audio, and BasicTimer hides it 3 s later.
				if(interactHit.transform.name == "Computer")
				{
					canvasText.text = "The check-in computer";
					if (Input.GetMouseButtonDown (0)) {
						if (!hasBoltCut) {
							storyText.text = "Grace checked in, so she's been here";
							StartCoroutine (StoryTextTimer ());
							if(!hasCheckedComputer)
							{
							hasCheckedComputer = true;
							farmerDecoy.SetActive(true);
							farmerDecoy.GetComponent<Animator>().SetTrigger("Creep");
							GameObject.Find("DecoyAudio").GetComponent<AudioSource>().Play();
							StartCoroutine (BasicTimer());
							}
						} else if (hasBoltCut) {
							storyText.text = "What the hell am I doing. I need to get out of here.";
							StartCoroutine (StoryTextTimer ());								
							if(!hasCheckedComputer)
							{
							hasCheckedComputer = true;
							farmerDecoy.SetActive(true);
							farmerDecoy.GetComponent<Animator>().SetTrigger("Creep");
							GameObject.Find("DecoyAudio").GetComponent<AudioSource>().Play();
							StartCoroutine (BasicTimer());
							}
						}
					}
				}

				if(interactHit.transform.name == "VHS Tape")
				{
					canvasText.text = "An old VHS tape";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "VHS... It's all the rage right now";
						StartCoroutine (StoryTextTimer());
					}
				}

				// This object also matches the later "Phone" branch. Until the police are called,
				// that branch replaces this label with "Call the Cops" in the same frame.
				if(interactHit.transform.name == "Phone")
				{
					canvasText.text = "Old Phone";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I wish it worked.";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Corner Trash 1")
				{
					canvasText.text = "Trash";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "There's nothing of use in here.. and it stinks";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "FireExt")
				{
					canvasText.text = "Fire Extinguisher";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Maybe I should just burn this place down.";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Tank")
				{
					canvasText.text = "A tank";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I have no idea what this is";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "plate")
				{
					canvasText.text = "A plate";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "These don't look old... That's kind of weird.";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Small Box")
				{
					canvasText.text = "A box";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Al-Kanaan Industries has been around forever, yet I'm not sure what they do";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "plant")
				{
					canvasText.text = "A plant";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Someone has been watering this.";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Cigs")
				{
					canvasText.text = "A pack of cigarettes";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I don't feel like smoking right now.";
						StartCoroutine (StoryTextTimer());
					}
				}

				// Plays the clock's child sound on every click.
				if(interactHit.transform.name == "clock")
				{
					canvasText.text = "An old Granfather Clock";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Oops";
						StartCoroutine (StoryTextTimer());
						interactHit.transform.GetComponentInChildren<AudioSource>().Play();
					}
				}

				if(interactHit.transform.name == "Leg2")
				{
					canvasText.text = "A severed limb";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I think i'm gonna puke...";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Doll")
				{
					canvasText.text = "A doll wrapped in human skin";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "What the fuck is this?";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "FuseBoxFence")
				{
					canvasText.text = "A Gate";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I need to find bolt cutters or something to cut this lock";
						StartCoroutine (StoryTextTimer());
					}
				}

				// With cutters, the chain is hidden, the fence opens and its BoxCollider is
				// disabled so the player can walk through. Without them, the click gives a hint.
				if(interactHit.transform.name == "FuseBoxChain")
				{
					canvasText.text = "A lock";
					if (Input.GetMouseButtonDown(0))
					{
						if(!hasBoltCut)
						{
						storyText.text = "I need to find Bolt Cutters, that's the only way through";
						StartCoroutine (StoryTextTimer());
						}
						else if(hasBoltCut)
						{
							interactHit.transform.gameObject.SetActive(false);
							GameObject.Find("FuseBoxFence").GetComponent<Animator>().SetTrigger("FenceOpen");
							GameObject.Find("FuseBoxFence").GetComponent<BoxCollider>().enabled = false;
						}
					}
				}
				///////////////////////////////////////////////////////////////
				//////////////WORLD 3/////////////////////////
				/////////////////////////////////////////////
				if (interactHit.transform.name == "Kate Door Main") {
					// Left click opens only while not peeking. StopPeek is called after OpenDoor
					// on the door's parent DoorOperationScript.
					if (Input.GetMouseButtonDown (0) && !isPeek) {
						interactHit.transform.GetComponentInParent<DoorOperationScript>().OpenDoor();
						interactHit.transform.GetComponentInParent<DoorOperationScript>().StopPeek();
					}
						
					// Right click toggles peeking. When not peeking, isInside chooses InsidePeek
					// and isOutside chooses OutsidePeek. If both flags are true, both peek methods
					// are called; if neither is, isPeek stays false.
					if (Input.GetMouseButtonDown (1)) {
						if (!isPeek) {
							if (isInside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().InsidePeek ();
							} 
							if (isOutside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().OutsidePeek ();
							}
						} else if (isPeek) {
							isPeek = false;
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}
				}
				/////////////
				if(interactHit.transform.name == "Polaroid")
				{
					canvasText.text = "A board of pictures";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "These are pictures of festival goers... Grace is on here";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Phu")
				{
					canvasText.text = "A flier";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "I'm not sure what this is, but It looks entertaining.";
						StartCoroutine (StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Wardrobe")
				{
					canvasText.text = "Wardrobe";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.GetComponent<Wardrobe_DoorTrigScript>().Toggle();
					}
				}

				////////JANITOR DOOR
				if (interactHit.transform.name == "Kate Door Main_J") {
					// With the janitor key, a click unlocks and opens the door even mid-peek.
					// Without it, the door only tries to open when not peeking. The right-click
					// peek logic is the same as on the main door.
					if (Input.GetMouseButtonDown (0)) {
						if (hasJanKey) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().UnlockDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						} else if (!hasJanKey && !isPeek) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}

					if (Input.GetMouseButtonDown (1)) {
						if (!isPeek) {
							if (isInside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().InsidePeek ();
							} 
							if (isOutside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().OutsidePeek ();
							}
						} else if (isPeek) {
							isPeek = false;
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}
				}
				//////////////////////BROKEN KEY
				if (interactHit.transform.name == "Kate Door Main_B") {
					// Same pattern as the janitor door, keyed on the broken-key flag.
					if (Input.GetMouseButtonDown (0)) {
						if (hasBrokenKey) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().UnlockDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						} else if (!hasBrokenKey && !isPeek) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}

					if (Input.GetMouseButtonDown (1)) {
						if (!isPeek) {
							if (isInside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().InsidePeek ();
							} 
							if (isOutside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().OutsidePeek ();
							}
						} else if (isPeek) {
							isPeek = false;
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}
				}
				/////////////////KEYS/////////////////////
				if (interactHit.transform.name == "BrokenKey") {
					// Besides the flag and the sounds, this marks a checkpoint through
					// CheckpuntCheck(true) and moves the objective to "SecondObjective".
					canvasText.text = "A set of keys";
					if (Input.GetMouseButtonDown (0)) {
						interactHit.transform.gameObject.SetActive(false);
						hasBrokenKey = true;
						storyText.text = "These look like room keys. They don't work on this door";
						TrevorVoiceThree.Play();
						StartCoroutine (StoryTextTimer ());
						brokenKeyCue.Play ();
						transform.GetComponent<PlayerInteraction> ().CheckpuntCheck(true);
						objectiveScript.ObjectiveChange ("SecondObjective");

					}
				}

				if (interactHit.transform.name == "JanitorKey") {
					canvasText.text = "A Janitorial set of keys";
					if (Input.GetMouseButtonDown (0)) {
						storyText.text = "These probably open the side access doors, maybe the pool-house too.";
						// Picking up the janitor keys also activates the newfarmer object.
						newfarmer.SetActive(true);
						StartCoroutine (StoryTextTimer ());
						interactHit.transform.gameObject.SetActive(false);
						hasJanKey = true;
						JanitorKeyCue.Play();
					}
				}

				if(interactHit.transform.name == "KeypadButton" && Input.GetMouseButtonDown(0))
				{
					// Each press goes to the button's own KeypadPress; code handling is not done
					// here.
					interactHit.transform.GetComponent<KeypadPress>().ButtonPress();
				}

				if(interactHit.transform.name == "Crowbar")
				{
					canvasText.text = "A crowbar";
						if (Input.GetMouseButtonDown (0)) {
						storyText.text = "I could use this to get into the bar across the street, maybe there's a phone";
						StartCoroutine (StoryTextTimer ());
						interactHit.transform.gameObject.SetActive(false);
						hasCrowbar = true;
						crowbarCue.Play();
						}
				}


				// Without a crowbar, the click gives a hint and sets the "Crowbar" objective. With
				// one, the first click breaks the door through the parent BarDoorScript, plays the
				// creak and sets "SecondObjective"; bardoorhap blocks repeats.
				if (interactHit.transform.name == "Kate Door Main_Bar") {
					if (!hasCrowbar) {
						if (Input.GetMouseButtonDown (0)) {
							storyText.text = "This door looks loose, I could probably pry it open if I had a something sturdy";
							StartCoroutine (StoryTextTimer ());
							objectiveScript.ObjectiveChange ("Crowbar");
						}
					} else if (hasCrowbar) {
						if (!bardoorhap) {
							canvasText.text = "Pry the door open";
						}
						if (Input.GetMouseButtonDown (0) && !bardoorhap) {
							bardoorhap = true;
							interactHit.transform.GetComponentInParent<BarDoorScript> ().DoorBreak ();
							objectiveScript.ObjectiveChange ("SecondObjective");
							doorCreek.Play ();
						}
					}
				}

				if(interactHit.transform.name == "SecondSet")
				{
					canvasText.text = "Another set of keys";
					if (Input.GetMouseButtonDown (0)) {
						storyText.text = "These probably open the rest of the rooms";
						StartCoroutine (StoryTextTimer ());
						interactHit.transform.gameObject.SetActive(false);
						hasSecondSet = true;
						secondKeyCue.Play();
					}
				}

				//////////////////SECOND SET of KEYS//////////////
				if (interactHit.transform.name == "Kate Door Main_Second") {
					// Same key pattern as the other keyed doors, using the second set of keys.
					if (Input.GetMouseButtonDown (0)) {
						if (hasSecondSet) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().UnlockDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						} else if (!hasSecondSet && !isPeek) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}

					if (Input.GetMouseButtonDown (1)) {
						if (!isPeek) {
							if (isInside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().InsidePeek ();
							} 
							if (isOutside) {
								isPeek = true;
								interactHit.transform.GetComponentInParent<DoorOperationScript> ().OutsidePeek ();
							}
						} else if (isPeek) {
							isPeek = false;
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}
				}
				/////////FINAL KEY
				if(interactHit.transform.name == "FinalKey")
				{
					// The master keyset opens the door named "Kate Door Main_Clerk" below.
					canvasText.text = "The Master Keyset";
					if (Input.GetMouseButtonDown(0))
					{
						hasMasterKey = true;
						masterKey.Play ();
						interactHit.transform.gameObject.SetActive(false);
						storyText.text = "This will probably open the Clerk's Office";
						StartCoroutine (StoryTextTimer ());

					}
				}

				if (interactHit.transform.name == "Kate Door Main_Clerk") {
					// Same key pattern, but right click never peeks; it only shows the
					// blocked-keyhole line.
					if (Input.GetMouseButtonDown (0)) {
						if (hasMasterKey) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().UnlockDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						} else if (!hasMasterKey && !isPeek) {
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().OpenDoor ();
							interactHit.transform.GetComponentInParent<DoorOperationScript> ().StopPeek ();
						}
					}

					if (Input.GetMouseButtonDown (1)) {
						storyText.text = "I can't peek through, there's something lodged in the keyhole";
						StartCoroutine(StoryTextTimer());
					}
				}

				if(interactHit.transform.name == "Suitcase")
				{
					canvasText.text = "A Suitcase";
					if (Input.GetMouseButtonDown(0))
					{
						storyText.text = "Holy shit.. that's a lot of money..";
						StartCoroutine (StoryTextTimer ());
						interactHit.transform.GetComponent<SuitcaseScript>().suit();
					}
				}

				// Hides the pickup, then activates and enables the player's own shotgun object and
				// its shotgunScript.
				if(interactHit.transform.name == "Shotgun")
				{
					canvasText.text = "A Shotgun";
					if (Input.GetMouseButtonDown(0))
					{
						interactHit.transform.gameObject.SetActive(false);
						storyText.text = "It's loaded, and has only one shot.. Better make it count";
						StartCoroutine (StoryTextTimer ());
						hasShotgun = true;
						shotgun.SetActive(true);
						shotgunPickup.Play();
						shotgun.GetComponent<shotgunScript>().enabled = true;

					}
				}

				if(interactHit.transform.name == "MyBed")
				{
					canvasText.text = "My bed";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "I slept for hours, they should have set up camp and met me here by now";
						StartCoroutine (StoryTextTimer());

					}
				}

				if(interactHit.transform.name == "Clerk_Window")
				{
					canvasText.text = "Clerk's Window";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "I can see the phone right there! Where the hell is everyone?";
						StartCoroutine (StoryTextTimer());

					}
				}

				/////////////WORLD FOUR
				if(interactHit.transform.name == "Protest1")
				{
					canvasText.text = "A protest sign";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "This looks like Enacting Diplomacy.. They're insane";
						StartCoroutine (StoryTextTimer());

					}
				}

				if(interactHit.transform.name == "Protest2")
				{
					canvasText.text = "Another protest sign";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "I will admit, that industrial zone across from the campsites is weird";
						StartCoroutine (StoryTextTimer());

					}
				}
				if(interactHit.transform.name == "Protest3")
				{
					canvasText.text = "An additional protest sign";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "That's Dominic Jann, he's the Mayor of Donovan City";
						StartCoroutine (StoryTextTimer());

					}
				}
					

				// Runs only until the call is made. The call sets canDieBad on PlayerInteraction,
				// shows and starts the countdown, starts the police through the "Scene Manager"
				// object and sets the "CopsWait" objective. The same click also runs the earlier
				// "Phone" branch, whose StoryTextTimer takes the istalk lock, so the call line is
				// cleared by that timer.
				if(interactHit.transform.name == "Phone" && !calltheLaw)
				{
					canvasText.text = "Call the Cops";
					if(Input.GetMouseButtonDown(0))
					{
						calltheLaw = true;
						storyText.text = "Help me! I'm at the King's Comfort motel and there's someone killing everyone!";
						transform.GetComponent<PlayerInteraction>().canDieBad = true;
						StartCoroutine (StoryTextTimer());
						timekeep.SetActive(true);
						timekeep.GetComponent<countdownScript> ().CountDownStart ();
						GameObject.Find ("Scene Manager").GetComponent<SceneManagementScript> ().startpolice ();
						objectiveScript.ObjectiveChange ("CopsWait");
					}
				}

				if(interactHit.transform.name == "Outcast")
				{
					canvasText.text = "A postcard";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "When did the Outcast Islands start allowing tourists?";
						StartCoroutine (StoryTextTimer());

					}
				}

				if(interactHit.transform.name == "RotWall")
				{
					canvasText.text = "A blueprint";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "Why would they build such a big wall across the Zu-Rakeen Desert?";
						StartCoroutine (StoryTextTimer());

					}
				}

				if(interactHit.transform.name == "RotWall2")
				{
					canvasText.text = "Another blueprint";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "Are they trying to keep something out? Or something in...";
						StartCoroutine (StoryTextTimer());

					}
				}
					

				if(interactHit.transform.name == "fatguy")
				{
					canvasText.text = "A dead body";
					if(Input.GetMouseButtonDown(0))
					{
						storyText.text = "He's cooked solid. I'm gonna be sick";
						StartCoroutine (StoryTextTimer());
					}
				}
					

				if(interactHit.transform.name == "TalvebexShitter")
				{
					canvasText.text = "Toilet";
					if(Input.GetMouseButtonDown(0))
					{
						// The flush is handled by the toilet's own script; this branch only adds a
						// line.
						interactHit.transform.GetComponent<talvebexToiletScript>().FlushToilet();
						storyText.text = "I'm not sure why I felt the need to do that";
						StartCoroutine (StoryTextTimer());
					}
				}
			}
			else {
				// Reached when the hit object is not tagged Interactive.
				canvasText.text = string.Empty;
			}
		}
		else {
			// Reached when nothing lies within 3 units.
			canvasText.text = string.Empty;
		}
	}

	/// <summary>
	/// Public, for other scripts. It uses the 6-second SpecialTextTimer, which neither takes the
	/// istalk lock nor resets the text color.
	/// </summary>
	public void WheresCrystal()
	{

		storyText.text = "Where did Crystal go? I hope she's okay. She has the keys to the car.";
		StartCoroutine (SpecialTextTimer ());
	}
    ////////////Conversation with Desk Clerk////////////
    private IEnumerator ClerkConvo()
	{
		yield return new WaitForSeconds (0f);
		storyText.text = "Hi, can I use your phone?";
		menuSFX.Play ();
		yield return new WaitForSeconds (3f);
		storyText.color = Color.yellow;
		storyText.text = "Clerk: Unfortunately we don't have any phones, are you okay?";
		menuSFX.Play ();
		yield return new WaitForSeconds (3f);
		storyText.color = Color.white;
		storyText.text = "Yeah, we had a bad night.. Our car broke down.";
		menuSFX.Play ();
		yield return new WaitForSeconds (3f);
		storyText.color = Color.yellow;
		storyText.text = "Clerk: I'm so sorry to hear that, do you need a place to stay?";
		menuSFX.Play ();
		yield return new WaitForSeconds (3f);
		storyText.color = Color.white;
		storyText.text = "We'd really appreciate that, we can pay you back!";
		menuSFX.Play ();
		yield return new WaitForSeconds (3f);
		storyText.color = Color.yellow;
		storyText.text = "Clerk: Don't worry about it, 5th room down is yours, here's the key.";
		menuSFX.Play ();
		// Started before the final wait, so the 5-second clear counts from when the last line
		// appears.
		StartCoroutine (StoryTextTimer ());
		yield return new WaitForSeconds (1f);
		storyText.color = Color.white;
		motelKey.SetActive (true);
		motelKeySound.Play ();
	}

	////////////////////// Story Texts///////////////////////////////
	public IEnumerator StoryTextTimer() {
		// A call made while another timer is pending ends at once, and the first timer's 5 s still
		// applies to whatever text is showing. For example, text A set at t=0 and text B at t=3
		// means B is cleared at t=5, after only 2 s.
		if (!istalk) {
			istalk = true;
			// WaitForSeconds uses scaled time, so under the F5 slow motion (timeScale 0.2) this 5
			// s lasts 25 real seconds.
			yield return new WaitForSeconds (5f);
			storyText.text = string.Empty;
			storyText.color = Color.white;
			istalk = false;
		}
	}

	/// <summary>
	/// Has no lock and leaves the color alone. Overlapping calls each clear the text when their own
	/// 6 s runs out.
	/// </summary>
	public IEnumerator SpecialTextTimer() {
		yield return new WaitForSeconds (6f);
		storyText.text = string.Empty;
	}
	/// <summary>
	/// Lets other scripts that set storyText start the locked 5-second clear; it obeys the same
	/// istalk rule.
	/// </summary>
	public void StartStoryTextTimerFromOtherScript() {//Only use when a text object is being called from an OTHER script

		StartCoroutine (StoryTextTimer ());


	}
	////////////////////// First story timer///////////////////////////////
	private IEnumerator NoteTimer() {
		// Clears after 3 s with no lock.
		yield return new WaitForSeconds (3f);
		storyText.text = string.Empty;
	}

	private IEnumerator TrevorIntroText()
	{
		// The line appears 3 s after start. The clearing timer starts at 6 s, so the line is gone
		// at about 11 s unless another timer holds the lock.
		yield return new WaitForSeconds (3f);
		storyText.text = "How long have I been out? Connor and Crystal should have been here by now with Grace";	
	yield return new WaitForSeconds (3f);
		StartCoroutine (StoryTextTimer ());
	}

	public void PlayStrings()
	{
		strings.Play ();
	}

	public void InventoryQuip()
	{
		if (Input.GetKeyDown(KeyCode.I)) {
			storyText.text = "This isn't a video game, I don't have an inventory";
			StartCoroutine (StoryTextTimer ());
		}
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			storyText.text = "Nobody is keeping score here, right?";
			StartCoroutine (StoryTextTimer ());
		}
	}

	void slowmo()
	{
		// Each F5 press flips between 0.2 and normal speed. This slows physics, animation and
		// every WaitForSeconds timer in this class.
		if (Input.GetKeyDown(KeyCode.F5)) {   //Debugging Only
			isSlowMo = !isSlowMo;
			if (isSlowMo) {
				Time.timeScale = 0.2f;
			} else if (!isSlowMo) {
				Time.timeScale = 1f;
			}
		}
	}

	/// <summary>
	/// Loops forever, checking every 120 s of scaled time, and speaks only in level 3. With no car
	/// and no keys it gives the first line; with keys but no car, the second; with both, the third.
	/// Having the car without the keys matches no case and stays silent.
	/// </summary>
	private IEnumerator InnerDialogue(){
		while (true) {
			yield return new WaitForSeconds (120f);
			if (Application.loadedLevel == 3) { //the follow up level for world 2
				if (!hasFoundCar && !hasFoundCarKeys) {
					storyText.text = "I need to find Grace so we can get the hell out of here.";
					StartCoroutine (StoryTextTimer ());

				}
				if (!hasFoundCar && hasFoundCarKeys) {
					storyText.text = "Grace probably went to look for bolt cutters as well.";
					StartCoroutine (StoryTextTimer ());

				}
				if (hasFoundCar && hasFoundCarKeys) {
					storyText.text = "Well, the game developer has to do more shit now";
					StartCoroutine (StoryTextTimer ());
				}
			}
		}
	}

	/// <summary>
	/// Ends the Computer decoy scare by hiding the decoy 3 s after it appears.
	/// </summary>
	private IEnumerator BasicTimer()
	{
		yield return new WaitForSeconds(3f);
		farmerDecoy.SetActive(false);
	}

	/// <summary>
	/// Public, for other scripts; it shows the discovery line through the locked 5-second timer.
	/// </summary>
	public void BodyDeath()
	{
		storyText.text = "Holy shit... is that... Crystal?!";
		StartCoroutine (StoryTextTimer ());
	}
}
