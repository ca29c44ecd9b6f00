/*
 * Spawns one wave of enemies from a ChallengeWaveConfig loaded from Resources, chosen by the
 * tavern's wave index unless forcedWaveConfigIndex overrides it. Entry i of the config's parallel
 * arrays positions, enemyType and enemyLevel describes one unit: positions[i], divided by 100 and
 * multiplied by duration, gives its spawn time, and type and level select the base prefab and a
 * per-faction data asset. Spawned enemies are parented under this object so ResetWave can clear
 * them. The spawner registers itself with StationInjector for its lifetime, and spawning stops
 * once every entry is used or the game manager reports the wave finished.
 */
using UnityEngine;

public class ChallengeConfigurableSpawner : MonoBehaviour {

  public ChallengeWaveConfig waveConfiguration;
  ChallengeGameManager challengeGameManager;
  string factionPrefix;
  GameObject meleePrefab;
  GameObject mountedPrefab;
  GameObject siegePrefab;

  /// <summary>
  /// Index of the next config entry to spawn; GetSpawnType, GetSpawnLevel and GetNextSpawnTime all
  /// read it.
  /// </summary>
  int lastSpawnIndex = 0;

  public float waveSpawnCounter = 0;

  public bool waveSpawnOver {
    // Becomes true once the running wave clock passes the configured duration, independent of how
    // many units have spawned.
    get { return waveSpawnCounter > waveConfiguration.duration; }
  }

  TavernController tavernController;

  public const string CHALLENGE_PREFIX = "Challenge/";
  const string SOLDIER_BASE_PATH = "Challenge/ChallengeEnemySoldierBase";
  const string MOUNTED_BASE_PATH = "Challenge/ChallengeEnemyMountedBase";
  const string SIEGE_PREFIX_PATH = "Challenge/ChallengeEnemySiege";
  const string SOLDIER_DATA_PREFIX = "Challenge/SoldierData/";

  /// <summary>
  /// -1 means use the tavern's challengeWaveIndex.
  /// </summary>
  public static int forcedWaveConfigIndex = -1;

  public const string WAVE_CONFIGURATION_PREFIX = "Challenge/WaveConfig/ChallengeWaveConfig_";

  const string ITALIAN_FOLDER = "Italian/";
  const string GALLIC_FOLDER = "Gaul/";
  const string IBERIAN_FOLDER = "Iberian/";
  const string CARTHAGINIAN_FOLDER = "Carthaginian/";
  const string BASIC_FOLDER = "Basic/";
  const string ADVANCED_FOLDER = "Advanced/";
  const string SOLDIER_NAME = "Soldier";
  const string SOLDIER_SHIELDED_NAME = "ShieldedSoldier";
  const string MOUNTED_NAME = "Mounted";
  const string SIEGE_NAME = "Siege";
  public float zOffset = 0.5f;

  void Awake() {
    // Registering in Awake lets other objects inject the spawner from their Start.
    StationInjector.the.SetObject<ChallengeConfigurableSpawner>(this);

  }

  // Use this for initialization
  void Start() {

    tavernController = StationInjector.the.InjectInstance<TavernController>();
    waveConfiguration = GetWaveConfiguration();
    lastSpawnIndex = 0;
    waveSpawnCounter = 0;
    factionPrefix = GetFactionPrefix();

    challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
    // The game manager learns the unit count before anything spawns.
    challengeGameManager.StartWave(waveConfiguration.unitCount);

    meleePrefab = Resources.Load<GameObject>(SOLDIER_BASE_PATH);
    mountedPrefab = Resources.Load<GameObject>(MOUNTED_BASE_PATH);
    // The siege prefab is per faction, its path suffixed with the enum's numeric value; a faction
    // value of 2 loads "Challenge/ChallengeEnemySiege2".
    siegePrefab = Resources.Load<GameObject>(SIEGE_PREFIX_PATH + (int)waveConfiguration.faction);
  }

  ChallengeWaveConfig GetWaveConfiguration() {
    string path = WAVE_CONFIGURATION_PREFIX
      + (forcedWaveConfigIndex == -1 ? tavernController.challengeWaveIndex : forcedWaveConfigIndex);
    return Resources.Load<ChallengeWaveConfig>(path);
  }

  /// <summary>
  /// Rewinds the clock and index and destroys every spawned child; the game manager's wave state is
  /// not touched here.
  /// </summary>
  public void ResetWave() {
    lastSpawnIndex = 0;
    waveSpawnCounter = 0;

    foreach(Transform child in gameObject.transform) {
      Destroy(child.gameObject);
    }
  }

  string GetFactionPrefix() {
    switch(waveConfiguration.faction) {
      case Faction.Italian:
        return ITALIAN_FOLDER;
      case Faction.Gallic:
        return GALLIC_FOLDER;
      case Faction.Iberian:
        return IBERIAN_FOLDER;
      case Faction.Carthaginian:
        return CARTHAGINIAN_FOLDER;
      default:
        return string.Empty;
    }
  }
  void Update() {
    if(waveConfiguration != null && !challengeGameManager.waveFinished) {
      waveSpawnCounter += Time.deltaTime;

      // Only the current entry is checked and at most one unit spawns per frame, so entries must
      // be ordered by spawn time; several due together come out on consecutive frames.
      if(lastSpawnIndex < waveConfiguration.positions.Length) {
        if(waveSpawnCounter > GetNextSpawnTime()) {
          ChallengeEnemyType spawnType = GetSpawnType();
          ChallengeEnemyData enemyData = GetEnemyFactionData();
          GameObject prefab = GetInstancePrefab(spawnType);
          // Spawned at the spawner's position as a child, then jittered in local Z by up to
          // zOffset either way.
          GameObject instance = Instantiate(prefab, this.transform);
          ChallengeEnemyBehaviour enemyBehaviourScript = instance.GetComponent<ChallengeEnemyBehaviour>();
          enemyBehaviourScript.enemyData = enemyData;
          enemyBehaviourScript.faction = waveConfiguration.faction;
          enemyBehaviourScript.enemyLevel = GetSpawnLevel();
          enemyBehaviourScript.dificulty = waveConfiguration.dificulty;
          // Non-siege units wait 0.4 s before their death sound.
          enemyBehaviourScript.deathDelay = spawnType != ChallengeEnemyType.Siege ? .4f : 0f;
          instance.transform.Translate(0, 0, Random.Range(-zOffset, zOffset));
          // Increment last, because every helper above reads the current entry through
          // lastSpawnIndex.
          lastSpawnIndex++;
        }
      }
    }
  }

  ChallengeEnemyData GetEnemyFactionData() {
    // For a Gallic, Basic, SoldierShield entry this loads
    // "Challenge/SoldierData/Gaul/Basic/ShieldedSoldier"; the as-cast yields null if the asset is
    // missing or another type.
    return Resources.Load(
        SOLDIER_DATA_PREFIX
        + factionPrefix
        + GetUnitLevelPath()
        + GetUnitNamePath()
      ) as ChallengeEnemyData;
  }

  string GetUnitLevelPath() {
    switch(GetSpawnLevel()) {
      case ChallengeEnemyLevel.Basic:
        return BASIC_FOLDER;
      case ChallengeEnemyLevel.Advanced:
        return ADVANCED_FOLDER;
      default:
        return string.Empty;
    }
  }

  string GetUnitNamePath() {
    switch(GetSpawnType()) {
      case ChallengeEnemyType.Soldier:
        return SOLDIER_NAME;
      case ChallengeEnemyType.SoldierShield:
        return SOLDIER_SHIELDED_NAME;
      case ChallengeEnemyType.Mounted:
        return MOUNTED_NAME;
      case ChallengeEnemyType.Siege:
        return SIEGE_NAME;
      default:
        return string.Empty;
    }
  }

  GameObject GetInstancePrefab(ChallengeEnemyType spawnType) {
    switch(spawnType) {
      case ChallengeEnemyType.Soldier:
        return meleePrefab;
      case ChallengeEnemyType.SoldierShield:
        // Plain and shielded soldiers share one base prefab and differ only through their data
        // asset.
        return meleePrefab;
      case ChallengeEnemyType.Mounted:
        return mountedPrefab;
      case ChallengeEnemyType.Siege:
        return siegePrefab;
      default:
        return null;
    }
  }

  ChallengeEnemyType GetSpawnType() {
    return waveConfiguration.enemyType[lastSpawnIndex];
  }

  ChallengeEnemyLevel GetSpawnLevel() {
    return waveConfiguration.enemyLevel[lastSpawnIndex];
  }

  float GetNextSpawnTime() {
    // Seconds since wave start at which the current entry is due.
    return waveConfiguration.positions[lastSpawnIndex] / 100 * waveConfiguration.duration;
  }

  void OnDestroy() {
    // Unregisters so the injector no longer hands out this destroyed spawner.
    StationInjector.the.RemoveObject<ChallengeConfigurableSpawner>();
  }
}
