/*
 * Keeps a team's running league record and a short recent-form history. Each Update call counts
 * one fixture. It bumps Played and the matching result tally, adds goals for and against from this
 * team's side, and pushes the result onto Form. Form is a LimitedSizeStack that keeps only the
 * newest entries.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Calendar.Events;
using System.Collections.Generic;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// A LinkedList used as a stack, with the newest item at the front. Push drops the oldest item
    /// from the back once the count passes the limit; with a limit of 5, the sixth push removes the
    /// first result.
    /// </summary>
    public class LimitedSizeStack<T> : LinkedList<T>
    {     
        private readonly int _maxSize;

        public LimitedSizeStack(int maxSize)
        {
            _maxSize = maxSize;
        }

        public void Push(T item)
        {
            AddFirst(item);

            if (Count > _maxSize)
            {
                RemoveLast();
            }
        }

        public T Pop()
        {
            var item = First.Value;
            RemoveFirst();
            return item;      
        }
    }

    public class TeamStats : IModel
    {
       public int? ID { get; set; }

       public Team Team { get; set; }

       public int Played { get; set; }

       public int Won { get; set; }

       public int Lost { get; set; }

       public int Drawn { get; set; }

       public LimitedSizeStack<string> Form { get; set; }

       public int Scored { get; set; }

       public int Conceded { get; set; }

       public int Banter { get; set; }  

       public void Update(Fixture fixture)
       {
          Played++;

          // Only "W" and "L" are matched below. Any other value, including null, is counted as a
          // draw.
          var result = fixture.ResultFor(Team);
          bool isAtHome = fixture.HomeTeam == Team;
          
          switch(result)
          {
              case "W":
                  Won++;
                  break;
              case "L":
                   Lost++;
                  break;
              default:
                  Drawn++;
                  break;
          }          

          // Goals are read from this team's side of the fixture. For a 2–1 home win where Team is
          // the away side, Scored gains 1 and Conceded gains 2.
          Scored += isAtHome ? fixture.HomeGoals : fixture.AwayGoals;
          Conceded += isAtHome ? fixture.AwayGoals : fixture.HomeGoals;

          // Form is created with room for 5 results on first use if it has not been set.
          if(Form == null)
          {
              Form = new LimitedSizeStack<string>(5);
          }          

          Form.Push(result);
       }
    }
}
