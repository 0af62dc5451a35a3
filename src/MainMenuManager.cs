/*
 * Runs the main menu: start and submit lead to level selection, settings opens its scene, and back
 * quits the application. Awake and Start each request Play Games sign-in and enable the
 * achievements button when signed in. Start also sets the button from the GameCenterManager flag
 * first, sets the alert dialog theme from the Android SDK level, opens analytics and news
 * sessions, and plays the menu transition sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using HMiOSUnityKit;
using Prime31;

public class MainMenuManager : MonoBehaviour, IEventSystemHandler, ISubmitHandler
{
	[SerializeField]
	private Animator 			_animator;
	private const string 		kOutroTriggerID = "Outro";
	
	// Game Center UI Elements
	[SerializeField]
	private Button	_gameCenterButton;
	
	// Everyplay
	[SerializeField]
	private Button _everyplayButton;
    bool tokenSent = false;
    /// <summary>
    /// Set at the end of the session start-up in Start; as an instance field it begins false for
    /// each new menu.
    /// </summary>
    private bool androidInitialized;

/////////////////////
// Unity functions //
/////////////////////

	void Awake()
	{
		Check.Null(_animator);
		Check.Null(_gameCenterButton);
		Check.Null(_everyplayButton);
		
		PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();
	
		if(PlayGameServices.isSignedIn())
		{
			_gameCenterButton.interactable = true;
		}
	}
	
	void Start()
	{
		// Set from the GameCenterManager flag here; the sign-in check below can enable it again.
		_gameCenterButton.interactable = PersistentSingleton<GameCenterManager>.Instance.IsLocalPlayerAuthenticated;

		SetPrimeStyle();

		if (!androidInitialized)
		{
			FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
			PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();
			if(PlayGameServices.isSignedIn())
			{
				_gameCenterButton.interactable = true;
			}
			NoodleNewsClient.StartSession("google");
			StartCoroutine(ShowNoodleNewsCreative());
			androidInitialized = true;
		}

		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
	}

    public void SetPrimeStyle()
    {
        int currentSDK = 0;
        // Reads android.os.Build.VERSION.SDK_INT through JNI, and the using block disposes the
        // Java class handle.
        using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            currentSDK = version.GetStatic<int>("SDK_INT");
        }

        int theme = 4; // Device default
        // On SDK 21 or later a different theme id replaces the default.
        if (currentSDK >= 21)
            theme = 16974545;

        EtceteraAndroid.setAlertDialogTheme(theme);
    }

    private IEnumerator CheckNotifications()
    {
        yield return null;
    }

    private IEnumerator ShowNoodleNewsCreative()
    {
        // Waits a second, then shows a push campaign, and falls back to a creative only if none
        // was shown.
        yield return new WaitForSeconds(1);
        bool didShowPush = NoodleNewsClient.ShowPushCampaign();

        if (!didShowPush)
        {
            NoodleNewsClient.ShowCreative();
        }
    }
	
/////////////////////
// Event Functions //
/////////////////////
	
	void OnDestroy()
	{
		
	}
	
///////////////////////
// Private Functions //
///////////////////////

	private void GoToLevelSelectionMenu()
	{
		_animator.SetTrigger(kOutroTriggerID);
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		// Must be set before the transition, because LevelSelectionManager.Start reads these
		// values for its intro and starting page.
		LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, PersistentSingleton<GameDataManager>.Instance.LastPlayedWorldNumForCurrentPlayer, 
		                          PersistentSingleton<GameDataManager>.Instance.LastPlayedLevelNumForCurrentPlayer);
		
		StartCoroutine(GameScenesManager.TransitionToScene("LevelSelection", 0.4f));
	}

/////////////////////////////////
// ISubmitHandler Implentation //
/////////////////////////////////
	
	public void OnSubmit(BaseEventData eventData)
	{
		GoToLevelSelectionMenu();
	}

////////////////////////
// Touch Event Handler//
////////////////////////
	
	public void StartButtonPressed()
	{
		GoToLevelSelectionMenu();
	}
	
	public void SettingsButtonPressed()
	{
		_animator.SetTrigger(kOutroTriggerID);
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		StartCoroutine(GameScenesManager.TransitionToScene("Settings", 0.4f));
	}
	
	public void GameCenterButtonPressed()
	{		
		PlayGameServices.showAchievements();
	}

	public void EveryplayButtonPressed()
	{
	}
	
///////////////////////
// Moblie Back Button//
///////////////////////
	
	void Update() 
	{
		// Back on the main menu exits the application directly.
		if(Input.GetButtonDown("Cancel"))
		{
			Application.Quit();
        }
    }

/////////////////////
// Google Play
////////////////////

    public void ActivateGamecenterButton()
    {
        _gameCenterButton.interactable = true;
    }

    public void DeactivateGamecenterButton()
    {
        _gameCenterButton.interactable = false;
    }
}
