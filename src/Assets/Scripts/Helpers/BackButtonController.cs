/*
 * Keeps a list of back actions and, on each back press reported by a listener added to the main
 * camera, runs only the most recently added one. Init must be called before any press is handled.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
		public class BackButtonController : GenericSingleton<BackButtonController>
		{
				public List<Action> backActions;
				private BackButtonListener backButtonScript;

				public BackButtonController()
				{
						this.backActions = new List<Action>();
				}

				public void Init()
				{
						this.backButtonScript = Camera.main.gameObject.AddComponent<BackButtonListener>();
						this.backButtonScript.OnBackPressed += this.HandleBackButtonPressed;
				}

				public void Add(Action backAction)
				{
						this.backActions.Add(backAction);
				}

				public void Remove(Action backAction)
				{
						// Delegates built from the same target and method compare equal, so
						// Remove(this.PressBackButton) drops the entry that Add registered.
						this.backActions.Remove(backAction);	
				}

				private void HandleBackButtonPressed()
				{
						if(backActions.Count>0)
						{
							// The newest registration handles back; earlier ones run only after it
							// is removed.
							this.backActions.LastOrDefault().Invoke();
						}
				}
		}
}
