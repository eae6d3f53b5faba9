/*
 * Lays out one match day's fixtures: SetUp creates a FixtureComponent for each fixture under this
 * object and hands it that fixture. The matchDay text is not set here.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;

public class FixtureBlock : MonoBehaviour 
{
	[SerializeField] private Assets.Scripts.ViewComponents.FixtureComponent fixturePrefab;
	public Text matchDay;

	public void SetUp(Fixture[] fixtures)
	{
		foreach(var fixture in fixtures)
		{
			var c = Instantiate(fixturePrefab);
			c.transform.SetParent(this.transform, false);
			c.Setup(fixture);
		}
	}
}
