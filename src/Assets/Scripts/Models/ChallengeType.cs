/*
 * Three kinds of challenge: football, banter and coin.
 */
namespace Assets.Scripts.Models
{
    public enum ChallengeType
    {
        Football,
        Banter,
        Coin
    }
}
