public enum CardEffect
{
	None, HeroesDamage, MeleeDamage, JavalineDamage, SpearDamage, CavalryDamage, ArcherDamage, TowerDamage, CatapultDamage, SkillCooldown, ExtraWallLife
}
