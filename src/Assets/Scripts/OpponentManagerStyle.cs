/*
 * Declares an opponent manager's settings as abstract properties: an energy limit, a preferred
 * formation, a score trigger, and formations for losing and winning. BasicManager fixes them at
 * 50, Balanced, 5, Attacking and Defensive.
 */
using Assets.Scripts.Models.Suggesters;
using UnityEngine;

namespace Assets.Scripts.Config
{
	public abstract class OpponentManagerStyle {
		public abstract float EnergyMinLimit { get; }

		public abstract FormationStyle PrefferedFormationStyle { get; }

		public abstract int ScoreFormationTrigger { get; }

		public abstract FormationStyle LosingFormationStyle { get; }

		public abstract FormationStyle WinningFormationStyle { get; }
	}

	public class BasicManager : OpponentManagerStyle {
		public override float EnergyMinLimit
		{
			get
			{
				return 50;
			}
		}

		public override FormationStyle PrefferedFormationStyle
		{
			get
			{
				return FormationStyle.Balanced;
			}
		}

		public override int ScoreFormationTrigger
		{
			get
			{
				return 5;
			}
		}

		public override FormationStyle LosingFormationStyle
		{
			get
			{
				return FormationStyle.Attacking;
			}
		}

		public override FormationStyle WinningFormationStyle
		{
			get
			{
				return FormationStyle.Defensive;
			}
		}
	}
}
