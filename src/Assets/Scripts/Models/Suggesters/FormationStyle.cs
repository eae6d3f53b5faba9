/*
 * Three formation leanings: balanced, attacking and defensive.
 */
namespace Assets.Scripts.Models.Suggesters
{
    public enum FormationStyle
    {
        Balanced,
        Attacking,
        Defensive
    }
}
