/*
 * Plain data holder for a challenge: its title, type and whether it is complete.
 */
namespace Assets.Scripts.Models
{
    public class Challenge
    {
        public Challenge()
        {

        }

        public string Title { get; set; }
        public bool Complete { get; set; }
        public ChallengeType Type { get; set; }
    }
}
