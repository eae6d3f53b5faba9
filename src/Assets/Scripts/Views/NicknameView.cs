/*
 * Unity references for the nickname screen: its buttons and the nickname, first name and last name
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class NicknameView : BaseView
    {
        public Button next;
        public Button close;
        public Button random;

        public Text nickname;

        public Text first;
        public Text last;
    }
}
