/*
 * Draws a player portrait from FaceData as layered images: a skin-tinted face, an outline, and
 * eyes, hair, moustache and beard layers, the last three tinted with the hair colour. The Setup
 * overloads build on each other. Each one calls the next plainer overload, then adds the team
 * background colour, and the richest also adds the outline colour and rating.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;

namespace Assets.Scripts.ViewComponents
{
	public class PlayerPortraitView : MonoBehaviour
	{
		[SerializeField] private Image background;
		[SerializeField] private Image outline;
		[SerializeField] private Image face;
		[SerializeField] private Image eyes;
		[SerializeField] private Image hair;
		[SerializeField] private Image moustache;
		[SerializeField] private Image beard;
		[SerializeField] private Text ratingText;
		[SerializeField] private Color defaultOutlineColor = Color.black;

		public Color DefaultOutlineColor { get { return defaultOutlineColor; } }

		public Color HairColor { get; private set; }

		public void Setup(FaceData faceData)
		{
			HairColor = faceData.HairColor.HexToColor();

			face.sprite = FaceAssets.Load(faceData.FaceID, FaceAssets.FACE);
			face.color = faceData.SkinColor.HexToColor();
			outline.sprite = FaceAssets.Load(faceData.FaceID, "outline");

			SetPart(eyes, FaceAssets.Load(faceData.FaceID, FaceAssets.EYES, faceData.EyesID), Color.white);
			SetPart(hair, FaceAssets.Load(faceData.FaceID, FaceAssets.HAIR, faceData.HairID), HairColor);
			SetPart(moustache, FaceAssets.Load(faceData.FaceID, FaceAssets.MOUSTACHE, faceData.MoustacheID), HairColor);
			SetPart(beard, FaceAssets.Load(faceData.FaceID, FaceAssets.BEARD, faceData.BeardID), HairColor);

			// Hidden here so that only the four-argument overload, which runs afterwards, can show
			// a rating.
			ratingText.gameObject.SetActive(false);
		}

		public void Setup(FaceData faceData, Color teamColor)
		{
			Setup(faceData);
			background.color = teamColor;
		}

		public void Setup(FaceData faceData, Color teamColor, Color? outlineColor, int rating)
		{
			Setup(faceData, teamColor);
			// A null outline colour falls back to the serialized default, which is black unless
			// set in the inspector.
			SetOutlineColour(outlineColor ?? DefaultOutlineColor);

			// A rating of 0 means none is shown
			ratingText.gameObject.SetActive(rating > 0);
			ratingText.text = rating.ToString();
		}

		public void Setup(Player player)
		{
			Setup(player.FaceData, player.Team.PrimaryColor);
		}

		public void SetOutlineColour(Color color)
		{
			outline.color = color;
		}

		private void SetPart(Image part, Sprite sprite, Color color)
		{
			part.sprite = sprite;
			part.color = color;
			// A missing sprite hides the layer instead of drawing a plain tinted rectangle, so a
			// face with no beard sprite shows no beard.
			part.enabled = sprite != null;
		}
	}
}
