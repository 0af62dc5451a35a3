/*
 * Shows the hint chosen earlier through the static HintMenuSetup.Setup, then on OK fades out and
 * loads the scene stored with that hint.
 */
using UnityEngine;

public class HintMenuManager : MonoBehaviour
{
    public Animator _animator;

    public GameObject _lateSolorSwitchHint;
    public GameObject _speedUpPickupsHint;

    void Awake()
    {
        Check.Null(_animator);

        Check.Null(_lateSolorSwitchHint);
        Check.Null(_speedUpPickupsHint);
    }

    void Start()
    {
        // A hint of None activates neither object.
        if (Singleton<HintMenuSetup>.Instance.Hint == HintsManager.HintsEnum.SpeedUpPickups)
        {
            _speedUpPickupsHint.SetActive(true);
        }
        else if (Singleton<HintMenuSetup>.Instance.Hint == HintsManager.HintsEnum.LateColorSwitch)
        {
            _lateSolorSwitchHint.SetActive(true);
        }

        // Advances the animator by 0.01 s at once instead of waiting for its first regular update.
        _animator.Update(0.01f);
    }

    public void OkButtonPressed()
    {
        _animator.SetTrigger("FadeOut");
        StartCoroutine(GameScenesManager.LoadSceneAfterDelay(Singleton<HintMenuSetup>.Instance.NextSceneName, 0.4f));
    }
}

public class HintMenuSetup : Singleton<HintMenuSetup>
{
    /// <summary>
    /// These fields are static, so the values from Setup last until the hint scene reads them
    /// through the instance properties.
    /// </summary>
    private static HintsManager.HintsEnum _hint;
    private static string _nextSceneName;

    public HintsManager.HintsEnum Hint => _hint;

    public string NextSceneName => _nextSceneName;

    public static void Setup(HintsManager.HintsEnum hint, string nextSceneName)
    {
        _hint = hint;
        _nextSceneName = nextSceneName;
    }
}
