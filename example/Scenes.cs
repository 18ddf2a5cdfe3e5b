// The host's part: builds each scene that the engine stand-in loads, in place of Unity's scene files,
// which are not written. Location scenes hold a Node of their name.
using UnityEngine;

public class Scenes
{
	/// <summary>
	/// kTitle names the title scene, SystemGUI's title scene and CopyAndroidData's next level, so
	/// all three follow a change to it.
	/// </summary>
	public const string kBoot = "Boot";
	public const string kTitle = "Title";
	public const string kStart = "Ascent_NewGame";

	// Starts the player on the data folder at the boot scene.
	public static void Start(string dataFolder)
	{
		Engine.Reset();
		Engine.Scenes[kBoot] = BuildBoot;
		// The title scene builds no objects, and its builder only opens the main menu.
		Engine.Scenes[kTitle] = SystemGUI.StartMainMenu;
		Engine.Scenes[kStart] = BuildStart;
		Engine.Scenes["Ascent_Island"] = delegate { Location("Ascent_Island"); };
		Engine.Scenes["Ascent_HiddenObjects"] = BuildHiddenObjects;
		Engine.Scenes["Ascent_Details"] = BuildDetails;
		// The chained assignment gives these three names one builder that adds nothing.
		Engine.Scenes["Credits"] = Engine.Scenes["CE_ZemTheGame"] = Engine.Scenes[FullVersionUpgrade.PayWallSceneName] = delegate { };
		// The folder and persistentDataPath are set before LoadLevel because the boot builder's
		// AudioManager.Awake loads settings from Paths.GameAppDataPath.
		System.IO.Directory.CreateDirectory(dataFolder);
		Application.persistentDataPath = dataFolder;
		Application.dataPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "apk");
		Application.LoadLevel(kBoot);
	}

	// The boot scene, and the system object that it keeps.
	private static void BuildBoot()
	{
		GameObject system = new GameObject("SystemGUI");
		GameObject blocker = new GameObject("InputBlocker");
		// Both objects are kept across loads, so the system GUI and its blocker live on into the
		// title and later scenes.
		Object.DontDestroyOnLoad(system);
		Object.DontDestroyOnLoad(blocker);
		system.AddComponent<AudioManager>();
		SystemGUI gui = system.AddComponent<SystemGUI>();
		gui.m_guiSkin = ScriptableObject.CreateInstance<GUISkin>();
		gui.m_rects = new SystemGUIRects();
		gui.m_titleSceneName = kTitle;
		gui.guiTransitionDuration = 0.25f;
		gui.inputBlocker = blocker.AddComponent<Collider>();
		gui.m_bonusHeaderStyle = "BonusHeader";
		gui.m_bonusParagraphStyle = "BonusParagraph";
		gui.m_zemTitle = Texture("ZEM");
		gui.m_zemTrophyIcons = new Texture2D[] { Texture("Trophy1"), Texture("Trophy2"), Texture("Trophy3") };
		gui.m_zemTrophySlots = new Texture2D[] { Texture("Slot"), Texture("Slot"), Texture("Slot") };
		gui.m_volumeFeedbackSFX = new AudioClip[] { Clip("Chime", 0.5f) };
		gui.m_volumeFeedbackVoice = new AudioClip[] { Clip("Hello", 1) };
		// A fresh OptionBool reads false, so this runs as the non-full version.
		gui.m_isFullVersionOption = ScriptableObject.CreateInstance<OptionBool>();
		system.AddComponent<BFGLib>();
		system.AddComponent<Cheats>();
		system.AddComponent<RatingTeaser>();
		// Sets CopyAndroidData's m_nextLevel to kTitle, so the title scene is the next level
		// CopyAndroidData is given.
		Engine.SetField(new GameObject("CopyAndroidData").AddComponent<CopyAndroidData>(), "m_nextLevel", kTitle);
	}

	// The start scene: the animal sequence, the thaumometer and the bookstand.
	private static void BuildStart()
	{
		// The Node comes first, and its Awake records this scene as the current location.
		Location(kStart);
		// The same two sprites go to the animal sequence and the thaumometer.
		Sprite full = new GameObject("ThaumFull").AddComponent<Sprite>();
		Sprite empty = new GameObject("ThaumEmpty").AddComponent<Sprite>();
		GameObject animal = new GameObject("Animal");
		animal.AddComponent<Collider>();
		AnimalSeqPhase1 phase1 = animal.AddComponent<AnimalSeqPhase1>();
		phase1.m_openingVO = Line("Opening", "What a curious creature.", 2);
		phase1.m_animation = animal.AddComponent<Animation>();
		phase1.m_thaumFullSprite = full;
		phase1.m_thaumEmptySprite = empty;
		phase1.m_thaumDrainTime = 4;
		AnimalSeqPhase2 phase2 = new GameObject("WhiteOut").AddComponent<AnimalSeqPhase2>();
		phase2.m_whiteOutSubtitle = Line("WhiteOut", "The light fades.", 1);
		phase2.m_3DRewardObject = new GameObject("Reward").AddComponent<Animation>();
		GameObject medallion = new GameObject("Medallion");
		medallion.AddComponent<Collider>();
		medallion.AddComponent<Renderer>();
		AnimalSeqPhase3 phase3 = medallion.AddComponent<AnimalSeqPhase3>();
		phase3.m_happyAnimal = new GameObject("HappyDolphin");
		phase3.m_happyAnimal.AddComponent<Renderer>();
		phase3.m_youGotTheText = new GameObject("YouGotText").AddComponent<GUIText>();
		phase3.m_moneyshotItemAnimation = new GameObject("MedallionShot").AddComponent<Animation>();
		phase3.m_rewardSound = Clip("Reward", 1);
		GameObject thaumometer = new GameObject("Thaumometer");
		ThaumAnimationHack hack = thaumometer.AddComponent<ThaumAnimationHack>();
		hack.m_thaumFullSprite = full;
		hack.m_thaumEmptySprite = empty;
		thaumometer.AddComponent<ThaumAnimationHackFirer>().m_tah = hack;
		new GameObject("Bookstand").AddComponent<OpenBookAction>();
		GameObject pandora = new GameObject("Pandora");
		pandora.AddComponent<PandoraTauntAction>();
		// PlayNextTaunt cycles through these, so with two taunts the index goes 0, 1, 0.
		pandora.AddComponent<PandoraTauntManager>().m_taunts = new SubtitledAudio[] { Line("Taunt1", "You will never find it.", 1), Line("Taunt2", "Give up, little thief.", 1) };
	}

	private static void BuildHiddenObjects()
	{
		Location("Ascent_HiddenObjects");
		// Both objects start active, that is still hidden, and GetAllObjects deactivates them.
		new GameObject("HiddenObjects").AddComponent<HiddenObjectScene>().m_objects = new GameObject[] { new GameObject("Feather"), new GameObject("Shell") };
	}

	// The details are not in place until they are placed.
	private static void BuildDetails()
	{
		Location("Ascent_Details");
		GameObject[] details = { new GameObject("Gear"), new GameObject("Lens") };
		details[0].active = details[1].active = false;
		new GameObject("Details").AddComponent<DetailPlacementScene>().m_details = details;
	}

	private static void Location(string name)
	{
		// The Node's Awake makes it the current node and stores the name as
		// profile_currentLocation.
		new GameObject(name).AddComponent<Node>();
	}

	private static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}

	private static AudioClip Clip(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		// SubtitledAudio.Duration returns this length, and a subtitle shows for that long.
		clip.length = length;
		return clip;
	}

	private static SubtitledAudio Line(string name, string subtitle, float length)
	{
		SubtitledAudio line = ScriptableObject.CreateInstance<SubtitledAudio>();
		line.m_clip = Clip(name, length);
		line.m_subtitle = subtitle;
		return line;
	}
}
