/*
 * Checks the notifications every frame in LateUpdate. It plays the new-message animation while any
 * notification is unread and the idle animation when all have been read.
 */
using System.Linq;
using UnityEngine;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.ViewComponents
{
    [RequireComponent(typeof(Animator))]
    public class CalenderMessagesAnimator: MonoBehaviour
    {
        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;
        private Animator animator;
        private bool idle;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            idle = true;
        }

        private void LateUpdate()
        {
            var unreadMessage = save.Notifications.AllModels.FirstOrDefault(x => x.HasBeenRead == false);

            if(unreadMessage != null)
            {
                // The idle flag starts New_Message only on the change from idle, so the clip is
                // not restarted every frame. Idle, by contrast, is replayed every frame while
                // nothing is unread.
                if(idle)
                {
                    animator.Play("New_Message");
                    idle = false;
                }
            }
            else
            {
                animator.Play("Idle");
                idle = true;
            }
        }
    }
}
