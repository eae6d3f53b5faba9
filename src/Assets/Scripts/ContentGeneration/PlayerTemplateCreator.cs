/*
 * Builds player stat templates from a template type and a quality level. Quality sets a pool of
 * quality * 5 points. Each type spreads fixed fractions of that pool over goalkeeping, dribbling,
 * passing, tackling and shooting, each clamped to 1..100. Stamina is quality + 10. The
 * quality-first overload can pick one of eight types at random before passing to the type-first
 * overload.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Models;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ContentGeneration
{
    public class PlayerTemplateCreator
    {
        /// <summary>
        /// Fixed seven-slot line-up, in order: a goalkeeper, two defenders, a midfield general, a
        /// playmaker and two strikers.
        /// </summary>
        public static List<PlayerTemplateType> GetSetTeamTemplateList()
        {
            var list = new List<PlayerTemplateType>();
            list.Add(PlayerTemplateType.GoalKeeper);
            list.Add(PlayerTemplateType.Defender);
            list.Add(PlayerTemplateType.Defender);
            list.Add(PlayerTemplateType.MidfieldGeneral);
            list.Add(PlayerTemplateType.PlayMaker);
            list.Add(PlayerTemplateType.Striker);
            list.Add(PlayerTemplateType.Striker);
            return list;
        }

        public PlayerTemplateCreator()
        {
        }

        public static PlayerTemplate CreateTemplate(PlayerTemplateType type, int quality)
        {
            var template = new PlayerTemplate();
            template.Variance = 5;
            // Stamina is not clamped, so quality 95 gives 105.
            template.Stamina = quality + 10;

            var statPoints = quality * 5;

            // Any type not listed, such as None, returns a template with only Variance and Stamina
            // set.
            switch (type)
            {
                case PlayerTemplateType.Striker:
                    SetUpTemplate(template, new float[5] { 0.1f, 0.2f, 0.15f, 0.05f, 0.4f }, statPoints);
                    break;
                case PlayerTemplateType.Normal:
                    // Normal spreads only half of the pool, 10% to each skill.
                    SetUpTemplate(template, new float[5] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f }, statPoints);
                    break;
                case PlayerTemplateType.Midfielder:
                    SetUpTemplate(template, new float[5] { 0.1f, 0.2f, 0.2f, 0.1f, 0.05f }, statPoints);
                    break;
                case PlayerTemplateType.Defender:
                    SetUpTemplate(template, new float[5] { 0.1f, 0.1f, 0.1f, 0.25f, 0.1f }, statPoints);
                    break;
                case PlayerTemplateType.GoalKeeper:
                    SetUpTemplate(template, new float[5] { 0.6f, 0.05f, 0.05f, 0.05f, 0.05f }, statPoints);
                    break;
                case PlayerTemplateType.Dribbler:
                    SetUpTemplate(template, new float[5] { 0.05f, 0.25f, 0.2f, 0.1f, 0.1f }, statPoints);
                    break;
                case PlayerTemplateType.PlayMaker:
                    SetUpTemplate(template, new float[5] { 0.05f, 0.15f, 0.25f, 0.1f, 0.1f }, statPoints);
                    break;
                case PlayerTemplateType.MidfieldGeneral:
                    SetUpTemplate(template, new float[5] { 0.05f, 0.15f, 0.25f, 0.2f, 0.05f }, statPoints);
                    break;
            }
            return template;
        }


        /// <summary>
        /// The argument order differs from the other overload. Calling with quality alone uses the
        /// default Normal, and only an explicit None picks a random type.
        /// </summary>
        public static PlayerTemplate CreateTemplate(int quality, PlayerTemplateType fixedType = PlayerTemplateType.Normal)
        {
            var type = fixedType;
            if (fixedType == PlayerTemplateType.None)
            {

                // Returns 0 to 7, one value per case, so each of the eight types is equally
                // likely.
                var nr = UnityEngine.Random.Range(0, 8);

                switch (nr)
                {
                    case 0:
                        type = PlayerTemplateType.Striker;
                        break;
                    case 1:
                        type = PlayerTemplateType.Normal;
                        break;
                    case 2:
                        type = PlayerTemplateType.Defender;
                        break;
                    case 3:
                        type = PlayerTemplateType.Dribbler;
                        break;
                    case 4:
                        type = PlayerTemplateType.GoalKeeper;
                        break;
                    case 5:
                        type = PlayerTemplateType.MidfieldGeneral;
                        break;
                    case 6:
                        type = PlayerTemplateType.Midfielder;
                        break;
                    case 7:
                        type = PlayerTemplateType.PlayMaker;
                        break;
                }
            }
            return CreateTemplate(type, quality);
        }

        /// <summary>
        /// Fractions are read in the order goalkeeping, dribbling, passing, tackling, shooting and
        /// truncated to int before clamping. Quality 60 gives 300 points, so a Striker gets 30, 60,
        /// 45, 15, and 120 clamped to 100.
        /// </summary>
        private static void SetUpTemplate(PlayerTemplate template, float[] pointsSpread, int totalPoints)
        {
            template.Goalkeeping = Mathf.Clamp((int)(totalPoints * pointsSpread[0]), 1, 100);
            template.Dribbling = Mathf.Clamp((int)(totalPoints * pointsSpread[1]), 1, 100);
            template.Passing = Mathf.Clamp((int)(totalPoints * pointsSpread[2]), 1, 100);
            template.Tackling = Mathf.Clamp((int)(totalPoints * pointsSpread[3]), 1, 100);
            template.Shooting = Mathf.Clamp((int)(totalPoints * pointsSpread[4]), 1, 100);
        }
    }
}
