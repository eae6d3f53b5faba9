using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views.Mobile
{
    [RequireComponent(typeof(Animator))]
    public class MobilePhoneView : BaseView
    {
        // Text of the message
        public Text text;
        // The confirm button, clicking it will resolve the message.
        public Button confirm;

        [SerializeField]
        private Animator animator;
        
        /// <summary>
        /// Show and Hide only play Animator states. base.Show and base.Hide are never called here.
        /// </summary>
        public override void Hide() {
            animator.Play("Mobile_Close");
        }
        public override void Show() {
            animator.Play("Mobile_Open");
        }
    }
}
