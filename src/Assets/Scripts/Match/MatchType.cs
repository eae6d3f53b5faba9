/*
 * Kinds of match: league, cup, friendly and final.
 */
namespace Assets.Scripts.Config
{
	public enum MatchType
	{
		League,
		Cup,
		Friendly,
		Final
	}
}
