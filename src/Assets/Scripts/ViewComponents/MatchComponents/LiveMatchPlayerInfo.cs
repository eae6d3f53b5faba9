/*
 * Shows one player's live match state: portrait, position, energy, goals, form, cards, a status
 * icon and a banter meter spelled out in letters. Setup binds the player, hooks red cards to
 * RefreshStats and wires up the banter button. RefreshStats redraws everything from the
 * MatchPlayer and must be called again for any change to appear. At full banter, a click spends it
 * by applying the bonus and scheduling a "banter" event at the current match second.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class LiveMatchPlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// Status icon thresholds: energy at or below 30 shows "tired", form at or below 30 shows
        /// "turd", and form at or above 75 shows "flames".
        /// </summary>
        private float ENERGY_TO_DISPLAY_TIRED = 30;
        private float FORM_TO_DISPLAY_FLAMES = 75;
        private float FORM_TO_DISPLAY_TURD = 30;
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private PlayerPortraitView portrait;
        [SerializeField]
        private MatchPlayer model;
        [SerializeField]
        private Text positionText;
		[SerializeField]
		private StatView energyBar;
		[SerializeField]
        private Text goalText;
        [SerializeField]
        private Text formText;
        [SerializeField]
        private Button banterButton;

		[Header("Icons")]
		[SerializeField]
        private GameObject yellowCard;
        [SerializeField]
        private GameObject redCard;
        [SerializeField]
        private IconController iconController;
        [SerializeField]
        private Text[] banterLetters;

        public void Setup(MatchPlayer player, MatchModel match)
        {
            this.model = player;
            // A red card changes eligibility and the card icon, so the display is refreshed at
            // once.
            this.model.OnRedCardReceived += (MatchPlayer p) => { this.RefreshStats(); };
            this.portrait.Setup(this.model.Player.FaceData, player.Team.TeamColor);
            this.positionText.text = PositionUtils.ToShortString(this.model.Position);
            this.iconController.Clear();
            this.RefreshStats();
            if( this.banterButton != null)
            {
                // Clearing the listeners first stops a second Setup call from adding another click
                // handler.
                this.banterButton.onClick.RemoveAllListeners();
                this.banterButton.onClick.AddListener(() =>
                {
                    // Clicks do nothing while banter is below 100; at 100 the button is hidden and
                    // disabled as the bonus is spent.
                    if (this.model.BanterLevel >= 100)
                    {
                        this.banterButton.transform.localScale = Vector3.one * 0;
                        SetBanterColors(0);
                        this.model.ApplyBanterBonus();
                        this.banterButton.interactable = false;
                        match.ScheduleEvent(new MatchEvent("banter", this.model), match.MatchSecondsPassed);
                    }
                });
            }
        }

        public void RefreshStats()
        {
            if( this.model == null)
            {
                return;
            }
            if( this.energyBar != null)
			{ 
				this.energyBar.ApplyStatValue(this.model.Player.Energy);
			}
            int goals = 0;
            // A player with no "goal" entry shows 0, because TryGetValue leaves the out value at
            // its default.
            this.model.MatchRecord.TryGetValue("goal", out goals);
            this.goalText.text = goals.ToString();
            // Form is shown on a ten-point scale, so a FormLevel of 75 displays as 7.5.
            this.formText.text = "" + (this.model.FormLevel/10f);
            this.formText.color = GameConstants.GetValueBasedColor(this.model.FormLevel);
            this.yellowCard.SetActive(this.model.NumberOfBookings > 0);
            bool ineligible = !this.model.IsEligible();
            this.canvasGroup.alpha = ineligible ? 0.5f : 1f;
            this.redCard.gameObject.SetActive(this.model.HasRedCard);
            this.iconController.Clear();
            // Ineligible players are drawn at half opacity, with the banter button hidden and no
            // status icon.
            if( ineligible)
            {
                if( this.banterButton != null)
                {
                    SetBanterColors(0);
                    this.banterButton.transform.localScale = Vector3.one * 0;
                    this.banterButton.interactable = false;
                }
                return;
            }
            // Only one icon is shown, and tiredness takes priority: energy 25 with form 80 shows
            // "tired", not "flames".
            if ( this.model.Player.Energy <= ENERGY_TO_DISPLAY_TIRED)
            {
                this.iconController.Activate("tired");
            } else if( this.model.FormLevel <= FORM_TO_DISPLAY_TURD)
            {
                this.iconController.Activate("turd");
            } else if( this.model.FormLevel >= FORM_TO_DISPLAY_FLAMES)
            {
                this.iconController.Activate("flames");
            }

            float scale = 0;
            // Banter above 20 lights tier 1, above 40 tier 2, and so on up to tier 4 above 80. A
            // level of 100 or more gives tier 5 and a visible button.
            if (this.model.BanterLevel >= 100)
            {
                scale = 1.35f;
                SetBanterColors(5);
            } else if (this.model.BanterLevel > 80)
            {
                SetBanterColors(4);
            } else if (this.model.BanterLevel > 60)
            {
                SetBanterColors(3);
            } else if (this.model.BanterLevel > 40)
            {
                SetBanterColors(2);
            } else if (this.model.BanterLevel > 20)
            {
                SetBanterColors(1);
            } else
            {
                SetBanterColors(0);
            }

            // The scale swings around 1.35 by up to 0.27, so it stays between about 1.08 and 1.62.
            // It moves only across repeated RefreshStats calls and uses real time, which
            // Time.timeScale does not affect.
            if( scale > 0)
            {
                float frequency = 5;
                scale += Mathf.Sin(Time.realtimeSinceStartup * frequency * scale) * (scale * 0.2f);
            }
            
            if ( this.banterButton != null)
            {
                this.banterButton.transform.localScale = Vector3.one * scale;
                // A red-carded player's button stays non-interactable even with a full meter.
                this.banterButton.interactable = !this.model.HasRedCard;
            }
        }

        private void SetBanterColors( int banterAmount)
        {
            for( int i=0; i<this.banterLetters.Length; i++)
            {
                if( banterAmount == 0)
                {
                    this.banterLetters[i].color = Color.white;
                    continue;
                }
                // Letter i turns yellow when banterAmount is at least i, so tier 2 lights letters
                // 0, 1 and 2. Tier 0 is handled above because 0 >= 0 would otherwise light letter
                // 0.
                this.banterLetters[i].color = (banterAmount >= i) ? Color.yellow : Color.white;
            }
        }
    }
}
