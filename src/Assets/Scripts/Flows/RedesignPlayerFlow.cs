/*
 * Lets the user edit an existing player. A details form prefilled from the player opens first,
 * then the avatar designer. Edits go to a clone in between, and the original player is changed and
 * OnFlowCompleted raised only once a face is saved.
 */
using System;

using Assets.Scripts.Helpers;
using Assets.Scripts.Events;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models;
using Assets.Scripts.Views;
using UnityEngine;
using Facebook.Unity;

namespace Assets.Scripts.Flows
{
	public class RedesignPlayerFlow
	{
		public event Action OnFlowCompleted;
		private CreatePlayerDetailsController detailsController;
		private AvatarDesignerController avatarDesigner;
		private Player model;
		private Player updatedModel;

		private PlayerCreationArgs playerCreationArgs;

		public RedesignPlayerFlow(Player player)
		{
			this.playerCreationArgs = new PlayerCreationArgs()
			{
				Age = player.Age,
				FirstName = player.FirstName,
				LastName = player.LastName,
				Nickname = player.Nickname,
				FaceData = player.FaceData,
				Occupation = player.Occupation
			};

			this.model = player;
			// The clone is the working copy handed to the avatar designer. The original model is
			// redesigned only in HandleUserAvatarComplete.
			this.updatedModel = player.Clone();
			this.detailsController = new CreatePlayerDetailsController(this.playerCreationArgs);
			this.detailsController.View.close.gameObject.SetActive(true);

			this.detailsController.OnSubmit += this.HandleUserDetailsComplete;
		}

		private void HandleUserDetailsComplete(PlayerCreationArgs args)
		{
			this.playerCreationArgs = args;
			// The form's FaceData is replaced by the clone's current face, so the details step
			// never changes the face.
			this.playerCreationArgs.FaceData = this.updatedModel.FaceData;
			this.playerCreationArgs.Nickname = args.Nickname;

			// The clone is updated with the new details before the avatar designer is built from
			// it.
			this.updatedModel.Redesign(this.playerCreationArgs);
			this.avatarDesigner = new AvatarDesignerController(this.updatedModel);
			this.avatarDesigner.OnSaveFace += this.HandleUserAvatarComplete;
		}

		private void HandleUserAvatarComplete(FaceData faceData)
		{
			this.playerCreationArgs.FaceData = faceData;
			// Both the clone and the original get the same args, including the newly saved face,
			// before both screens close.
			this.updatedModel.Redesign(this.playerCreationArgs);
			this.model.Redesign(this.playerCreationArgs);

			this.detailsController.Close();
			this.avatarDesigner.Close();

			if (this.OnFlowCompleted != null) {
				this.OnFlowCompleted();
			}
		}
	}
}
