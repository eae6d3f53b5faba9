/*
 * Works out which named five-a-side formation a team is playing, and assigns positions to players
 * from a formation. The static table maps each Formation to five Position slots.
 * GetCurrentFormation compares only the counts of defence, midfield and attack slots with the
 * team's outfield players, and ignores the goalkeeper. ApplyFormation writes the slots onto the
 * players by index, through team.SetPosition.
 */
using Assets.Scripts.Models.Match;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models
{
    public class Formations
    {
        /// <summary>
        /// Slot 0 is Goalkeeper in every entry. Checked case by case, no two formations share the
        /// same defence, midfield and attack counts, so at most one entry can match a team.
        /// </summary>
        private static Dictionary<Formation, Position[]> formationDictionary = new Dictionary<Formation, Position[]>()
        {
            {Formation.Shaft, new Position[] {Position.Goalkeeper, Position.Defence, Position.Defence, Position.Midfield, Position.Attack }},
            {Formation.Turtle, new Position[] {Position.Goalkeeper, Position.Defence, Position.Defence, Position.Defence, Position.Midfield }},
            {Formation.LittleBoxBottom, new Position[] {Position.Goalkeeper, Position.Defence, Position.Defence, Position.Midfield, Position.Midfield }},
            {Formation.BigBox, new Position[] {Position.Goalkeeper, Position.Defence, Position.Defence, Position.Attack, Position.Attack }},
            {Formation.Diamond, new Position[] {Position.Goalkeeper, Position.Defence, Position.Midfield, Position.Midfield , Position.Attack }},
            {Formation.LoneStricker, new Position[] {Position.Goalkeeper, Position.Defence, Position.Defence, Position.Defence , Position.Attack }},
            {Formation.Y, new Position[] {Position.Goalkeeper, Position.Defence, Position.Midfield, Position.Attack , Position.Attack }},
            {Formation.Quarterback, new Position[] {Position.Goalkeeper, Position.Midfield, Position.Attack, Position.Attack , Position.Attack }},
            {Formation.LittleBoxTop, new Position[] {Position.Goalkeeper, Position.Midfield, Position.Midfield, Position.Attack, Position.Attack, }},
            {Formation.Sweeper, new Position[] {Position.Goalkeeper, Position.Defence, Position.Midfield, Position.Midfield, Position.Midfield }}
        };


        public static Formation GetCurrentFormation(MatchTeam team)
        {
            // The inner check does not depend on i, so the first pass decides each formation. For
            // example, outfield counts of D2 M2 A0 match only LittleBoxBottom.
            foreach (var formation in formationDictionary)
            {
                Position[] positions = formation.Value;
                for (int i = 0; i < team.OutfieldPlayers.Count; i++)
                {
                    var midCount = team.OutfieldPlayers.Count(x => x.Position == Position.Midfield);
                    var defCount = team.OutfieldPlayers.Count(x => x.Position == Position.Defence);
                    var attCount = team.OutfieldPlayers.Count(x => x.Position == Position.Attack);

                    if (positions.Count(x => x == Position.Defence) != defCount)
                        continue;
                    if (positions.Count(x => x == Position.Midfield) != midCount)
                        continue;
                    if (positions.Count(x => x == Position.Attack) != attCount)
                        continue;

                    return formation.Key;
                }
            }

            // Reached when no formation matches, for example four defenders. It is also reached
            // when there are no outfield players, because the inner loop then never runs.
            return Formation.Shaft;
        }
        public static void ApplyFormation(Formation formation, MatchPlayer[] teamOrder, MatchTeam team)
        {
            // teamOrder is read index for index against the five slots, so it must hold at most
            // five entries or positions[i] throws. A null entry leaves its slot unused.
            Position[] positions = formationDictionary[formation];
            for (int i = 0; i < teamOrder.Length; i++)
            {
                if (teamOrder[i] != null)
                {
                    //set position:
                    team.SetPosition(teamOrder[i], positions[i]);
                }
            }
        }
    }
}
