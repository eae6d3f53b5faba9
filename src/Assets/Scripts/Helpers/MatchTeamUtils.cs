/*
 * Picks players for a match by scoring each eligible one and keeping the highest. A score is a
 * value out of 100 scaled by the player's energy, using either the overall rating or the mean of
 * named stats. GetBestPlayers repeatedly takes the single best player from a shrinking copy of the
 * input, so it yields a ranking of up to the requested amount.
 */
using System.Linq;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using System.Collections.Generic;

namespace Assets.Scripts.Helpers
{
    public static class MatchTeamUtils
    {
	    public static Player[] GetBestPlayers(this Player[] players, int amount = 8)
        {
            var input = new List<Player>(players);
            var output = new List<Player>();

            // Once no eligible player remains, GetBestPlayer returns null and later iterations add
            // nothing, so the result can be shorter than amount.
            for(int i = 0; i < amount; i++)
            {
                var nextBestPlayer = GetBestPlayer(input.ToArray());
                if (nextBestPlayer != null)
                {
                    // Removing the chosen player from the working copy stops it being picked
                    // again, while the caller's array stays as it was.
                    input.Remove(nextBestPlayer);
                    output.Add(nextBestPlayer);
                }
            }

            return output.ToArray();
        }

        public static Models.Match.MatchPlayer GetBestPlayer(Models.Match.MatchPlayer[] players, params string[] stats)
        {
            // Starting below zero lets a player who scores zero still be chosen. Ties keep the
            // earlier player because the comparison is strict.
            float bestStat = -1f;
            Models.Match.MatchPlayer best = null;

            foreach (Models.Match.MatchPlayer p in players)
            {
                if (p.IsEligible())
                {
                    float stat = 0f;
                    foreach (string s in stats)
                    {
                        stat += p.Player.GetStatValue(s);
                    }
                    // With no stat names this divides 0 by 0 and gives NaN, which never compares
                    // greater, so null is returned.
                    stat /= stats.Length; //Avg
                    stat = (stat / 100) * p.Player.Energy; //Factor in energy

                    if (stat > bestStat)
                    {
                        bestStat = stat;
                        best = p;
                    }
                }
            }
            return best;
        }

        public static Player GetBestPlayer(this Player[] players)
        {
            float bestStat = -1f;
            Player best = null;

            foreach (Player p in players)
            {
                if (p.IsEligible())
                {
                    float stat = 0f;
                    // For example, an overall rating of 80 with energy 50 scores 0.8 × 50 = 40.
                    // The float cast keeps the division from truncating to 0.
                    stat = ((float) p.OverallRating / 100) * p.Energy; //Factor in energy
                    if (stat > bestStat)
                    {
                        bestStat = stat;
                        best = p;
                    }
                }
            }
            return best;
        }

        public static MatchPlayer GetBestPlayer(MatchPlayer[] players)
        {
            float bestStat = -1f;
            MatchPlayer best = null;

            foreach (MatchPlayer p in players)
            {
                if (p.IsEligible())
                {
                    float stat = 0f;
                    stat = ((float)p.Player.OverallRating / 100) * p.Player.Energy; //Factor in energy
                    if (stat > bestStat)
                    {
                        bestStat = stat;
                        best = p;
                    }
                }
            }
            return best;
        }
    }
}
