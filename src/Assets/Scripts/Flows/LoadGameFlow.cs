/*
 * Shows a "Loading" popup with its confirm button hidden, waits one second in a coroutine on the
 * popup's view, then loads the SaveGameData singleton. On success the popup closes and its close
 * handler raises OnLoadGameComplete. On failure the error is logged, the confirm button and an
 * error message appear, and closing the popup raises OnLoadingFailed.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Flows
{
    public class LoadGameFlow
    {
        public event Action OnLoadGameComplete;
        public event Action OnLoadingFailed;
        PopupViewController loading;

        public LoadGameFlow()
        {
            this.loading = new PopupViewController("Loading", "Please wait...", "Ok");
            this.loading.View.confirm.gameObject.SetActive(false);
            loading.View.RunCoroutine(WaitForLoad());
        }

        private IEnumerator WaitForLoad()
        {
            yield return new WaitForSeconds(1);

            var save = GenericSingleton<SaveGameData>.Instance;

            bool loadingSuccess = true;
            Exception loadingError = null;

            // Any exception from Load is caught and sends the flow down the failure path.
            try { save.Load(); } catch(Exception e) { loadingError = e;  loadingSuccess = false; }

            if (loadingSuccess)
            {
                this.loading.OnClose += () => { if (OnLoadGameComplete != null) OnLoadGameComplete(); };
                loading.Close();
            }
            else
            {
                Debug.LogError(loadingError.ToString());

                // OnLoadingFailed is called without a null check, so a handler must be attached
                // before the user closes the failure popup.
                this.loading.OnClose += () => { this.OnLoadingFailed(); };
                this.loading.View.confirm.gameObject.SetActive(true);
                this.loading.View.body.text = @"Something went wrong loading previous game. The game will now be cleared and started again.

If this persists please see our website for support";
            }
        }
    }
}
