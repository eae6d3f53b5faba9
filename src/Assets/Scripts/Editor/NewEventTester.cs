/*
 * Drives a panel for tuning match-event numbers. Sliders and text fields mirror each other, and
 * edits recompute the difficulty and quality ranges shown on screen. Buttons roll a difficulty
 * inside the shown range, draw a bell-curved quality around the stat slider, and run one or a
 * hundred random matches to the end, logging scores and a win/draw tally.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using Assets.Scripts.Config;
using Assets.Scripts.Models.Match;

public class NewEventTester : MonoBehaviour 
{
	// Constants
	const float DIFFICULTY_CENTER_POINT = 0.2f; // percentage to move range up or down by the diffence between teams
	const int DIFFICULTY_OFFSET = 5;
	const float DIFFICULTY_RANGE = 0.35f; // percentage;
	const int QUALITY_OFFSET = 5;
	const float QUALITY_RANGE = 0.35f; // percentage;

	// Inspector inputs
	public InputField teamQualityInput;
	public InputField oppositionTeamQualityInput;
	public Slider teamQualitySlider;
	public Slider oppositionTeamQualitySlider;
	public Text minDifficulty;
	public Text maxDifficulty;
	public Button randomizeDifficulty;
	public InputField difficulty;
	public InputField playerStatValueInput;
	public Slider playerStatSlider;
	public Text minQuality;
	public Text maxQuality;
	public Toggle randomizeNewDifficulty;
	public Button processEvent;
	public Text qualityProduced;
	public Button simMachButton;
	public Button manyMatchesButton;

	public int teamQuality = 19;
	public int oppositionTeamQuality = 22;

	void Start()
	{
		// Setup listeners on startup
		teamQualityInput.onValueChanged.AddListener((string v) => teamQualitySlider.value = (int)float.Parse(v));
		// float.Parse throws on empty or non-numeric text, so clearing a field raises an exception
		// in that listener.
		teamQualitySlider.onValueChanged.AddListener ((float v) => teamQualityInput.text = string.Empty + v);
		oppositionTeamQualityInput.onValueChanged.AddListener((string v) => oppositionTeamQualitySlider.value = (int)float.Parse(v));
		oppositionTeamQualitySlider.onValueChanged.AddListener ((float v) => oppositionTeamQualityInput.text = string.Empty + v);
		playerStatValueInput.onValueChanged.AddListener((string v) => playerStatSlider.value = (int)float.Parse(v));
		playerStatSlider.onValueChanged.AddListener ((float v) => playerStatValueInput.text = string.Empty + v);

		// These are added after the mirroring listeners, so the sliders already hold the typed
		// value when the range methods read them; the string argument is not used.
		teamQualityInput.onValueChanged.AddListener(UpdateMinAndMaxDifficulties);
		oppositionTeamQualityInput.onValueChanged.AddListener(UpdateMinAndMaxDifficulties);
		playerStatValueInput.onValueChanged.AddListener(UpdateMinAndMaxQuality);


		randomizeDifficulty.onClick.AddListener(RandomizeDifficulty);
		processEvent.onClick.AddListener(ProcessEvent);

		simMachButton.onClick.AddListener(SimulateMatch);
		manyMatchesButton.onClick.AddListener(OneHundredMatches);
	}

	void UpdateMinAndMaxDifficulties(string value)
	{
		// The centre moves a fifth of the way toward the opposition's quality, and the range
		// spreads 5 plus 35% of the centre each side: 19 against 22 gives centre 19.6, min
		// floor(7.74) = 7 and max ceil(31.46) = 32.
		float diff =  oppositionTeamQualitySlider.value - teamQualitySlider.value;
		float relevantValue = teamQualitySlider.value + (diff * DIFFICULTY_CENTER_POINT);
		Debug.Log(relevantValue);
		float minValue = (float)Math.Floor(relevantValue - DIFFICULTY_OFFSET - (relevantValue * DIFFICULTY_RANGE));
		float maxValue = (float)Math.Ceiling(relevantValue + DIFFICULTY_OFFSET + (relevantValue * DIFFICULTY_RANGE));

		minDifficulty.text = string.Empty + minValue;
		maxDifficulty.text = string.Empty + maxValue;
	}

	void UpdateMinAndMaxQuality(string value)
	{
		float attributeValue = playerStatSlider.value;
		// Clamped to 1–99 before rounding: stat 80 gives 80 − 5 − 28 = 47 and 80 + 33 = 113, shown
		// as 99.
		float minValue = (float)Math.Floor(Mathf.Clamp(attributeValue - QUALITY_OFFSET - (attributeValue * QUALITY_RANGE), 1, 99));
		float maxValue = (float)Math.Ceiling(Mathf.Clamp(attributeValue + QUALITY_OFFSET + (attributeValue * QUALITY_RANGE), 1, 99));

		minQuality.text = string.Empty + minValue;
		maxQuality.text = string.Empty + maxValue;
	}

	void RandomizeDifficulty()
	{
		// Reads the labels back, so a range must have been computed first. Integer Random.Range
		// excludes the maximum, so 7 to 32 yields 7 to 31.
		int minValue = Mathf.Clamp(int.Parse(minDifficulty.text), 1 , 99);
		int maxValue = Mathf.Clamp(int.Parse(maxDifficulty.text), 1 , 99);
		int diff = UnityEngine.Random.Range(minValue, maxValue);
		difficulty.text = string.Empty + diff;
	}

	/// <summary>
	/// The stat slider value, truncated to int, is the centre of the bell-curve draw; the displayed
	/// min and max quality labels are not consulted.
	/// </summary>
	void ProcessEvent()
	{
		// Take in attribute value
		int processedQuality = RandomUtils.BellCurveRandomAroundPoint((int)playerStatSlider.value, DIFFICULTY_RANGE, 1f);

		// OUTPUT = Quality produced from this action;
		qualityProduced.text = string.Empty + processedQuality;
	}

	void SimulateMatch()
	{
		// Random teams of quality 10 and 90, ticked in one loop until the match ends, all within
		// this frame.
		Assets.Scripts.Models.Match.MatchModel match = new Assets.Scripts.Models.Match.MatchModel(MatchConfig.CreateRandom(10, 90));
		while(!match.HasMatchEnded)
		{
			match.Tick();
		}
		MatchTeam homeTeam = match.HomeTeam;
		MatchTeam awayTeam = match.AwayTeam;

		int homeGoals = match.Score[homeTeam];
		int awayGoals = match.Score[awayTeam];

		Debug.Log("Match between: " + homeTeam.Team.GetOverall() + " v " + awayTeam.Team.GetOverall());
		Debug.Log("Score: " + homeGoals + "-" + awayGoals);
	}

	void OneHundredMatches()
	{
		int homeWins = 0, awayWins = 0, draws = 0;
		for(int i = 0; i < 100; i++)
		{
			// Equal quality-20 teams show how results split when strength is level.
			Assets.Scripts.Models.Match.MatchModel match = new Assets.Scripts.Models.Match.MatchModel(MatchConfig.CreateRandom(20,20));
			while(!match.HasMatchEnded)
			{
				match.Tick();
			}
			MatchTeam homeTeam = match.HomeTeam;
			MatchTeam awayTeam = match.AwayTeam;

			int homeGoals = match.Score[homeTeam];
			int awayGoals = match.Score[awayTeam];

			Debug.Log("Match between: " + homeTeam.Team.GetOverall() + " v " + awayTeam.Team.GetOverall());
			Debug.Log("Score: " + homeGoals + "-" + awayGoals);

			// More goals wins; equal scores, 0-0 included, count as draws.
			if(homeGoals > awayGoals)
			{
				homeWins++;
			} else if(awayGoals > homeGoals){
				awayWins++;
			} else {
				draws++;
			}
		}
		Debug.Log("Distribution");
		Debug.Log("Home wins: " + homeWins);
		Debug.Log("Away wins: " + awayWins);
		Debug.Log("Draws:  " + draws);
	}

}
