/*
 * Editor-created asset that holds the array of hero data assets.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "ConfigHeroesData", menuName = "Game/Configuration/Config Heroes Data")]
public class ConfigHeroesData : ScriptableObject {

	public HeroUnitData[] heroes;

}
