/*
 * Row type giving base values for six player stats plus a shared Variance. CreateStats rolls a
 * concrete stat set from them, one random draw per stat.
 */
using System;
using SQLite;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Database
{
    public class PlayerTemplate
    {
        public PlayerTemplate()
        {

        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        [Unique]
        public string Name { get; set; }

        public int Goalkeeping { get; set; }

        public int Stamina { get; set; }

        public int Shooting{ get; set; }

        public int Tackling { get; set; }

        public int Dribbling { get; set; }

        public int Passing { get; set; }

        public int Variance { get; set; }

        public StatCollection CreateStats()
        {
            // Banter ignores the template: 50 ± 50 gives 0..99, which the clamp turns into 1..99.
            var stats = new StatModel[] {
                this.CreateStat("Shooting", this.Shooting, this.Variance),
                this.CreateStat("Dribbling", this.Dribbling, this.Variance),
                this.CreateStat("Passing", this.Passing, this.Variance),
                this.CreateStat("Tackling", this.Tackling, this.Variance),
                this.CreateStat("Goalkeeping", this.Goalkeeping, this.Variance),
                this.CreateStat("Stamina", this.Stamina, this.Variance),
                
                this.CreateStat("Banter", 50, 50),
            };
            return new StatCollection(stats);
        }

        /// <summary>
        /// Rolls baseValue ± variance with an exclusive upper bound and clamps the result to
        /// 1..100, so base 70 with variance 10 gives 60..79.
        /// </summary>
        private StatModel CreateStat(string name, int baseValue, int variance)
        {
            return new StatModel
            (
                name,
                Mathf.Clamp(UnityEngine.Random.Range(baseValue - variance, baseValue + variance), 1, 100),
                0
            );
        }
    }
}
