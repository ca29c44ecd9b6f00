/*
 * Holds one enemy city setup in static fields shared by all code, filled in whole by one of two
 * setters: an invasion setup or a defend-colony setup. Each setter writes only its own fields.
 * CityDifficultyIndex and the army arrays keep their earlier values after
 * SetConfigurationInvasion, and CityCostIndex, the pre-soldier arrays and the plain soldier fields
 * keep theirs after SetConfigurationDefendColony. Before any setter runs, numbers read 0, flags
 * read false and arrays are null.
 */
using UnityEngine;

public static class EnemyPrefsController {

    /// <summary>
    /// Level, pricing and difficulty indexes plus terrain and faction for the city; CityCostIndex
    /// is written only by the invasion setter and CityDifficultyIndex only by the defend-colony
    /// setter.
    /// </summary>
    public static int LevelIndex;
    public static int CityCostIndex;
    public static int CityDifficultyIndex;
    public static CityTerrain TerrainSelected;
    public static Faction FactionSelected;

    public static int WallLvl;
    public static int WallSkin;

    public static int TowerLvl;
    public static int TowerAmmoBigLvl;
    public static int TowerAmmoSmallLvl;
    /// <summary>
    /// Array fields hold the caller's array references, not copies, so a caller that later edits
    /// its array changes what is read here.
    /// </summary>
    public static TowerAmmoType[] TowerAmmo;

    public static int CatapultLvl;
    public static int CatapultAmmoBigLvl;
    public static int CatapultAmmoSmallLvl;
    public static CatapultAmmoType[] CatapultAmmo;

    /// <summary>
    /// Archer settings: a second-level flag, a count and a level.
    /// </summary>
    public static bool AreArchersSecondLevel;
    public static int ArchersAmount;
    public static int ArchersLvl;

    public static int AllSoldiersStrengthIndex;

    /// <summary>
    /// Pre-soldier settings, written only by SetConfigurationInvasion.
    /// </summary>
    public static bool[] ArePreSoldiersSecondLevel;
    public static int[] PreSoldiersPerCohort;
    public static UnitType[] PreSoldiersPreSpawn;

    /// <summary>
    /// Single soldier setup, written only by SetConfigurationInvasion; SoldiersSpawnTime is the
    /// only float setting.
    /// </summary>
    public static bool AreSoldiersSecondLevel;
    public static int SoldiersPerCohort;
    public static float SoldiersSpawnTime;

    /// <summary>
    /// Army soldier settings, written only by SetConfigurationDefendColony.
    /// </summary>
    public static bool[] AreArmySoldiersSecondLevel;
    public static int[] ArmySoldiersPerCohort;
    public static UnitType[] ArmySoldiers;

    /// <summary>
    /// Takes no city difficulty index; costIndex is stored as CityCostIndex instead.
    /// </summary>
    public static void SetConfigurationInvasion(int levelIndex, int costIndex, CityTerrain terrainSelected, Faction factionSelected,
        int wallLvl, int wallSkin, int towerLvl, int towerAmmoBigLvl, int towerAmmoSmallLvl, TowerAmmoType[] towerAmmo,
        int catapultLvl, int catapultAmmoBigLvl, int catapultAmmoSmallLvl, CatapultAmmoType[] catapultAmmo,
        bool areArchersSecondLevel, int archersAmount, int archersLvl, int allSoldiersStrengthIndex,
        bool[] arePreSoldiersSecondLevel, int[] preSoldierPerCohort, UnitType[] preSoldiersPreSpawn,
        bool areSoldiersSecondLevel, int soldiersPerCohort, float soldiersSpawnTime)
    {
        LevelIndex = levelIndex;
        CityCostIndex = costIndex;
        TerrainSelected = terrainSelected;
        FactionSelected = factionSelected;
        WallLvl = wallLvl;
        WallSkin = wallSkin;
        TowerLvl = towerLvl;
        TowerAmmoBigLvl = towerAmmoBigLvl;
        TowerAmmoSmallLvl = towerAmmoSmallLvl;
        TowerAmmo = towerAmmo;
        CatapultLvl = catapultLvl;
        CatapultAmmoBigLvl = catapultAmmoBigLvl;
        CatapultAmmoSmallLvl = catapultAmmoSmallLvl;
        CatapultAmmo = catapultAmmo;
        AreArchersSecondLevel = areArchersSecondLevel;
        ArchersAmount = archersAmount;
        ArchersLvl = archersLvl;
        AllSoldiersStrengthIndex = allSoldiersStrengthIndex;
        ArePreSoldiersSecondLevel = arePreSoldiersSecondLevel;
        PreSoldiersPerCohort = preSoldierPerCohort;
        PreSoldiersPreSpawn = preSoldiersPreSpawn;
        AreSoldiersSecondLevel = areSoldiersSecondLevel;
        SoldiersPerCohort = soldiersPerCohort;
        SoldiersSpawnTime = soldiersSpawnTime;
    }

    /// <summary>
    /// Takes a city difficulty index but no cost index, and no pre-soldier or plain soldier
    /// settings.
    /// </summary>
    public static void SetConfigurationDefendColony(int levelIndex, CityTerrain terrainSelected, Faction factionSelected, int wallLvl, int wallSkin, int cityDifficultyIndex, int towerLvl, int towerAmmoBigLvl, int towerAmmoSmallLvl, TowerAmmoType[] towerAmmo,
        int catapultLvl, int catapultAmmoBigLvl, int catapultAmmoSmallLvl, CatapultAmmoType[] catapultAmmo,
        bool areArchersSecondLevel, int archersAmount, int archersLvl, int allSoldiersStrengthIndex,
        bool[] areArmySoldiersSecondLevel, int[] armySoldiersPerCohort, UnitType[] armySoldiers)
    {
        LevelIndex = levelIndex;
        TerrainSelected = terrainSelected;
        FactionSelected = factionSelected;
        CityDifficultyIndex = cityDifficultyIndex;
        WallLvl = wallLvl;
        WallSkin = wallSkin;
        TowerLvl = towerLvl;
        TowerAmmoBigLvl = towerAmmoBigLvl;
        TowerAmmoSmallLvl = towerAmmoSmallLvl;
        TowerAmmo = towerAmmo;
        CatapultLvl = catapultLvl;
        CatapultAmmoBigLvl = catapultAmmoBigLvl;
        CatapultAmmoSmallLvl = catapultAmmoSmallLvl;
        CatapultAmmo = catapultAmmo;
        AreArchersSecondLevel = areArchersSecondLevel;
        ArchersAmount = archersAmount;
        ArchersLvl = archersLvl;
        AllSoldiersStrengthIndex = allSoldiersStrengthIndex;
        AreArmySoldiersSecondLevel = areArmySoldiersSecondLevel;
        ArmySoldiersPerCohort = armySoldiersPerCohort;
        ArmySoldiers = armySoldiers;
    }


}
