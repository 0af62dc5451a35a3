/*
 * Keeps Google Play Games sign-in in line with a USE_GOOGLE_PLAY preference and starts an
 * analytics session once. Sign-in result events update the preference and send messages to menu
 * objects found by name. Start hooks these events and quitting unhooks them.
 */
using UnityEngine;

public class GooglePlayManager : PersistentSingleton<GooglePlayManager> {

  #region Public Methods
  public void EnsureAuthentication() {
    ensureFlurryStarted();

    // A missing preference reads as 1, so sign-in is attempted until it fails or the user signs
    // out.
    int shouldUseGooglePlay = PlayerPrefs.GetInt("USE_GOOGLE_PLAY", 1);

    if (shouldUseGooglePlay == 1 && !Prime31.PlayGameServices.isSignedIn()) {
      Prime31.PlayGameServices.authenticate();
    }
  }


  /// <summary>
  /// Sets the preference first so that the check in EnsureAuthentication passes.
  /// </summary>
  public void ForceAuthentication() {
    PlayerPrefs.SetInt("USE_GOOGLE_PLAY", 1);
    EnsureAuthentication();
  }

  public void ForceSignout() {
    PlayerPrefs.SetInt("USE_GOOGLE_PLAY", 0);
    Prime31.PlayGameServices.signOut();
  }
  #endregion

  #region MonoBehaviours
  private void Start() {
    Prime31.GPGManager.authenticationFailedEvent += authenticationFailed;
    Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceeded;
    Prime31.GPGManager.userSignedOutEvent += userSignedOut;
  }

  private void OnApplicationQuit() {
    Prime31.GPGManager.authenticationFailedEvent -= authenticationFailed;
    Prime31.GPGManager.authenticationSucceededEvent -= authenticationSucceeded;
    Prime31.GPGManager.userSignedOutEvent -= userSignedOut;
  }
  #endregion

  #region Private Methods
  private void ensureFlurryStarted() {
    // The flag limits the session start to once per instance.
    if (!flurryStarted) {
      Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
      flurryStarted = true;
    }
  }

  #region Event Handlers
  private void authenticationSucceeded(string userId) {
    PlayerPrefs.SetInt("USE_GOOGLE_PLAY", 1);
    // Find returns null when no active object has that name; BroadcastMessage reaches the object
    // and all its children.
    GameObject mainMenu = GameObject.Find("MainMenu");
    if (mainMenu != null) {
      mainMenu.BroadcastMessage("ActivateGamecenterButton");
    }
  }

  private void authenticationFailed(string error) {
    Debug.Log("[Zalmevel] Authentication failed: " + error);
    PlayerPrefs.SetInt("USE_GOOGLE_PLAY", 0);
    GameObject mainGO = GameObject.Find("Main");
    if (mainGO != null) {
      mainGO.BroadcastMessage("UncheckGooglePlay");
    }
  }

  private void userSignedOut() {
    PlayerPrefs.SetInt("USE_GOOGLE_PLAY", 0);
    GameObject mainMenu = GameObject.Find("MainMenu");
    if (mainMenu != null) {
      mainMenu.BroadcastMessage("DeactivateGamecenterButton");
    }
  }
  #endregion
  #endregion

  #region Private Variables
  private bool flurryStarted = false;
  #endregion
}
