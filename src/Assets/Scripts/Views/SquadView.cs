/*
 * Holds the squad screen's references: the container for player cards, the card prefab, and the
 * close, info, league, training and fixtures buttons.
 */
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.ViewComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {
    public class SquadView : BaseView {
        public Transform parentContainer;
        public Button closeButton, infoButton, league, training, fixtures;
        public PlayerCardListElement cardPrefab;
    }
}
