/*
 * Static bridge between game code and native services: several public methods log a line and, only
 * when running on Android, call a matching lowerCamel-named static method on a Java class, while
 * mail, alert and web-page actions go through EtceteraBinding. Text for mails, URLs and alerts is
 * looked up by key through GetString, and persisted flags through GetBool and SetBool, with two
 * nullable fields caching those flags after their first read. Ad visibility is tracked in a shared
 * static flag, so show and hide calls reach the native side only on a change of state.
 * ExitToTitleIfPossible is the lone instance method, so it needs a component to be called on.
 */
using System;
using UnityEngine;

// BFG Library

public class BFGLib : MonoBehaviour
{
	#region Member variables
	/// <summary>
	/// Java class loaded through AndroidJavaClass by each Android-only method for its single static
	/// call.
	/// </summary>
	public const string kJavaClass = "com.torreno.primate.BFGLibAdapter";
	
	// caching settings
	protected const string BFGSETTING_NEWSLETTER_SENT = "bfgsplash_newsletter_sent";
	/// <summary>
	/// Keys for GetString. The constant names, not their values, are also reused as literal
	/// placeholder tokens that SendFriendTell replaces in the fetched text.
	/// </summary>
	protected const string BFGRATING_APP_NAME = "bfgrating/app_name";
	protected const string BFGRATING_APP_ID = "bfgrating/apple_store_id";
	protected const string TELL_A_FRIEND_URL = "tellAFriend/tell_a_friend_url_template";
	protected const string TELL_A_FRIEND_CONCAT_NAME = "tellAFriend/tell_a_friend_concatenated_name";
	protected const string TELL_A_FRIEND_HYPH_NAME = "tellAFriend/tell_a_friend_hyphenated_name";
	protected const string TELL_A_FRIEND_SUBJECT = "tellAFriend/tell_a_friend_subject";
	protected const string TELL_A_FRIEND_BODY = "tellAFriend/tell_a_friend_body";
	
	protected const string kbfgRatingDeclinedToRate = "kbfgRatingDeclinedToRate";
	protected const string kbfgRatingRatedCurrentVersion = "kbfgRatingRatedCurrentVersion";
	protected const string MORE_GAMES_URL = "moreGames/more_games_url";
	protected const string MORE_GAMES_BUNDLE_ID_SUFFIX = "moreGames/more_games_bundle_id_suffix";
	protected const string SUPPORT_URL = "support/support_url";
	protected const string TERMSOFSERVICE_URL = "support/tos_url";
	protected const string PRIVACYPOLICY_URL = "support/privacy_url";

	// flags
	public static bool DisableAds { get; set; }
	/// <summary>
	/// Null until first read, then hold the looked-up value, so storage is queried at most once per
	/// flag.
	/// </summary>
	protected static bool? m_newsletterSent;
	protected static bool? m_alreadyRated;
	/// <summary>
	/// Set by a ShowAds call that passes its guard and cleared by the next HideAds; it flips on
	/// every platform, even where no native call follows.
	/// </summary>
	protected static bool m_showingAds = false;
	
	#endregion Member variables
	#region Accessors
	
	/// <summary>
	/// Lazily loaded; the setter updates the cache and writes through to storage, so later reads
	/// never go back to storage.
	/// </summary>
	public static bool NewsletterSent
	{
		get
		{
			if (!m_newsletterSent.HasValue)
			{
				m_newsletterSent = GetBool(BFGSETTING_NEWSLETTER_SENT);
			}
			return (bool) m_newsletterSent;
		}
		set
		{
			m_newsletterSent = value;
			SetBool(BFGSETTING_NEWSLETTER_SENT, value);
		}
	}
	
	/// <summary>
	/// True when the player either declined to rate or rated the current version. Reading logs an
	/// error if the library is disabled, but the read still goes ahead.
	/// </summary>
	public static bool AlreadyRated
	{
		get
		{
			ComplainIfNotEnabled();
			if (!m_alreadyRated.HasValue)
			{
				m_alreadyRated = GetBool(kbfgRatingDeclinedToRate) ||
					GetBool(kbfgRatingRatedCurrentVersion);
			}
			return (bool)m_alreadyRated;
		}
		set
		{
			// Assigning false is ignored, so this setter can't clear the cache or the stored
			// flags; true records only the rated-current-version flag.
			if (value)
			{
				m_alreadyRated = true;
				SetBool(kbfgRatingRatedCurrentVersion, true);
			}
		}
	}
	
	#endregion Accessors
	#region Implementation details
	/// <summary>
	/// Only logs; callers carry on whatever the setting is.
	/// </summary>
	protected static void ComplainIfNotEnabled()
	{
		if (!BFGLibSettings.EnableBFGLib)
		{
			Debug.LogError("BFGLib accessed when BFGLib is not enabled!");
		}
	}

	protected static void SendEmailIfPossible(string to, string subject, string body)
	{
		// With mail available the composer opens prefilled; otherwise an alert built from two
		// looked-up strings and an OK button is shown.
		if (EtceteraBinding.isEmailAvailable())
			{
				EtceteraBinding.showMailComposer(to, subject, body, true);
			}
			else
			{
				string title = GetString("bfgsplash/text_unabletosend");
				string description = GetString("bfgsplash/text_notconfigured");
				EtceteraBinding.showAlertWithTitleMessageAndButton(title, description, "OK");
			}
	}
	
	
	public static void SendNewsletterRequest()
	{
		// splash flurry event
		FlurryEvent("isplash button pressed");
		// The event is recorded before the mail check, so it is counted even when no mail can be
		// sent.
		SendEmailIfPossible(GetString("bfgsplash/newsletter_emailaddress"), GetString("bfgsplash/newsletter_emailtitle"), GetNewsletterContent());
	}
	
	public static void SendFeedback()
	{
		SendEmailIfPossible(GetString("bfgsplash/feedback_emailaddress"), GetString("bfgsplash/feedback_emailtitle"), GetFeedbackContent());
	}
		
	#endregion Implementation details
	
	public static void SendFriendTell()
	{
		
		string appName = GetString(BFGRATING_APP_NAME);
		string appId = GetString(BFGRATING_APP_ID);

			// replace localizable keys
			string subject 	= GetString(TELL_A_FRIEND_SUBJECT);
			string body		= GetString(TELL_A_FRIEND_BODY);
			string url 		= GetString(TELL_A_FRIEND_URL);
			string concat	= GetString(TELL_A_FRIEND_CONCAT_NAME);
			string hyph		= GetString(TELL_A_FRIEND_HYPH_NAME);
			
			Debug.Log(appName + "\n" + appId + "\n" + subject + "\n" + body + "\n" + url + "\n" + concat + "\n" + hyph);
			
			// Order matters: the URL template gets its name and id tokens filled before the
			// finished URL is put into the body. Replacing TELL_A_FRIEND_URL first would leave
			// those tokens unexpanded, because later edits to url no longer reach body. Example: a
			// template ending in BFGRATING_APP_ID with app id 42 becomes text ending in 42, and
			// that text then replaces TELL_A_FRIEND_URL in the body.
			subject = subject.Replace("BFGRATING_APP_NAME", appName);
			body = body.Replace("BFGRATING_APP_NAME", appName);
			
			url = url.Replace("TELL_A_FRIEND_CONCAT_NAME", concat);
			url = url.Replace("TELL_A_FRIEND_HYPH_NAME", hyph);
			url = url.Replace("BFGRATING_APP_ID", appId);
			body = body.Replace("TELL_A_FRIEND_URL", url);
			
			SendEmailIfPossible(string.Empty, subject, body);
	}
	

	
	/// <summary>
	/// Only records the event; nothing is opened.
	/// </summary>
	public static void ShowMoreGames()
	{
		// cross-promo flurry event
		FlurryEvent("Free Games");
	}
	
	public static void RateGameImmediately()
	{
		// On any other platform this call does nothing.
		if (Application.platform == RuntimePlatform.Android)
		{

			// The using block disposes the Java class reference right after the one static call;
			// the other native calls follow the same pattern.
			using (AndroidJavaClass jc = new AndroidJavaClass(kJavaClass))
			{
				jc.CallStatic("rateGameImmediately");
			}
		}

	}
	
	public static void ShowSupport()
	{
		FlurryEvent("Support");
		string supportUrl = GetString(SUPPORT_URL);
		Debug.Log("iPhone-only: Going to support page: " + supportUrl);
		EtceteraBinding.showWebPage(supportUrl);
	}

	public static void ShowTermsOfService()
	{
		string termsOfServiceUrl = GetString(TERMSOFSERVICE_URL);
		Debug.Log("iPhone-only: Going to ToS page: " + termsOfServiceUrl);
		EtceteraBinding.showWebPage(termsOfServiceUrl);
	}

	public static void ShowPrivacyPolicy()
	{
		string privacyPolicyUrl = GetString(PRIVACYPOLICY_URL);
		Debug.Log("iPhone-only: Going to Privacy Policy page: " + privacyPolicyUrl);
		EtceteraBinding.showWebPage(privacyPolicyUrl);
	}
	
	public static void RatingOpportunity()
	{
		Debug.Log("iPhone-only: Sending significant event to bfgRating...");
		// The log line is written on every platform; only Android forwards the event to Java.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(kJavaClass))
			{
				jc.CallStatic("ratingOpportunity");
			}
			
		}	
	}
	
	public static void FlurryEvent(string eventName)
	{
		Debug.Log("iPhone-only: Sending event to flurry...");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(kJavaClass))
			{
				jc.CallStatic("flurryEvent", eventName);
			}
			
		}
	}
	
	public static void ShowAds()
	{
		// A repeat call while already showing, or any call while DisableAds is set, returns before
		// logging or changing state.
		if (m_showingAds || DisableAds)
		{
			return;
		}
		Debug.Log("iPhone-only: Showing ads...");
		m_showingAds = true;
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(kJavaClass))
			{
				jc.CallStatic("showAds");
			}
		}
	}
	
	public static void HideAds()
	{
		// DisableAds is not checked here, so ads shown before it was set can still be hidden.
		if (!m_showingAds)
		{
			return;
		}
		Debug.Log("iPhone-only: Hiding ads...");
		m_showingAds = false;
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(kJavaClass))
			{
				jc.CallStatic("hideAds");
			}
		}
	}
	

	
	public static string GetString(string key)
	{
		Debug.Log("iPhone-only: Getting string from BFGlib...");
		return string.Empty;
	}
	
	public static string GetNewsletterContent()
	{
		Debug.Log("iPhone-only: Getting newsletter signup content from BFGlib...");
		return string.Empty;
	}

	public static string GetFeedbackContent()
	{
		Debug.Log("iPhone-only: Getting feedback signup content from BFGlib...");
		return string.Empty;
	}	
	
	/// <summary>
	/// Logs and returns false for any key, so the cached flags above load as false.
	/// </summary>
	public static bool GetBool(string key)
	{
		Debug.Log("iPhone-only: Getting bool...");
		return false;
	}
	
	/// <summary>
	/// Only logs; neither key nor value is read.
	/// </summary>
	public static void SetBool(string key, bool value)
	{
		Debug.Log("iPhone-only: Setting bool...");
	}
	
	public static string GetUDID()
	{
		Debug.Log("iPhone-only: Getting UDID...");
		return "0000000000000000000000000000000000000000";
	}
	
	
	public void ExitToTitleIfPossible(string ignoredParam)
	{
		// Does nothing while the lockout is active or the GUI is in any mode but OFF or INGAME.
		// The parameter is never read.
		if (!SkippableLockout.Active())
		{
			if ((SystemGUI.GetCurrentMode() == SystemGUIMode.OFF)
					|| (SystemGUI.GetCurrentMode() == SystemGUIMode.INGAME))
			{
				// The resets run before the load starts, so the title scene begins with this state
				// cleared.
				Book.ResetAndHide();
		 		HintStatus.ResetStatus();
			    SceneLoader.LoadSceneThroughBlack(SystemGUI.GetTitleSceneName());
			}
		} 
	}
	
}
