/*
 * Static game definition assets: a game holds worlds, a world holds levels, and each level stores
 * its scene, identifiers, tutorial flag, unlock requirement and medal time limits. The game and
 * world types add counts summed over their children, computed again on each read.
 */
using UnityEngine;

[System.Serializable]
public class LevelStaticData : ScriptableObject {
  #region Public Methods
  /// <summary>
  /// Limits are inclusive and assume gold is at most silver: with gold 30 and silver 40, a time of
  /// 30 gives Gold, 35 gives Silver and 40.1 gives Bronze.
  /// </summary>
  public Medal.MedalTypeEnum MedalTypeForTime(float time) {
    if (time <= _timeForGoldMedal) {
      return Medal.MedalTypeEnum.Gold;
    } else if (time <= _timeForSilverMedal) {
      return Medal.MedalTypeEnum.Silver;
    } else {
      return Medal.MedalTypeEnum.Bronze;
    }
  }

  /// <summary>
  /// Returns the limit of the next better medal, or 0 once gold is reached: with gold 30 and silver
  /// 40, 35 gives 30 and 45 gives 40.
  /// </summary>
  public float NextMedalTimeForTime(float time) {
    if (time <= _timeForGoldMedal) {
      return 0f;
    } else if (time <= _timeForSilverMedal) {
      return _timeForGoldMedal;
    } else {
      return _timeForSilverMedal;
    }
  }
  #endregion

  #region Public Properties
  public string LevelID {
    get {
      return _levelID;
    }
  }

  public string SceneName {
    get {
      return _sceneName;
    }
  }

  public bool IsTutorial {
    get {
      return _isTutorial;
    }
  }

  public float TimeForGoldMedal {
    get {
      return _timeForGoldMedal;
    }
  }

  public float TimeForSilverMedal {
    get {
      return _timeForSilverMedal;
    }
  }

  public int ChameleonsToUnlock {
    get {
      return _chameleonsToUnlock;
    }
  }

  public string LeaderboardID {
    get {
      return _leaderboardID;
    }
  }

  public string AndroidLeaderboardID {
    get {
      return _androidLeaderboardID;
    }
  }
  #endregion

  #region Private Variables
  [SerializeField]
  private string _sceneName;
  [SerializeField]
  private string _levelID;
  [SerializeField]
  private bool _isTutorial;
  [SerializeField]
  private float _timeForGoldMedal;
  [SerializeField]
  private float _timeForSilverMedal;
  [SerializeField]
  private int _chameleonsToUnlock;
  [SerializeField]
  private string _leaderboardID;
  [SerializeField]
  private string _androidLeaderboardID;
  #endregion
}

[System.Serializable]
public class WorldStaticData : ScriptableObject {

  #region Public Properties
  public LevelStaticData[] Levels {
    get {
      return _levels;
    }
  }

  public string Name {
    get {
      return _name;
    }
  }

  public int NumberOfLevels {
    get {
      return _levels.Length;
    }
  }

  /// <summary>
  /// Counts the levels flagged as tutorial by walking the whole array on each call.
  /// </summary>
  public int NumberOfTutorialLevels {
    get {
      int count = 0;
      for (int i = 0; i < _levels.Length; i++) {
        if (_levels[i].IsTutorial) {
          count++;
        }
      }
      return count;
    }
  }
  #endregion

  #region Private Variables
  [Header("World")]
  [SerializeField]
  private string _name;
  [SerializeField]
  private LevelStaticData[] _levels;
  #endregion
}

[System.Serializable]
public class GameStaticData : ScriptableObject {
  #region Public Properties
  public string Version {
    get {
      return _version;
    }
  }

  public WorldStaticData[] Worlds {
    get {
      return _worlds;
    }
  }

  /// <summary>
  /// Sums the tutorial count of each world.
  /// </summary>
  public int NumberOfTutorialLevels {
    get {
      int tutorialLevels = 0;
      for (int i = 0; i < _worlds.Length; i++) {
        tutorialLevels += _worlds[i].NumberOfTutorialLevels;
      }
      return tutorialLevels;
    }
  }

  /// <summary>
  /// Total level count across all worlds, tutorial levels included.
  /// </summary>
  public int NumberOfAllLevels {
    get {
      int allLevels = 0;
      for (int i = 0; i < _worlds.Length; i++) {
        allLevels += _worlds[i].Levels.Length;
      }
      return allLevels;
    }
  }
  #endregion

  #region Private Variables
  [SerializeField]
  private WorldStaticData[] _worlds;

  [SerializeField]
  private string _version = "1.0";
  #endregion
}
