/*
 * Draws the title and in-game system menus through Unity's immediate-mode GUI: profiles, main
 * menu, options and notices. The first instance becomes a static singleton; most state is static,
 * so StartMainMenu and StartInGameMenu work from anywhere. The CurrentMode setter records the
 * logical mode at once, then a coroutine fades out, swaps the displayed mode at the midpoint and
 * fades in. OnGUI reroutes to profile creation or the profile list when needed, then calls one
 * OnGUI_ method per displayed mode. Typed profile names arrive from a native Android keyboard
 * through CommitName.
 */
using UnityEngine;
using System.Collections;
using System.IO;
public class SystemGUI : MonoBehaviour
{
	/// <summary>
	/// Most of these strings are keys passed to LocalText.Get. The bad-resolution, passed-demo and
	/// corrupt-profile screens show some of them directly as text, and m_creditsKey is also used as
	/// the credits scene name.
	/// </summary>
	public const string m_welcomeKey = "Welcome,";
	public const string m_changeProfileKey = "Not you?";
	public const string m_playButtonKey = "Play";
	public const string m_bonusContentButtonKey = "Special Content";
	public const string m_optionsKey = "Options";
	public const string m_creditsKey = "Credits";
	public const string m_fullVersionKey = "Full Version";
	public const string m_sendFeedbackKey = "Send Feedback";
	public const string m_exitKey = "Quit";
	public const string m_exitConfirmKey = "Are you sure you want to quit?";
	public const string m_exitConfirmYesKey = "Yes, Quit";
	public const string m_exitConfirmNoKey = "No, Don't Quit";
	public const string m_zemTopScoresKey = "Top Scores";
	public const string m_playZemKey = "Play ZEM";
	public const string m_chooseProfileInstructionsKey = "Choose a Profile";
	public const string m_newProfileKey = "New Profile";
    public const string m_cancelKey = "Cancel";
	public const string m_deleteQueryKey = "Are you sure you want to delete this profile?";
	public const string m_deleteConfirmKey = "Yes, delete";
	public const string m_deleteCancelKey = "No, don't delete";
	public const string m_enterNameKey = "What is your Name?";
    public const string m_nameFailedKey = "Please choose a different name.";
    public const string m_okKey = "Ok";
	public const string m_musicVolumeKey = "Music Volume";
	public const string m_voiceVolumeKey = "Voice Volume";
	public const string m_effectsVolumeKey = "Effects Volume";
	public const string m_fullscreenKey = "Fullscreen";
	public const string m_badResolutionKey = "Your computer's current resolution is too low to play this game.";
	public const string m_badResolutionFixKey = "Go to Full Screen";
	public const string m_resumeKey = "Resume Game";
	public const string m_exitToTitleKey = "Exit to Title";
	public const string m_passedDemoMessageKey = "The current profile has progressed beyond the content available in this demo. The full version of the game must be used to continue with this profile.";
    public const string m_corruptProfileKey = "One or more profiles are corrupted. The corrupted profiles have been lost.";

	public const string kTellAFriendText = "Tell a Friend";
	public const string kCopyrightKey = "© 2012 Silverback, © 2012 Veltalia Games Publishing";
	public const string kBigFishCopyrightKey = "Big Fish Games and the Big Fish Games logo are " +
        "trademarks of Big Fish Games, Inc.";
	public const string kSupportKey = "Support";
	public const string kMoreGamesKey = "Free Games";
	public const string kTermsKey = "Terms of Service";
	public const string kPrivacyKey = "Privacy Policy";
	public const string kMoreKey = "More";
	public const string kBackKey = "Back";

	/// <summary>
	/// OnGUI_Bonus draws the first entry as a header and each later entry as a paragraph, all
	/// passed through LocalText.Get.
	/// </summary>
	public static string[] m_bonusStrings = 
    { "Empress 2 Collector's Edition Exclusive Content", 
      "-Search for Pandora's hidden diary cartridges, and reveal the dark secrets of her past!", 
      "-Find royal treasures in exclusive hidden object scenes!", 
      "-Unlock ZEM, an exciting gem-matching game, and win trophies for top scores!",
      "-Complete, illustrated in-game strategy guide!" };

    protected const string kJavaKeyboardManagerClass = "com.torreno.primate.ForcedKeyboardManager";

    protected static string m_versionString = null;

	// this flag enables extra features for the official release version
	public bool m_collectorsEdition = true;
	/// <summary>
	/// Caps how many profile buttons OnGUI_Profiles lists and decides whether it offers a New
	/// Profile button.
	/// </summary>
	public int m_maxProfiles = 5;
	/// <summary>
	/// Sent to the native keyboard in Awake as its length limit, and used by LiveSanitize to
	/// truncate names.
	/// </summary>
	public int m_maxCharLength = 18;
	public string m_welcomeWindowStyle = "box";
	public GUISkin m_guiSkin;
	public Texture2D m_zemTitle;
	public SystemGUIRects m_rects;
	public string m_startScene = "Ascent_NewGame";
	/// <summary>
	/// Name of a StateManager flag. While m_isFullVersionOption is false, a profile with this flag
	/// set is stopped at the passed-demo screen instead of entering a game.
	/// </summary>
	public string m_passedDemoTelltaleBool = "Visited_Sun_Main";
	public string m_titleSceneName;
	/// <summary>
	/// Seconds for each half of a menu transition, so a full change takes twice this long. At zero
	/// the displayed mode switches within the call that starts the transition.
	/// </summary>
	public float guiTransitionDuration;
	public Collider inputBlocker;
	public string m_bonusHeaderStyle;
	public string m_bonusParagraphStyle;
	public Texture2D[] m_zemTrophyIcons;
	/// <summary>
	/// Indexed up to the length of m_zemTrophyIcons, so it needs at least as many entries.
	/// </summary>
	public Texture2D[] m_zemTrophySlots;
	/// <summary>
	/// PlayTestSound picks one clip at random from these arrays when a volume slider moves.
	/// </summary>
	public AudioClip[] m_volumeFeedbackSFX;
	public AudioClip[] m_volumeFeedbackVoice;
	public OptionBool m_isFullVersionOption;

	private static SystemGUI s_instance;
	private static bool s_invalidNotification = false;
    /// <summary>
    /// Set after a profile is created or creation is cancelled, so a late name commit cannot create
    /// another profile. OpenMakeNewDialog clears it.
    /// </summary>
    private static bool s_disallowProfileCreation = false;
	private static UserProfile s_profileToDelete;
	static private SystemGUIMode s_currentMode_l = SystemGUIMode.OFF; // used by everyone
	static private SystemGUIMode s_currentMode_a = SystemGUIMode.OFF; // should only be used by OnGUI
	/// <summary>
	/// Screen that the options OK button returns to: MAIN after StartMainMenu, INGAME after
	/// StartInGameMenu.
	/// </summary>
	private static SystemGUIMode s_settingsReturnsTo = SystemGUIMode.MAIN;
	private static string s_typedName = string.Empty;
    /// <summary>
    /// Hides Cancel on the creation screen right after the first profile exists, while that screen
    /// fades out. OnGUI_Profiles clears it.
    /// </summary>
    private static bool s_justCreatedFirstProfile = false;
	private static bool s_guiTransitioning = false;
	// Tweenbox style variable:
	private static float s_guiFadeParam;
	static private UserProfile s_profileToLoad;
	protected static bool m_waitingForNewsletter = false;
	/// <summary>
	/// Cleared when the selected profile changes or through DirtyZemCache. OnGUI_Main then rereads
	/// the scoreboard and the profile's high score on its next draw.
	/// </summary>
	private static bool s_zemCached = false;
	
	private SystemGUIMode m_correctedResolutionReturn;

	public static bool IsOpen
	{
		get
		{
			// Reads the displayed mode rather than the logical one, so the menu keeps drawing
			// while it fades out after CurrentMode becomes OFF.
			return (s_currentMode_a!= SystemGUIMode.OFF);
		}
	}
	
	/// <summary>
	/// With no profiles this opens profile creation instead of the main screen. Either way the
	/// options screen will return to MAIN.
	/// </summary>
	public static void StartMainMenu()
	{
		if(BFGLibSettings.EnableBFGLib) { BFGLib.FlurryEvent("Opened Main Menu"); }
		s_settingsReturnsTo = SystemGUIMode.MAIN;
		if(ProfileManager.Profiles.Length == 0)
		{
			OpenMakeNewDialog();
		}
		else
		{
			CurrentMode = SystemGUIMode.MAIN;
		}
	}

	public static void StartInGameMenu()
	{
		s_settingsReturnsTo = SystemGUIMode.INGAME;
		CurrentMode = SystemGUIMode.INGAME;
	}

	public static SystemGUIMode GetCurrentMode()
	{
		return CurrentMode;
	}

	public static string GetTitleSceneName()
	{
		// Throws if no SystemGUI has woken yet, since s_instance is then null.
		return s_instance.m_titleSceneName;
	}

	protected static AndroidJavaClass m_javaKeyboardManager;

	public static UserProfile ProfileToLoad
	{
		get
		{
			return s_profileToLoad;
		}
		set
		{
			s_profileToLoad = value;
            // A different profile has different ZEM scores, so the main screen's cached scores are
            // dropped.
            s_zemCached = false;
            Debug.Log("Saving last profile name");
            // Records the chosen profile's name in last.txt under the profiles path. Setting null
            // clears the selection without touching the file.
            if(value != null) { File.WriteAllText(ProfileManager.ProfilesPath + "last.txt", value.Name); }
		}
	}

    protected static string VersionString
    {
        get
        {
            // We don't need this to update at runtime, so we just cache it.
            if (m_versionString == null)
            {
                // Puts the product name on one line and, below it, the target name and revision in
                // parentheses, with the revision prefixed by "r".
                m_versionString = string.Format("{0}\n({1} r{2})", VersionInfo.ProductName, VersionInfo.TargetName, VersionInfo.Revision);
            }
            return m_versionString;
        }
    }

    public static void DirtyZemCache()
    {
        s_zemCached = false;
    }

    /// <summary>
    /// When true, OnGUI_Main switches to the corrupt-profile notice, which clears the flag on each
    /// draw.
    /// </summary>
    public static bool NotifyProfilesCorrupted { get; set; }

    public static bool ShouldShowVersionInfo
    {
        get
        {
            return CurrentMode == SystemGUIMode.SETTINGS;
        }
    }

    /// <summary>
    /// Every menu layout is written in this 1024 by 768 space and scaled to the screen through
    /// AdjustedMatrix. The aspect ratio below is therefore 1024 / 768, about 1.333.
    /// </summary>
    public static Vector2 DesignResolution
    {
        get
        {
            return new Vector2(1024f, 768f);
        }
    }

    public static float DesignAspectRatio
    {
        get
        {
            return DesignResolution.x/DesignResolution.y;
        }
    }

    public static Vector2 ResolutionRatio
    {
        get
        {
            // Without letterboxing each axis scales on its own. A 1280 by 800 screen gives (1.25,
            // about 1.042), and the menu stretches to fill it.
            if(!ScreenLetterboxed) { return new Vector2(Screen.width / DesignResolution.x, Screen.height / DesignResolution.y); }
            else
            {
                // x and y should be the same, so we can use either.
                float ratio = Mathf.Min(Screen.width / DesignResolution.x, Screen.height / DesignResolution.y);
                return new Vector2(ratio, ratio);
            }
        }
    }

    public static bool ScreenLetterboxed
    {
        get
        {
            // Disabled, to make sure mouse positions remain unchanged.
            return false;
        }
    }

    public static Vector2 GUIOrigin
    {
        get
        {
            if (ScreenLetterboxed)
            {
                // Centres the scaled design area. For 1280 by 800 at ratio 1.042 the design covers
                // about 1067 by 800, which leaves an origin of about (107, 0).
                return (new Vector2(Screen.width, Screen.height) - Vector2.Scale(DesignResolution, ResolutionRatio)) / 2f;
            }
            else
            {
                return Vector2.zero;
            }
        }
    }

    public static Matrix4x4 AdjustedMatrix
    {
        get
        {
            // Converting the Vector2 ratio to Vector3 leaves z at 0, so adding Vector3.forward
            // sets the z scale to 1.
            return Matrix4x4.TRS(GUIOrigin, Quaternion.identity, (Vector3)ResolutionRatio + Vector3.forward);
        }
    }

    protected static AndroidJavaClass JavaKeyboardManager
    {
        get
        {
            // Created on first use and kept for all later calls.
            if (m_javaKeyboardManager == null)
            {
                m_javaKeyboardManager = new AndroidJavaClass(kJavaKeyboardManagerClass);
            }
            return m_javaKeyboardManager;
        }
    }

    protected static string AndroidKeyboardText
    {
        get
        {
            // Reads the current text from the native keyboard. OnGUI_MakeNew shows it on each
            // draw.
            return JavaKeyboardManager.CallStatic<string>("GetText");
        }
    }

    private static bool Validate(string s)
    {
        // False for an empty string or one made only of whitespace, so such names never reach
        // ProfileManager.CreateProfile.
        return !System.Text.RegularExpressions.Regex.IsMatch(s, @"^\s*$");
    }

    private static string LiveSanitize(string s)
    {
        // Truncates to m_maxCharLength characters: with 18, a 20-character input keeps its first
        // 18. A lone space is then treated as nothing typed.
        s = s.Substring(0, Mathf.Min(s.Length, s_instance.m_maxCharLength));
        if (s == " ")
        {
            s = string.Empty;
        }
        return s;
    }

    private static void OpenMakeNewDialog()
    {
        // Both flags are cleared so a freshly opened dialog accepts a name and shows no refusal
        // message.
        s_disallowProfileCreation = false;
        s_invalidNotification = false;
        CurrentMode = SystemGUIMode.MAKENEW;
    }

    private static Rect CenteredRectFromSize(Vector2 size)
    {
        // For a box 400 wide and of full design height, this gives x 312 and y 0.
        return new Rect((DesignResolution.x - size.x)/2f,
                        (DesignResolution.y - size.y)/2f,
                        size.x,
                        size.y);
    }

    /// <summary>
    /// Opens an area, a flexible space and a vertical box. EndFlexibleCenteredBox must close them
    /// in reverse order within the same OnGUI pass. The flexible spaces above and below centre the
    /// box vertically.
    /// </summary>
    public static void StartFlexibleCenteredBox(float width)
    {
        GUILayout.BeginArea(CenteredRectFromSize(new Vector2(width, DesignResolution.y)));
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical(s_instance.m_guiSkin.box);

    }

    public static void EndFlexibleCenteredBox()
    {
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Named to the native library in Awake as a callback, and the argument is not read. When
    /// RatingTeaser.ShowTeaser returns true, the menu is closed.
    /// </summary>
    public void ShowRatingTeaser(string unusedParam)
    {
        if(RatingTeaser.ShowTeaser()) { CurrentMode = SystemGUIMode.OFF; }
    }



    private SystemGUIRects Rects
    {
        get
        {
            return m_rects;
        }
    }

    private void NotifyInvalid()
    {
        // Restarts native text entry so the player can type again, and makes OnGUI_MakeNew show
        // the refusal message.
        JavaKeyboardManager.CallStatic("NewEntry");
        s_invalidNotification = true;
    }

	static private SystemGUIMode CurrentMode
	{
		get
		{
			return s_currentMode_l;
		}
		set
		{
			// Setting the current value again does nothing. The repeated OnGUI passes of one
			// frame, which all react to the same click or back key, therefore start only one
			// transition.
			if(value != s_currentMode_l)
			{
				if(BFGLibSettings.EnableBFGLib)
				{
					if(value == SystemGUIMode.MAIN || value == SystemGUIMode.MORE)
					{
						BFGLib.ShowAds();
					}
					else
					{
						BFGLib.HideAds();
					}
				}
                // Entering profile creation opens native text entry.
                if(value == SystemGUIMode.MAKENEW)
                {
                    JavaKeyboardManager.CallStatic("NewEntry");
                }
				// The logical mode changes at once, while the displayed one follows at the
				// transition midpoint.
				s_currentMode_l = value;
				TransitionTo(value);
			}
		}
	}

	private static void TransitionTo(SystemGUIMode newMode)
	{
		// Before any instance has woken no coroutine can run, so the displayed mode is switched
		// without a fade.
		if(s_instance != null)
		{
			s_instance.StartCoroutine(s_instance.TransitionToCoroutine(newMode));
		}
		else
		{
			s_currentMode_a = newMode;
		}
	}

	private IEnumerator TransitionToCoroutine(SystemGUIMode newMode)
	{
		// While this is true, OnGUI disables every control and GetGUIColour applies the fade, so
		// no button can be clicked mid-transition.
		s_guiTransitioning = true;
		// fade out
		for(float i=0; i<guiTransitionDuration; i+=Time.deltaTime)
		{
			// With a duration of 0.5 s, a point 0.1 s into the fade-out gives 0.8.
			s_guiFadeParam = Mathf.Lerp(1, 0, i/guiTransitionDuration);
			yield return 1;
		}
		
		// switch guis
		s_currentMode_a = newMode;
		
		// fade in
		for(float i=0; i<guiTransitionDuration; i+=Time.deltaTime)
		{
			s_guiFadeParam = Mathf.Lerp(0, 1, i/guiTransitionDuration);
			yield return 1;
		}
		
		// The loop can stop short of 1, so the fade is finished explicitly.
		s_guiFadeParam = 1;
		
		s_guiTransitioning = false;
	}

	private Color GetGUIColour()
	{
		if(s_guiTransitioning)
		{
			// Alpha is twice the fade parameter, so it is already 1 while the parameter is 0.5 or
			// more. Only the second half of a fade-out and the first half of a fade-in show any
			// transparency.
			return new Color(1, 1, 1, s_guiFadeParam*2);
		}
		return Color.white;
	}

	protected virtual void Awake()
	{
		// Only the first instance becomes the singleton. A later one logs a warning and skips the
		// native registration below.
		if(s_instance != null)
		{
			Debug.LogWarning("Multiple instances of SystemGUI singleton");
			return;
		}
		s_instance = this;
		// The name is set before base.name is read below, so the native side is given exactly this
		// name.
		gameObject.name = " " + GetType().ToString();

        // Starts the native keyboard manager with the name length limit, and names this object and
        // CommitName as the receiver for typed names.
        JavaKeyboardManager.CallStatic("Start", m_maxCharLength, base.name, "CommitName");
        using (AndroidJavaClass bfgLib = new AndroidJavaClass("com.torreno.primate.BFGLibAdapter"))
        {
            // Names ShowRatingTeaser on this object as the native library's callback.
            bfgLib.CallStatic("setCallbackNames", base.name, "ShowRatingTeaser");
		}
	}

	void Start()
	{
		// Keeps a selection made earlier in the run when no current profile is set. Assigning
		// through the property rewrites last.txt and drops the ZEM cache.
		ProfileToLoad = ProfileManager.CurrentProfile ?? ProfileToLoad;
        GameSettings.SaveSettings();
	}

	IEnumerator PeriodicallyCheckResolution()
	{
		while(true)
		{
			PerformResolutionCheck();

			yield return new WaitForSeconds(2);
		}
	}

	bool m_checkedResolution = false;
	bool m_resolutionAvailable = false;
	/// <summary>
	/// The screen's supported resolutions are scanned only on the first read. The answer is kept in
	/// the two fields above for later reads.
	/// </summary>
	bool Resolution1024x768Available
	{
		get
		{
			if(m_checkedResolution)
			{
				return m_resolutionAvailable;
			}
			
			m_checkedResolution = true;
			
			Resolution[] resolutions = Screen.resolutions;
			
			for(int i = 0; i < resolutions.Length; i++)
			{
				if(ResolutionOK(resolutions[i].width, resolutions[i].height))
				{
					m_resolutionAvailable = true;
					return true;
				}
			}
			
			m_resolutionAvailable = false;
			return false;
		}
	}

	void PerformResolutionCheck()
	{
	}

	bool ResolutionOK(int w, int h)
	{
		// Only an exact 1024 by 768 mode counts.
		return w == 1024 && h == 768;
	}

	bool SufficientScreenSpaceForWindow()
	{
		Resolution curResolution = Screen.currentResolution;
		
		return (curResolution.width > 1024 && curResolution.height > 768);
	}

	protected void Update()
	{
		// Escape acts as back only while the game GUI is visible and interactive and no skippable
		// lockout is active.
		if(GameGUIManager.Visible && GameGUIManager.Interactive && !SkippableLockout.Active() && Input.GetKeyDown(KeyCode.Escape))
		{
			if (CurrentMode != SystemGUIMode.OFF)
			{
				// The flag holds for the whole frame, so every OnGUI pass in that frame sees it.
				// Each screen treats it like its back or cancel button.
				m_backKeyDown = true;
			}
		}
		else
		{
			// Any other frame clears it, so one press counts for only one frame.
			m_backKeyDown = false;
		}
	}

	protected bool m_backKeyDown;

	void OnGUI()
	{
        // Follows the logical mode, so input is released as soon as the menu is closed, even while
        // it is still fading out.
        inputBlocker.gameObject.active = s_currentMode_l != SystemGUIMode.OFF;
		if(!IsOpen)
		{
			return;
		}

		GUI.skin = m_guiSkin;
		GUI.enabled = !s_guiTransitioning;
        GUI.color = GetGUIColour();

        // Shifts the whole menu down by up to 10 units as it fades: 10 at parameter 0 and none at
        // 1. The shift is applied after the design-to-screen scaling, so it is not scaled.
        GUI.matrix = Matrix4x4.TRS(Vector3.up * 10f * (1f - s_guiFadeParam), Quaternion.identity, Vector3.one) * AdjustedMatrix;

		
		PerformResolutionCheck();

		// With no profiles every screen except the corrupt-profile notice is replaced by profile
		// creation. That notice must stay visible so the player can read it after the profiles are
		// lost. Profile creation is not reopened, which would clear its refused-name notice.
		if(ProfileManager.Profiles.Length == 0 && CurrentMode != SystemGUIMode.CORRUPTPROFILE && CurrentMode != SystemGUIMode.MAKENEW)
		{
			OpenMakeNewDialog();
		}
		else if(ProfileToLoad == null && (CurrentMode == SystemGUIMode.MAIN || s_currentMode_a == SystemGUIMode.MAIN))
		{
			// Both mode fields are written directly so the profile list appears at once, with no
			// fade and none of the setter's ad or keyboard side effects. A fade toward MAIN that
			// reaches its midpoint afterwards is sent to the profile list here too.
			s_currentMode_l = s_currentMode_a = SystemGUIMode.PROFILES;
		}

		// Dispatches on the displayed mode, so the old screen keeps drawing during the first half
		// of a transition.
		switch(s_currentMode_a)
		{
		case SystemGUIMode.MAIN:
			OnGUI_Main();
			break;
		case SystemGUIMode.PROFILES:
			OnGUI_Profiles();
			break;
		case SystemGUIMode.CONFIRMDELETE:
			OnGUI_ConfirmDelete();
			break;
		case SystemGUIMode.MAKENEW:
			OnGUI_MakeNew();
			break;
		case SystemGUIMode.SETTINGS:
			OnGUI_Settings();
			break;
		case SystemGUIMode.EXITCONFIRM:
			OnGUI_ExitConfirm();
			break;
		case SystemGUIMode.INGAME:
			OnGUI_InGame();
			break;
		case SystemGUIMode.BONUS:
			OnGUI_Bonus();
			break;
		case SystemGUIMode.BADRESOLUTION:
			OnGUI_BadResolution();
			break;
		case SystemGUIMode.PASSEDDEMO:
			OnGUI_PassedDemo();
			break;
        case SystemGUIMode.CORRUPTPROFILE:
            OnGUI_CorruptProfile();
            break;
        case SystemGUIMode.MORE:
            OnGUI_More();
            break;
		}
	}

	private ScoreboardEntry[] m_zemScores;
	private int m_profileHighScore;
	void OnGUI_Main()
	{
		// The scoreboard file and this profile's high score are read once and cached until
		// s_zemCached is cleared.
		if(!s_zemCached)
		{
			m_zemScores = ZemFinale.ReadHighScoresFile();
			m_profileHighScore = ZemFinale.UserHighScore(ProfileToLoad.Name);
			s_zemCached = true;
		}

        // Checked on every draw. OnGUI_CorruptProfile clears the flag, so this switch does not
        // fire again.
        if (NotifyProfilesCorrupted)
        {
            CurrentMode = SystemGUIMode.CORRUPTPROFILE;
        }

		GUILayout.BeginArea(Rects.m_welcomeRect, GUI.skin.GetStyle(m_welcomeWindowStyle));
		GUILayout.Label(LocalText.Get(m_welcomeKey));
		if(ProfileToLoad != null)
		{
			GUILayout.Label(ProfileToLoad.Name);
			if(m_collectorsEdition)
			{
				GUILayout.BeginHorizontal();
				// TrophyLevel gives the number of earned icons to show, and the remaining
				// positions up to the icon count show empty slots. With 2 of 4 trophies, this
				// draws two icons and then slots 2 and 3.
				for(int i = 0; i < ZemFinale.TrophyLevel(m_profileHighScore); i++)
				{
					GUILayout.Label(m_zemTrophyIcons[i]);
				}

				for(int i = ZemFinale.TrophyLevel(m_profileHighScore); i < m_zemTrophyIcons.Length; i++)
				{
					GUILayout.Label(m_zemTrophySlots[i]);
				}
				GUILayout.EndHorizontal();
			}
		}
		else
		{
			GUILayout.Label("Player");
		}
		if(GUILayout.Button(LocalText.Get(m_changeProfileKey)))
		{
			CurrentMode = SystemGUIMode.PROFILES;
		}
		GUILayout.EndArea();
		GUILayout.BeginArea(Rects.m_mainMenuRect);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical(GUILayout.Width(Rects.m_mainMenuButtonWidth));
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(LocalText.Get(m_playButtonKey)))
		{
			// The menu closes first, and the branches below may reopen it on a notice screen.
			CurrentMode = SystemGUIMode.OFF;
			ProfileManager.SetCurrentProfile(ProfileToLoad);
			// A corrupted profile is not loaded. ProfileManager.EnsureProfilesValid is called and
			// the corrupt-profile notice is shown instead.
			if(ProfileManager.CurrentProfile.Corrupted)
			{
				ProfileManager.EnsureProfilesValid();
				CurrentMode = SystemGUIMode.CORRUPTPROFILE;
			}
			else if(!m_isFullVersionOption.Value && StateManager.GetBool(m_passedDemoTelltaleBool))
			{
				CurrentMode = SystemGUIMode.PASSEDDEMO;
			}
			else
			{
				// An empty saved location means a new game, which starts at m_startScene.
				string currentScene = StateManager.GetString("profile_currentLocation");
				if(currentScene == string.Empty)
				{
					SceneLoader.LoadSceneThroughBlack(m_startScene);
				}
				else
				{
					SceneLoader.LoadSceneThroughBlack(currentScene);
				}
			}
		}
		
		if(m_collectorsEdition)
		{
			if(GUILayout.Button(LocalText.Get(m_bonusContentButtonKey)))
			{
				CurrentMode = SystemGUIMode.BONUS;
			}
		}
		
		if(GUILayout.Button(LocalText.Get(m_optionsKey)))
		{
			CurrentMode = SystemGUIMode.SETTINGS;
		}
		if(GUILayout.Button(LocalText.Get(m_creditsKey)))
		{
			CurrentMode = SystemGUIMode.OFF;
			Credits.OverrideReturnToScene = m_titleSceneName;
			// The credits scene is loaded under the same name as the key, and
			// OverrideReturnToScene tells it to return to the title scene.
			SceneLoader.LoadSceneThroughBlack(m_creditsKey);
		}
		if(BFGLibSettings.EnableBFGLib && GUILayout.Button(LocalText.Get(kMoreKey)))
		{
			CurrentMode = SystemGUIMode.MORE;
		}
		if(!m_isFullVersionOption.Value && GUILayout.Button(LocalText.Get(m_fullVersionKey)))
		{
			CurrentMode = SystemGUIMode.OFF;
            // The upgrade scene is told to continue to the title scene afterwards.
            FullVersionUpgrade.NextSceneName = FullVersionUpgrade.TitleSceneName;
            SceneLoader.LoadSceneThroughWhite(FullVersionUpgrade.PayWallSceneName);
		}

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		if(m_collectorsEdition)
		{
			GUILayout.BeginArea(Rects.m_zemRect, GUI.skin.GetStyle(m_welcomeWindowStyle));
			GUILayout.Label(m_zemTitle);
			GUILayout.Label(LocalText.Get(m_zemTopScoresKey));
			// Always three rows are drawn, and rows past the end of the scoreboard show dashes.
			for(int i = 0; i < 3; i++)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label("#" + (i + 1), m_guiSkin.GetStyle("TitleScoreboardEntry"), GUILayout.Width(20));
				GUILayout.Space(4);
				if(i < m_zemScores.Length)
				{
					GUILayout.Label(m_zemScores[i].name, m_guiSkin.GetStyle("TitleScoreboardEntry"));
					GUILayout.Label(m_zemScores[i].score.ToString(), m_guiSkin.GetStyle("TitleScoreboardEntry"), GUILayout.Width(100));
				}
				else
				{
					GUILayout.Label("---", m_guiSkin.GetStyle("TitleScoreboardEntry"));
				}
				GUILayout.EndHorizontal();
			}

			// The ZEM button appears only when the cached high score is zero or more.
			if(m_profileHighScore >= 0 && GUILayout.Button(LocalText.Get(m_playZemKey)))
			{
				// start the game
                CurrentMode = SystemGUIMode.OFF;
                BFGLib.HideAds();
                ProfileManager.SetCurrentProfile(ProfileToLoad);
                // The same passed-demo rule as Play applies here.
                if (!m_isFullVersionOption.Value && StateManager.GetBool(m_passedDemoTelltaleBool))
                {
                    CurrentMode = SystemGUIMode.PASSEDDEMO;
                }
                else
                {
                    ZemManager.m_enteredFromTitle = true;
                    SceneLoader.LoadSceneThroughBlack("CE_ZemTheGame");
                }
			}
			GUILayout.EndArea();
		}
	}

    void OnGUI_More()
    {
        GUILayout.BeginArea(Rects.m_mainMenuRect);
        GUILayout.BeginVertical(GUILayout.Width(Rects.m_mainMenuButtonWidth));
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(LocalText.Get(kTellAFriendText)))
        {
            BFGLib.SendFriendTell();
        } if (GUILayout.Button(LocalText.Get(kMoreGamesKey)))
        {
            // Each link checks reachability first and shows a native alert instead when there is
            // no connection.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("No internet connection found, did not open free games");
                EtceteraBinding.showAlertWithTitleMessageAndButton("Internet Connection Required", "You have to enable an internet connection in order to access this feature.", "OK");
            }
            else
            {
                BFGLib.ShowMoreGames();
            }
        } if (GUILayout.Button(LocalText.Get(kSupportKey)))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("No internet connection found, did not open webpage");
                EtceteraBinding.showAlertWithTitleMessageAndButton("Unable to reach this page", "You have to enable an internet connection in order to access this web page.", "OK");
            }
            else
            {
                BFGLib.ShowSupport();
            }
        } if (GUILayout.Button(LocalText.Get(kTermsKey)))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("No internet connection found, did not open webpage");
                EtceteraBinding.showAlertWithTitleMessageAndButton("Unable to reach this page", "You have to enable an internet connection in order to access this web page.", "OK");
            }
            else
            {
                BFGLib.ShowTermsOfService();
            }
        } if (GUILayout.Button(LocalText.Get(kPrivacyKey)))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("No internet connection found, did not open webpage");
                EtceteraBinding.showAlertWithTitleMessageAndButton("Unable to reach this page", "You have to enable an internet connection in order to access this web page.", "OK");
            }
            else
            {
                BFGLib.ShowPrivacyPolicy();
            }
        } if (GUILayout.Button(LocalText.Get(kBackKey)))
        {
            CurrentMode = SystemGUIMode.MAIN;
        }
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

	void OnGUI_Profiles()
	{
        // Reaching the list ends the post-creation state, so a later visit to profile creation
        // shows Cancel again.
        s_justCreatedFirstProfile = false;
		StartFlexibleCenteredBox(Rects.m_profilesWidth);
		GUILayout.Label(LocalText.Get(m_chooseProfileInstructionsKey));
		UserProfile[] profiles = ProfileManager.Profiles;
		for(int i = 0; i < Mathf.Min(profiles.Length, m_maxProfiles); i++)
		{
			GUILayout.BeginHorizontal();
			// Name buttons are capped at the box width minus its horizontal padding and the delete
			// button's natural width. With width 400, padding 10 and 10, and a delete button 40
			// wide, a name gets at most 340.
			if(GUILayout.Button(profiles[i].Name, GUILayout.MaxWidth(Rects.m_profilesWidth - m_guiSkin.box.padding.left - m_guiSkin.box.padding.right - m_guiSkin.GetStyle("DeleteButton").CalcSize(new GUIContent()).x)))
			{
				ProfileToLoad = profiles[i];
				CurrentMode = SystemGUIMode.MAIN;
			}
			if(GUILayout.Button("", m_guiSkin.GetStyle("DeleteButton")))
			{
				s_profileToDelete = profiles[i];
				CurrentMode = SystemGUIMode.CONFIRMDELETE;
			}
			GUILayout.EndHorizontal();
		}
		// New Profile appears only while there are fewer than m_maxProfiles profiles.
		if(ProfileManager.Profiles.Length < m_maxProfiles)
		{
			GUILayout.Space(50);
			if(GUILayout.Button(LocalText.Get(m_newProfileKey)))
			{
				OpenMakeNewDialog();
			}
		}

		// Cancel needs a selected profile, since OnGUI would otherwise send MAIN straight back to
		// this list.
		if(ProfileToLoad != null)
		{
			if(GUILayout.Button(LocalText.Get(m_cancelKey)) || m_backKeyDown)
			{
				CurrentMode = SystemGUIMode.MAIN;
			}
		}

		EndFlexibleCenteredBox();
	}

	void OnGUI_ConfirmDelete()
	{
		// Returns to the list when this screen is reached with no profile chosen for deletion.
		if(s_profileToDelete == null)
		{
			CurrentMode = SystemGUIMode.PROFILES;
			return;
		}
		
		
		StartFlexibleCenteredBox(Rects.m_profilesWidth);
		GUILayout.Label(LocalText.Get(m_deleteQueryKey));
		GUI.color = Color.red;
		GUILayout.Label(s_profileToDelete.Name);
		GUI.color = GetGUIColour();
		if(GUILayout.Button(LocalText.Get(m_deleteConfirmKey)))
		{
			// The selection is cleared first, so the main screen never shows a deleted profile. If
			// it was the last profile, OnGUI then opens profile creation.
			if(s_profileToDelete == ProfileToLoad)
			{
				ProfileToLoad = null;
			}
			s_profileToDelete.Delete();
			CurrentMode = SystemGUIMode.PROFILES;
		}
		if(GUILayout.Button(LocalText.Get(m_deleteCancelKey)) || m_backKeyDown)
		{
			CurrentMode = SystemGUIMode.PROFILES;
		}

		EndFlexibleCenteredBox();
	}

	void OnGUI_MakeNew()
	{
		StartFlexibleCenteredBox(m_rects.m_newProfileWidth);
		GUILayout.Label(LocalText.Get(m_enterNameKey));
        // Shows the native keyboard's text in a text-field style label, because typing happens
        // natively and not in this GUI.
        GUILayout.Label(AndroidKeyboardText, GUI.skin.textField, GUILayout.Height(50));

        if (s_invalidNotification)
        {
            GUILayout.Label(LocalText.Get(m_nameFailedKey));
        }

        // CommitName sets m_acceptName and this method clears it at its end, so a committed name
        // is handled in the first pass after it arrives. s_disallowProfileCreation blocks any
        // commit after success or cancel.
        if (m_acceptName && !s_disallowProfileCreation)
        {
            if (Validate(s_typedName))
            {
                Debug.Log("Creating new profile: " + s_typedName);
                UserProfile profile = ProfileManager.CreateProfile(s_typedName);
                // A null result means ProfileManager refused the name, and the player is asked to
                // try another.
                if (profile == null)
                {
                    NotifyInvalid();
                    Debug.Log("Invalid name; no profile created");
                }
                else
                {
                    Debug.Log("Profile created.");
                    // When this is the only profile, Cancel stays hidden while the screen fades
                    // out.
                    if (ProfileManager.Profiles.Length == 1)
                    {
                        s_justCreatedFirstProfile = true;
                    }
                    ProfileToLoad = profile;
                    s_invalidNotification = false;
                    s_disallowProfileCreation = true;
                    s_typedName = string.Empty;
                    CurrentMode = SystemGUIMode.MAIN;
                }
            }
            else
            {
                Debug.Log("Invalid name; profile creation not attempted");
                NotifyInvalid();
            }
        }

		// Cancel is offered only when a profile already exists to go back to.
		if(ProfileManager.Profiles.Length > 0 && !s_justCreatedFirstProfile)
		{
			if(GUILayout.Button(LocalText.Get(m_cancelKey)) || m_backKeyDown)
			{
				// we've finished
                s_disallowProfileCreation = true;
                JavaKeyboardManager.CallStatic("DismissEntry");
                CurrentMode = SystemGUIMode.PROFILES;
			}
		}

        GUILayout.Space(10f);

		// The box is closed here by hand instead of through EndFlexibleCenteredBox. The extra 300
		// units below it lift the box 150 units above centre.
		GUILayout.EndVertical();
		GUILayout.Space(300);
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();

        // An invisible full-screen button drawn last gets only the clicks that the controls above
        // did not take, and reopens native text entry on any such tap.
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none))
        {
            Debug.Log("Giant button pushed!");
            JavaKeyboardManager.CallStatic("NewEntry");
        }
        m_acceptName = false;
	}

	private bool m_acceptName = false;
    /// <summary>
    /// Called by the native keyboard, which Awake registered with this object's name and method. It
    /// only stores the name for the next OnGUI_MakeNew pass.
    /// </summary>
    public void CommitName(string name)
    {
        s_typedName = name;
        m_acceptName = true;
    }

	void OnGUI_Settings()
	{
		StartFlexibleCenteredBox(Rects.m_settingWidth);
		GUILayout.Label(LocalText.Get(m_optionsKey));

		GUILayout.Space(35);
		GUILayout.Label(LocalText.Get(m_musicVolumeKey));
		// Music volume changes silently, while voice and effects play a sample when their value
		// moves.
		AudioManager.BGMVolume = GUILayout.HorizontalSlider(AudioManager.BGMVolume, 0f, 1f);

		GUILayout.Label(LocalText.Get(m_voiceVolumeKey));
		float newVoiceVol = GUILayout.HorizontalSlider(AudioManager.VoiceVolume, 0f, 1f);
		if(newVoiceVol != AudioManager.VoiceVolume)
		{
			StartCoroutine(PlayTestSound(m_volumeFeedbackVoice, true));
		}
		AudioManager.VoiceVolume = newVoiceVol;
		
		GUILayout.Label(LocalText.Get(m_effectsVolumeKey));
		float newEffectsVol = GUILayout.HorizontalSlider(AudioManager.SFXVolume, 0f, 1f);
		if(newEffectsVol != AudioManager.SFXVolume)
		{
			StartCoroutine(PlayTestSound(m_volumeFeedbackSFX, false));
		}
		// Effects and ambient volumes share one slider.
		AudioManager.SFXVolume = AudioManager.AmbVolume = newEffectsVol;

		if(BFGLibSettings.EnableBFGLib && GUILayout.Button(LocalText.Get(kSupportKey)))
		{
			EtceteraAndroid.showWebView(LocalText.Get(kSupportKey), BFGLibSettings.SupportUrl);
		}
		// Settings are saved only on OK or back. The screen then returns to MAIN or INGAME
		// according to s_settingsReturnsTo.
		if(GUILayout.Button(LocalText.Get(m_okKey)) || m_backKeyDown)
		{
			GameSettings.SaveSettings();
			CurrentMode = s_settingsReturnsTo;
		}

        GUILayout.Label(LocalText.Get(kCopyrightKey), "BusinessLabel");
        if(BFGLibSettings.EnableBFGLib) { GUILayout.Label(LocalText.Get(kBigFishCopyrightKey), "BusinessLabel"); }
		// Closed by hand so that GetLastRect below returns the box's own rectangle.
		GUILayout.EndVertical();
		
		Rect lastRect = GUILayoutUtility.GetLastRect();
		
		// Right-aligns the version label inside the box. With the box at x 312 and width 400 and a
		// version rect of x 10 and width 150, its left edge is 712 - 10 - 150 = 552.
		Rect versionRect = new Rect(lastRect.x + lastRect.width - Rects.m_versionRect.x - Rects.m_versionRect.width,
		                       		lastRect.y + Rects.m_versionRect.y,
									Rects.m_versionRect.width, 
		                            Rects.m_versionRect.height);
		
		GUIStyle versionStyle = new GUIStyle(GUI.skin.GetStyle("BusinessLabel"));
		versionStyle.alignment = TextAnchor.UpperRight;
	
		// Half-transparent text is used for the version only, and the content colour is reset
		// afterwards so later controls are unaffected.
		GUI.contentColor = new Color(1, 1, 1, 0.5f);
		
		GUI.Label(versionRect, VersionString, versionStyle);

		GUI.contentColor = Color.white;

		
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}

	void OnGUI_BadResolution()
	{
		StartFlexibleCenteredBox(Rects.m_inGameWidth);
		// This screen shows its strings as written, without LocalText.
		GUILayout.Label(m_badResolutionKey);
		// Offers a switch to full screen at 1024 by 768 when the display lists that mode, and only
		// Quit otherwise.
		if(Resolution1024x768Available)
		{
			if(GUILayout.Button(m_badResolutionFixKey))
			{
				Screen.SetResolution(1024, 768, true);
			}
		}
		else
		{
            if (GUILayout.Button(m_exitKey))
            {
                Application.Quit();
            }
		}
		EndFlexibleCenteredBox();
	}
	
	IEnumerator PlayTestSound(AudioClip[] clips, bool isVoice)
	{
		// While a sample plays, slider moves start no new one, so dragging does not stack sounds.
		if(m_playingTestSFX)
		{
			yield break;
		}
		
		// An empty clip array plays nothing. Random.Range with integers excludes the upper bound,
		// so any index it returns is valid.
		if(clips.Length > 0)
		{
			int clipNum = Random.Range(0, clips.Length);
			if(isVoice)
			{
				AudioManager.PlayVoice(clips[clipNum]);
			}
			else
			{
				AudioManager.PlaySFX(clips[clipNum]);
			}

			m_playingTestSFX = true;
			// The flag is held for the clip's full length.
			yield return new WaitForSeconds(clips[clipNum].length);
			m_playingTestSFX = false;
		}
	}

	bool m_playingTestSFX;

	void OnGUI_PassedDemo()
	{
		StartFlexibleCenteredBox(Rects.m_inGameWidth);
		GUILayout.Label(m_passedDemoMessageKey);
		if(GUILayout.Button(m_okKey) || m_backKeyDown)
		{
			CurrentMode = SystemGUIMode.MAIN;
		}
		EndFlexibleCenteredBox();

	}

    void OnGUI_CorruptProfile()
    {
        // Cleared on each draw so OnGUI_Main does not return here after the notice.
        NotifyProfilesCorrupted = false;
        StartFlexibleCenteredBox(Rects.m_inGameWidth);
		GUILayout.Label(m_corruptProfileKey);
		if(GUILayout.Button(m_okKey) || m_backKeyDown)
		{
			// The selected profile was the corrupted one, which is dropped.
			ProfileToLoad = null;
			CurrentMode = SystemGUIMode.PROFILES;
		}
		EndFlexibleCenteredBox();
    }
	
	void OnGUI_ExitConfirm()
	{
		StartFlexibleCenteredBox(Rects.m_inGameWidth);
		GUILayout.Label(LocalText.Get(m_exitConfirmKey));
		if(GUILayout.Button(LocalText.Get(m_exitConfirmYesKey)))
		{
			Application.Quit();
		}
		if(GUILayout.Button(LocalText.Get(m_exitConfirmNoKey)) || m_backKeyDown)
		{
			CurrentMode = SystemGUIMode.MAIN;
		}
		EndFlexibleCenteredBox();
		
	}
	
	void OnGUI_InGame()
	{
		
		StartFlexibleCenteredBox(Rects.m_inGameWidth);
		if(GUILayout.Button(LocalText.Get(m_resumeKey)) || m_backKeyDown)
		{
			CurrentMode = SystemGUIMode.OFF;
		}
		if(GUILayout.Button(LocalText.Get(m_optionsKey)))
		{
			CurrentMode = SystemGUIMode.SETTINGS;
		}
		if(GUILayout.Button(LocalText.Get(m_exitToTitleKey)))
		{
			// Book and hint state are reset before the title scene loads.
			CurrentMode = SystemGUIMode.OFF;
			Book.Open = false;
			Book.ResetAndHide();
			HintStatus.ResetStatus();
			SceneLoader.LoadSceneThroughBlack(m_titleSceneName);
		}
		EndFlexibleCenteredBox();
	}

	void OnGUI_Bonus()
	{
		StartFlexibleCenteredBox(Rects.m_bonusWidth);
		// Guarded so that an empty array draws only the OK button.
		if(m_bonusStrings.Length > 0)
		{
			GUILayout.Label(LocalText.Get(m_bonusStrings[0]), GUI.skin.GetStyle(m_bonusHeaderStyle));
			GUILayout.Space(8);
		}
		for(int i = 1; i < m_bonusStrings.Length; i++)
		{
			GUILayout.Label(LocalText.Get(m_bonusStrings[i]), GUI.skin.GetStyle(m_bonusParagraphStyle));
			GUILayout.Space(8);
		}
		if(GUILayout.Button(LocalText.Get(m_okKey)) || m_backKeyDown)
		{
			CurrentMode = SystemGUIMode.MAIN;
		}
		EndFlexibleCenteredBox();
	}
}
