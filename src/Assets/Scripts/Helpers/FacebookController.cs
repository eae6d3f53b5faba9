/*
 * Wraps the Facebook SDK for initialisation, login with publish permission, app invites and feed
 * shares. Invite and share first make sure the user is logged in, calling Login and retrying
 * themselves from its callback. Login keeps the caller's callback in a single field, which
 * HandleLoginResult later calls with true or false.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;
using System.Linq;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Helpers
{
		public class FacebookController : GenericSingleton<FacebookController>
	{
			private const string APP_TITLE = "5 A Side Legends";
			private const string APP_LOGO = "https://cdn.example/logo.jpg";
			private const string APP_FB_PAGE = "https://www.facebook.com/example-page/";

			private static readonly List<string> PERMISSIONS = new List<string>
			{
				"publish_actions"
			};


			private Action<bool> loginCallback;

			public void Init()
			{
				// The SDK is initialised once. Later calls only log app activation.
				if (!FB.IsInitialized)
				{
					FB.Init(this.HandleInit);
				}
				else
				{
					FB.ActivateApp();
				}
			}

			public void Login(Action<bool> callback)
			{
				// Login is requested when the user is not logged in, or when the current token
				// lacks publish_actions.
				if (!FB.IsLoggedIn || !AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
				{
					// Only one pending callback is held, so a second Login before the result
					// arrives replaces the first.
					this.loginCallback = callback;
					FB.LogInWithPublishPermissions(FacebookController.PERMISSIONS, this.HandleLoginResult);
				}
				else
				{
					callback(true);
				}
			}

			public void AppInvite(FacebookDelegate<IAppInviteResult> callback)
			{
				if (FB.IsLoggedIn)
				{
						var inviteUrl = new Uri(APP_FB_PAGE);
						var inviteLogo = new Uri(APP_LOGO);

						FB.Mobile.AppInvite(inviteUrl, inviteLogo, callback);
				}
				else
				{
					// If login fails, the invite is dropped and callback is never called.
					this.Login(delegate(bool loggedIn)
					{
						if (loggedIn)
						{
								this.AppInvite(callback);
						}
					});
				}
			}

			public void SharePost(GameText post, FacebookDelegate<IShareResult> callback)
			{
				if (FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
				{
					var pageUrl = new Uri(APP_FB_PAGE);
					FB.FeedShare("", pageUrl, APP_TITLE, post.Title, post.Body, new Uri(APP_LOGO), string.Empty, callback);
				}
				else
				{
					this.Login(delegate (bool loggedIn)
					{
						// The retry also requires the permission, so a login that did not grant
						// publish_actions does not come back here.
						if (loggedIn && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
						{
							this.SharePost(post, callback);
						}
					});
				}
			}

			private void HandleLoginResult(ILoginResult result)
			{
				// Success means the login was not cancelled and returned no error text.
				if (!result.Cancelled && string.IsNullOrEmpty(result.Error))
				{
					this.loginCallback(true);
				}
				else
				{
					this.loginCallback(false);
				}
			}

			private void HandleInit()
			{
					FB.ActivateApp();
			}
	}
}
