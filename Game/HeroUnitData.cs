/*
 * Editor-created hero definition holding base stats, price and localization keys, with
 * level-scaled stats computed by ConfigPrefsController from the saved hero level. The hero's saved
 * slot is heroIndex, and currentLevel, heroUnlocked, maxLevel and the stat getters all build on
 * it.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "HeroData", menuName = "Game/Units/Hero Data")]
public class HeroUnitData : ScriptableObject
{
    public HeroeType heroType;
    public UnitType cohortType;

    public int baseHealthPoints;
    public int baseAttack;
    public int baseRangedAttack;
    public int baseDefence;

    public bool rangedHero;
    public bool pucharseable = true;

    public int purchasePrice;

    public string keyHeroName;
    public string keyHeroPowerDescription;
    public string[] keyHeroPowerValues;

    public string nameHeroPrefab;

    private const string HEROES_PREFIX = "Soldiers/Heroes/";
    

    public int heroIndex
    {
        get
        {
            // Enum value minus one, so a heroType with value 1 reads slot 0 of
            // PlayerPrefsController.heroeLvl.
            return (int)heroType - 1;
        }
    }

    public GameObject LoadHeroPrefab()
    {
        // Looks under Resources at Soldiers/Heroes/ plus nameHeroPrefab; Resources.Load returns
        // null when nothing is found there.
        return Resources.Load<GameObject>(HEROES_PREFIX + nameHeroPrefab);
    }

    public int currentLevel
    {
        get
        {
            return PlayerPrefsController.heroeLvl[heroIndex];
        }
    }
    public bool heroUnlocked
    {
        get
        {
            // A saved level of 0 means the hero is still locked.
            return currentLevel > 0;
        }
    }
    public bool maxLevel
    {
        get
        {
            return currentLevel >= ConfigPrefsController.heroesMaxLevel;
        }
    }

    private string _name = string.Empty;
    public string unitName
    {
        get
        {
            // Localized again on every read; _name only keeps the last result.
            _name = I2.Loc.ScriptLocalization.Get(keyHeroName);
            return _name;
        }
    }
    private string _description = string.Empty;
    public string powerDescription
    {
        get
        {
            if(keyHeroPowerValues != null && keyHeroPowerValues.Length > 0)
            {
                // The string array becomes the format arguments, so values such as "10" and "3"
                // fill {0} and {1} in the localized text.
                _description = string.Format(I2.Loc.ScriptLocalization.Get(keyHeroPowerDescription), keyHeroPowerValues) ;
            }
            else
            {
                _description = I2.Loc.ScriptLocalization.Get(keyHeroPowerDescription);
            }
            return _description;
        }
    }

    public float GetHeroHealth(int level = -1)
    {
        // The default -1 means the hero's saved currentLevel is used; the other stat getters
        // follow the same rule.
        if(level == -1)
        {
            level = currentLevel;
        }

        return ConfigPrefsController.GetUnitsRomanHeroHealth(baseHealthPoints, level);
    }

    public float GetHeroAttack(int level = -1)
    {
        if (level == -1)
        {
            level = currentLevel;
        }

        return ConfigPrefsController.GetUnitsRomanHeroAttack(baseAttack, level);
    }

    public float GetHeroRangedAttack(int level = -1)
    {
        if (level == -1)
        {
            level = currentLevel;
        }

        return ConfigPrefsController.GetUnitsRomanHeroRangedAttack(baseRangedAttack, level);
    }

    public float GetHeroDefence(int level = -1)
    {
        if (level == -1)
        {
            level = currentLevel;
        }

        return ConfigPrefsController.GetUnitsRomanHeroDefence(baseDefence, level);
    }

    public int GetHeroUpgradePrice(int level = -1)
    {
        // The price is looked up by heroIndex alone.
        return ConfigPrefsController.GetHeroPrice(heroIndex);
    }

}
