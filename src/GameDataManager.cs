/*
 * Holds the game's static level data, loaded from Resources, and the player's progress, read from
 * and written to a binary file in the persistent data path. Awake loads both, falling back to
 * empty progress when the file is missing or can't be read. Progress is saved when the app pauses
 * or quits, and ResetProgress wipes it. The remaining methods route reads and writes to the
 * current player's world and level records, each kept in a real and a presented form.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Takes care of saving and loading all in-game data
/// as well as player progress.
/// </summary>
public class GameDataManager : PersistentSingleton<GameDataManager> {
  #region Static Methods
  /// <summary>
  /// Combines two records by taking the best of each: objectives are ORed, progress is the maximum,
  /// and the level counts as finished if either is. Time comes only from finished records, e.g. 52
  /// and 48 both finished give 48, only data1 finished at 60 gives 60, and neither finished gives
  /// 0.
  /// </summary>
  public static LevelDynamicData MergeLevelDynamicData(LevelDynamicData data0, LevelDynamicData data1) {
    bool coins = data0.Objective(LevelDynamicData.ObjectiveEnum.Coins) || data1.Objective(LevelDynamicData.ObjectiveEnum.Coins);
    bool crystals = data0.Objective(LevelDynamicData.ObjectiveEnum.Crystals) || data1.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
    bool noColorSwitch = data0.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) || data1.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);
    float time = 0f;
    if (data0.IsFinished && data1.IsFinished) {
      time = Mathf.Min(data0.Time, data1.Time);
    } else if (data0.IsFinished && !data1.IsFinished) {
      time = data0.Time;
    } else if (data1.IsFinished) {
      time = data1.Time;
    }
    float progress = Math.Max(data0.Progress, data1.Progress);
    bool isFinished = data0.IsFinished || data1.IsFinished;
    return new LevelDynamicData(isFinished, progress, coins, crystals, noColorSwitch, time);
  }
  #endregion

  #region Properties
  public GameStaticData GameStaticData {
    get {
      return _gameStaticData;
    }
  }

  public GameDynamicData GameDynamicData {
    get {
      return _gameDynamicData;
    }
  }

  public int LastPlayedLevelNumForCurrentPlayer {
    get {
      return _gameDynamicData.CurrentPlayerData.LastPlayedLevelNum;
    }
  }

  public int LastPlayedWorldNumForCurrentPlayer {
    get {
      return _gameDynamicData.CurrentPlayerData.LastPlayedWorldNum;
    }
  }
  #endregion

  #region MonoBehaviours
  private void Awake() {
    _gameStaticData = (GameStaticData)(Resources.Load(kGameStaticDataFileName));
    Check.Null(_gameStaticData);
    // Null covers both a missing file and a file that failed to deserialize.
    _gameDynamicData = LoadGameDynamicData();
    if (_gameDynamicData == null) {
      _gameDynamicData = new GameDynamicData();
    }
  }
  #endregion

  #region Event Handling
  /// <summary>
  /// Saves only when pausing, not when resuming.
  /// </summary>
  private void OnApplicationPause(bool pauseStatus) {
    if (pauseStatus) {
      SaveGameDynamicData(_gameDynamicData);
    }
  }

  void OnApplicationQuit() {
    SaveGameDynamicData(_gameDynamicData);
  }
  #endregion

  #region Public Methods
  public LevelDynamicData LevelDynamicDataForCurrentPlayer(int worldNum, int levelNum) {
    return _gameDynamicData.CurrentPlayerData.WorldData(worldNum).LevelData(levelNum);
  }

  public LevelDynamicData PresentedLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum) {
    return _gameDynamicData.CurrentPlayerData.WorldData(worldNum).PresentedLevelData(levelNum);
  }

  public WorldDynamicData WorldDynamicDataForCurrentPlayer(int worldNum) {
    return _gameDynamicData.CurrentPlayerData.WorldData(worldNum);
  }

  /// <summary>
  /// Indexes straight into the arrays, so out-of-range numbers throw.
  /// </summary>
  public LevelStaticData LevelStaticData(int worlNum, int levelNum) {
    return _gameStaticData.Worlds[worlNum].Levels[levelNum];
  }

  public void SetLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum, LevelDynamicData data) {
    _gameDynamicData.CurrentPlayerData.WorldData(worldNum).SetLevelData(levelNum, data);
  }

  public void SetPresentedLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum, LevelDynamicData data) {
    _gameDynamicData.CurrentPlayerData.WorldData(worldNum).SetPresentedLevelData(levelNum, data);
  }

  public void SetLastPlayedLevelForCurrentPlayer(int worldNum, int levelNum) {
    _gameDynamicData.CurrentPlayerData.SetLastPlayedLevel(worldNum, levelNum);
  }

  /// <summary>
  /// File.Delete does nothing when the file is absent; the fresh in-memory data is what the next
  /// pause or quit will save.
  /// </summary>
  public void ResetProgress() {
    string filePath = Application.persistentDataPath + "/" + kGameDynamicDataFileName;
    File.Delete(filePath);
    _gameDynamicData = new GameDynamicData();
  }
  #endregion

  #region Private Methods
  /// <summary>
  /// File.Create overwrites any existing save with the newly serialized data.
  /// </summary>
  private static void SaveGameDynamicData(GameDynamicData gameDynamicData) {
    string filePath = Application.persistentDataPath + "/" + kGameDynamicDataFileName;
    BinaryFormatter binaryFormatter = new BinaryFormatter();
    FileStream fileStream = File.Create(filePath);
    binaryFormatter.Serialize(fileStream, gameDynamicData);
    fileStream.Close();
  }

  private static GameDynamicData LoadGameDynamicData() {
    string filePath = Application.persistentDataPath + "/" + kGameDynamicDataFileName;
    if (!File.Exists(filePath)) {
      return null;
    }
    GameDynamicData gameDynamicData = null;
    BinaryFormatter binaryFormatter = new BinaryFormatter();
    // Any read or cast failure gives null, which Awake turns into new empty data.
    try {
      using (FileStream fileStream = File.Open(filePath, FileMode.Open)) {
        gameDynamicData = (GameDynamicData)binaryFormatter.Deserialize(fileStream);
      }
    } catch {
      gameDynamicData = null;
    }
    return gameDynamicData;
  }
  #endregion

  #region Private Variables
  private const string kGameStaticDataFileName = "GameStaticData";
  private const string kGameDynamicDataFileName = "GameDynamicData.dat";
  private GameStaticData _gameStaticData;
  private GameDynamicData _gameDynamicData;
  #endregion
}
