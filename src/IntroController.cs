/*
 * Caps the frame rate at 60, calls TouchInstance on the replay recording singleton and waits 2 s.
 * It then opens the main menu, except on the first launch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroController : MonoBehaviour
{
    private const string kFirstStartKey = "FirstGameStart";

    IEnumerator Start()
    {
        Application.targetFrameRate = 60;
        PersistentSingleton<ReplayRecordingManager>.TouchInstance();
        yield return new WaitForSeconds(2);

        if (PlayerPrefs.HasKey(kFirstStartKey))
        {
            SceneManager.LoadScene("MainMenu");
            yield break;
        }

        // The key is saved before loading, so only the first launch goes straight to world 0,
        // level 0.
        PlayerPrefs.SetInt(kFirstStartKey, 1);
        MainGameSetup.Setup(0, 0);
        SceneManager.LoadScene(PersistentSingleton<GameDataManager>.Instance.LevelStaticData(0, 0).SceneName);
    }
}
