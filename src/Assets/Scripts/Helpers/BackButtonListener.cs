/*
 * Each frame, calls OnBackPressed when Escape goes down, which is the key Unity reports for the
 * Android back button.
 */
using UnityEngine;
using Assets.Scripts.Views;
using Assets.Scripts.Events;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using System;

public class BackButtonListener : MonoBehaviour
{
		public Action OnBackPressed;

		private void Update()
		{
				if (OnBackPressed != null && Input.GetKeyDown(KeyCode.Escape))
				{
						OnBackPressed();
				}
		}
}
