using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes, built in code as the engine's scene files would build them: the objects,
/// their components, the values an inspector would set and the wiring between them. This is the
/// host's part, not the game's.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The player's ground mask is 1 &lt;&lt; 8 = 256, which matches only Block objects. Trigger
	/// sets no layer, so pads, pickups and pits stay out of that mask.
	/// </summary>
	public const int GroundLayer = 8, PlayerLayer = 9, OneWayLayer = 10;

	/// <summary>The folder that holds Game.sln.</summary>
	public static string Root
	{
		get
		{
			// Walks up from the program's folder one parent at a time. If no ancestor holds
			// Game.sln, GetDirectoryName reaches null and Path.Combine throws. The search runs
			// again on every read.
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Game.sln")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	/// <summary>Adds every scene in build order; loaded hears each scene's name as it is built.</summary>
	public static void AddAll(Action<string> loaded = null)
	{
		// Layer names and the Resources folder are set up front, because the builders added below
		// run only later, when Engine.Step loads their scene.
		Engine.NameLayer(GroundLayer, "Ground");
		Engine.NameLayer(PlayerLayer, "Player");
		Engine.NameLayer(OneWayLayer, "OneWayPlatform");
		Resources.Root = Path.Combine(Root, "Assets", "Resources");
		// The order fixes the build indices: Startup 0, Loading 1, Game 2 and Splice 3, the index
		// the host waits on. The loop adds Level4 to Level23 at indices 4 to 23, so each level's
		// number equals its index, and all twenty share the one Level builder.
		Add("Startup", Startup, loaded);
		Add("Loading", Loading, loaded);
		Add("Game", Game, loaded);
		Add("Splice", Splice, loaded);
		for (int i = 4; i < 24; i++)
			Add("Level" + i, Level, loaded);
	}

	/// <summary>
	/// Wraps build so the listener hears the scene's name before any of its objects exist; a null
	/// listener is skipped.
	/// </summary>
	static void Add(string name, Action build, Action<string> loaded)
	{
		Engine.AddScene(name, () => {
			if (loaded != null)
				loaded(name);
			build();
		});
	}

	public static void Startup()
	{
		// The startup camera carries the blur effect switched off. MainCamera tags it so
		// Camera.main can find it.
		MainCamera().AddComponent<BlurOptimized>().enabled = false;
		new GameObject("StartupScreen", typeof(StartupScreen));
	}

	public static void Loading()
	{
		LoadingScreenStart screen = new GameObject("LoadingScreen", typeof(LoadingScreenStart)).GetComponent<LoadingScreenStart>();
		screen.m_delayBeforeLoading = 2f;
		screen.m_loadMessage = Label("Message", screen.transform);
	}

	public static void Game()
	{
		new GameObject("GameScreen", typeof(GameScreenStart));
		new GameObject("GameController", typeof(LevelManager)).tag = "GameController";
		new GameObject("Score", typeof(Workshop.Score));
	}

	/// <summary>
	/// Start, checkpoint, four pickups worth 320, a jump pad before a pit that kills, and the end
	/// cut scene that hands over to LevelManager.
	/// </summary>
	public static void Level()
	{
		// Ground runs from x = -5 to 30 (centre 12.5, width 35) and from 33 to 80 (centre 56.5,
		// width 47), both with their top at y = 0. The gap from 30 to 33 is the pit.
		Block("Ground", new Vector3(12.5f, -0.5f), new Vector2(35, 1));
		Block("Ground", new Vector3(56.5f, -0.5f), new Vector2(47, 1));
		// At y = 0.5 the player's GroundCheck, half a unit down, sits exactly on the ground's top
		// at y = 0.
		GameObject player = Player(new Vector3(0, 0.5f));
		PlayerEffects();
		GameObject camera = FollowCamera(player);
		// The spawn point sits one unit up at the start. The checkpoint just after it, at x = 2,
		// gets this transform as its spawnTransform.
		GameObject spawnPoint = new GameObject("SpawnPoint");
		spawnPoint.transform.position = new Vector3(0, 1);
		Trigger("Checkpoint", new Vector3(2, 0.5f), new Vector2(1, 2), typeof(SetCheckpoint2D)).GetComponent<SetCheckpoint2D>().spawnTransform = spawnPoint.transform;
		// Four unit-box pickups stand along the first stretch of ground at x = 5, 9, 13 and 17:
		// 100 + 100 + 60 + 60 = 320.
		Pickup("DNA_PickUp", 5, 100);
		Pickup("DNA_PickUp", 9, 100);
		Pickup("Neucliotide", 13, 60);
		Pickup("Neucliotide", 17, 60);
		// The pad covers x = 28 to 29, just before the gap at 30, and gives an upward force of 25.
		// The pit trigger spans x = 30 to 33 at y = -6 to -4, below the gap.
		Trigger("JumpPad", new Vector3(28.5f, 0.5f), Vector2.one, typeof(JumpReward)).GetComponent<JumpReward>().m_awardForce = new Vector2(0, 25);
		Trigger("Pit", new Vector3(31.5f, -5), new Vector2(3, 2), typeof(DieTrigger));
		// The end trigger at x = 45 stands on the second stretch of ground, past the gap.
		EndCutScene(camera, new Vector3(45, 1));
	}

	public static GameObject Player(Vector3 position)
	{
		GameObject player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
			typeof(PlatformerMoveMotor), typeof(PlatformerController), typeof(Health), typeof(SpawnAtCheckpoint));
		player.tag = "Player";
		player.layer = PlayerLayer;
		player.transform.position = position;
		// GroundCheck and CeilingCheck sit half a unit below and above the player's centre, and
		// CameraTarget one unit above it.
		Child("GroundCheck", player.transform).transform.localPosition = new Vector3(0, -0.5f);
		Child("CeilingCheck", player.transform).transform.localPosition = new Vector3(0, 0.5f);
		Child("CameraTarget", player.transform).transform.localPosition = Vector3.up;
		PlatformerMoveMotor motor = player.GetComponent<PlatformerMoveMotor>();
		// Only objects on the ground layer count for the motor's ground test, which uses a radius
		// of 0.1.
		motor.m_whatIsGround = 1 << GroundLayer;
		motor.m_groundedRadius = 0.1f;
		PlatformerController controller = player.GetComponent<PlatformerController>();
		controller.m_constantSpeed = 0.5f;
		controller.m_startDelay = 0.5f;
		return player;
	}

	public static Workshop.PlayerEffects PlayerEffects()
	{
		Workshop.PlayerEffects effects = new GameObject("PlayerEffects", typeof(AudioSource), typeof(Workshop.PlayerEffects)).GetComponent<Workshop.PlayerEffects>();
		effects.m_jumpSound = AudioClip.Create("Jump", 22050, 1, 44100, false);
		effects.m_hoverJumpSound = AudioClip.Create("HoverJump", 22050, 1, 44100, false);
		effects.m_hoverAwardStartSound = AudioClip.Create("HoverStart", 44100, 1, 44100, false);
		effects.m_hoverAwardEndSound = AudioClip.Create("HoverEnd", 44100, 1, 44100, false);
		effects.m_ouchSound = AudioClip.Create("Ouch", 22050, 1, 44100, false);
		return effects;
	}

	/// <summary>The main camera follows the player's CameraTarget and shakes its child rig.</summary>
	public static GameObject FollowCamera(GameObject player)
	{
		GameObject camera = MainCamera();
		// At z = -10 the camera stands in front of the 2D plane at z = 0.
		camera.transform.position = new Vector3(0, 1, -10);
		// PerlinShake gets the ShakeRig child as camObject, while Camera2DFollow moves the camera
		// object itself.
		camera.AddComponent<PerlinShake>().camObject = Child("ShakeRig", camera.transform);
		Camera2DFollow follow = camera.AddComponent<Camera2DFollow>();
		// The target is found by name, so the player must keep a child named CameraTarget, or the
		// target is null.
		follow.target = player.transform.Find("CameraTarget");
		follow.m_parallaxBackground = new GameObject("Background", typeof(MeshRenderer));
		return camera;
	}

	static void EndCutScene(GameObject camera, Vector3 position)
	{
		// The two cut-scene cameras are made disabled, so the main camera is the only enabled
		// camera when the level starts.
		CutSceneCameraControl cameras = new GameObject("CutSceneCameras", typeof(CutSceneCameraControl)).GetComponent<CutSceneCameraControl>();
		cameras.mainCam = camera.GetComponent<Camera>();
		cameras.endingLvlCam = CutSceneCamera("EndingCamera");
		cameras.beginningLvlCam = CutSceneCamera("BeginningCamera");
		// The trigger is 4 units tall, spanning y = -1 to 3 at x = 45.
		GameObject end = Trigger("EndCutScene", position, new Vector2(1, 4), typeof(AudioSource), typeof(CutsceneController));
		CutsceneController cutScene = end.GetComponent<CutsceneController>();
		cutScene.isStartTrigger = false;
		cutScene.mainAnimDelay = 0.5f;
		cutScene.periAnimDelay = 0.5f;
		cutScene.levelLoadDelayTime = 1f;
		// One AudioSource fills all three source fields, so the ambient, main and peripheral
		// sounds share one player.
		cutScene.sourceAmbi = cutScene.sourceMain = cutScene.sourcePeri = end.GetComponent<AudioSource>();
	}

	static GameObject CutSceneCamera(string name)
	{
		GameObject camera = new GameObject(name, typeof(Camera), typeof(Animator), typeof(PerlinShake));
		camera.GetComponent<Camera>().enabled = false;
		return camera;
	}

	/// <summary>The tally, the splice buttons and the collection with its panels, popup and credits.</summary>
	public static void Splice()
	{
		ScoreTally tally = new GameObject("ScoreTally", typeof(RectTransform), typeof(ScoreTally)).GetComponent<ScoreTally>();
		Transform t = tally.transform;
		tally.m_DNAStrands = Label("DNAStrands", t);
		tally.m_spliceNotification = Label("SpliceNotification", t);
		tally.m_levelScore = Label("LevelScore", t);
		tally.m_neucleotides = Label("Nucleotides", t);
		tally.m_deaths = Label("Deaths", t);
		tally.m_wallet = Label("Wallet", t);
		tally.m_nextSpliceProgressBar = Picture("NextSpliceProgress", t);
		tally.m_skillProgress = Picture("SkillProgress", t);
		tally.m_skillsList = Label("SkillsList", t);
		tally.m_skillTitle = Label("SkillTitle", t);
		// The four skill icons are held in this order: Beginner, Runner, Splicer, Master Splicer.
		tally.m_skillIcons = new[] { Child("Beginner", t), Child("Runner", t), Child("Splicer", t), Child("Master Splicer", t) };
		tally.m_getSplicePanel = new GameObject("GetSplicePanel", typeof(RectTransform), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		tally.m_spliceAvailable = Button("SpliceAvailable", t, "Splice!");
		tally.m_beginSpliceSelection = Button("BeginSpliceSelection", t, "Choose a splice");

		new GameObject("IconParticles", typeof(ParticleSystem)).tag = "IcP";
		new GameObject("Background").tag = "offGUI";
		// This scene has its own LevelManager, the one the host's next-level click reaches through
		// FindObjectOfType.
		new GameObject("GameController", typeof(LevelManager)).tag = "GameController";
		UIBehaviors ui = new GameObject("Canvas", typeof(Animator), typeof(UIBehaviors)).GetComponent<UIBehaviors>();
		// The canvas Animator is the component beside UIBehaviors on the same object.
		ui.m_canvasUI = ui.GetComponent<Animator>();

		ItemDatabase database = new GameObject("ItemDatabase", typeof(RectTransform), typeof(ItemDatabase)).GetComponent<ItemDatabase>();
		Transform d = database.transform;
		// Links the database to this scene's tally.
		database.m_scores = tally;
		// The catalogue is read from disk when the scene is built, so a missing file throws out of
		// Engine.Step and into the host's loop.
		database.m_jsonText = new TextAsset(File.ReadAllText(Path.Combine(Root, "Assets", "catalogue.json")));
		database.m_splicePicker = Picture("SplicePicker", d);
		database.m_spliceTitle = Label("SpliceTitle", d);
		database.m_spliceDescription = Label("SpliceDescription", d);
		database.m_spliceQuantity = Label("SpliceQuantity", d);
		database.m_percentageFound = Label("PercentageFound", d);
		CanvasGroup collection = new GameObject("MyCollection", typeof(RectTransform), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		database.m_inventoryUI = collection;
		// ScrollView sits under MyCollection and Content under ScrollView. The cast to
		// RectTransform holds only because Content is made with a RectTransform.
		database.m_scrollRect = Child("ScrollView", collection.transform, typeof(RectTransform), typeof(ScrollRectEnsureVisible)).GetComponent<ScrollRectEnsureVisible>();
		database.m_panelContentContainer = Child("Content", database.m_scrollRect.transform, typeof(RectTransform));
		database.m_scrollRect.m_content = (RectTransform)database.m_panelContentContainer.transform;
		// Templates made through Engine.Prefab, children included, are marked as prefabs. They are
		// never woken, survive every later scene load and serve only as sources for Instantiate.
		database.m_panelPrefabToHoldSlots = Engine.Prefab(PanelTemplate);
		database.m_slotPrefab = Engine.Prefab(SlotTemplate);
		// Unlike the templates, the popup is a live object of this scene. It keeps a link back to
		// the collection group.
		database.m_popupPanel = Popup(collection);
		database.m_creditSlot = Engine.Prefab(CreditsTemplate);
		database.m_creditsContentContainer = new GameObject("Credits", typeof(RectTransform));
	}

	static GameObject PanelTemplate()
	{
		Panel panel = new GameObject("Panel", typeof(RectTransform), typeof(Panel)).GetComponent<Panel>();
		panel.m_grid = Child("Grid", panel.transform, typeof(RectTransform));
		panel.m_label = Label("Label", panel.transform);
		panel.m_percent = Label("Percent", panel.transform);
		return panel.gameObject;
	}

	static GameObject SlotTemplate()
	{
		Slot slot = new GameObject("Slot", typeof(RectTransform), typeof(Button), typeof(Image), typeof(Slot)).GetComponent<Slot>();
		// The slot's image field is the Image on the slot's own root, while the rarity icon is a
		// child.
		slot.m_slotImage = slot.GetComponent<Image>();
		slot.m_rarityIcon = Picture("RarityIcon", slot.transform);
		return slot.gameObject;
	}

	static GameObject CreditsTemplate()
	{
		CreditsSlot credits = new GameObject("CreditsSlot", typeof(RectTransform), typeof(CreditsSlot)).GetComponent<CreditsSlot>();
		credits.m_title = Label("Title", credits.transform);
		credits.m_body = Label("Body", credits.transform);
		return credits.gameObject;
	}

	static GameObject Popup(CanvasGroup collection)
	{
		PopupPanel popup = new GameObject("PopupPanel", typeof(RectTransform), typeof(CanvasGroup), typeof(PopupPanel)).GetComponent<PopupPanel>();
		Transform p = popup.transform;
		popup.m_title = Label("Title", p);
		popup.m_genus = Label("Genus", p);
		popup.m_desciption = Label("Description", p);
		popup.m_panelImage = Picture("Image", p);
		popup.m_rarityIcon = Picture("RarityIcon", p);
		popup.RarityIconParticls = Child("RarityParticles", p, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		popup.m_myCollection = collection;
		return popup.gameObject;
	}

	/// <summary>A camera tagged MainCamera, with the given components beside it.</summary>
	public static GameObject MainCamera(params Type[] components)
	{
		// The object is tagged MainCamera and has a Camera, so Camera.main returns it while the
		// object is active and the camera enabled.
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		foreach (Type type in components)
			camera.AddComponent(type);
		return camera;
	}

	public static GameObject Child(string name, Transform parent, params Type[] components)
	{
		GameObject child = new GameObject(name, components);
		// With worldPositionStays false, the new object keeps its local values, so the child
		// starts at its parent's origin and callers set localPosition afterwards.
		child.transform.SetParent(parent, false);
		return child;
	}

	/// <summary>A solid box on the ground layer.</summary>
	public static GameObject Block(string name, Vector3 position, Vector2 size)
	{
		GameObject block = new GameObject(name, typeof(BoxCollider2D));
		block.layer = GroundLayer;
		block.transform.position = position;
		// The collider is sized rather than the object scaled, so the transform keeps its scale of
		// 1.
		block.GetComponent<BoxCollider2D>().size = size;
		return block;
	}

	public static GameObject Trigger(string name, Vector3 position, Vector2 size, params Type[] components)
	{
		GameObject trigger = new GameObject(name, typeof(BoxCollider2D));
		trigger.transform.position = position;
		BoxCollider2D box = trigger.GetComponent<BoxCollider2D>();
		box.size = size;
		// Any extra components are added only after the box is sized and made a trigger.
		box.isTrigger = true;
		foreach (Type type in components)
			trigger.AddComponent(type);
		return trigger;
	}

	static void Pickup(string name, float x, int amount)
	{
		// Each pickup is a unit trigger at y = 0.5, level with the centre of a player standing on
		// the ground.
		Trigger(name, new Vector3(x, 0.5f), Vector2.one, typeof(Pickups)).GetComponent<Pickups>().m_awardAmount = amount;
	}

	static Text Label(string name, Transform parent) { return Child(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>(); }

	static Image Picture(string name, Transform parent) { return Child(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>(); }

	static Button Button(string name, Transform parent, string caption)
	{
		Button button = Child(name, parent, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		// The caption is a child Text named "Text" under the button.
		Label("Text", button.transform).text = caption;
		return button;
	}
}
