/*
 * Declares PerkRarity, whose only value here is None, equal to zero.
 */
namespace GameConfig.perk
{

public enum PerkRarity
{
    None = 0,
}

}
