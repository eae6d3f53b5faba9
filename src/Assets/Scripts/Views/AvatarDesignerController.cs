/*
 * Runs the avatar editor. The face starts either from a newly generated one or from a player's
 * current face. It keeps that original alongside a separate working copy. Part and colour buttons
 * change only the working copy and redraw the portrait. Reset copies the original back, and save
 * or skip hand the working copy to subscribers. Choosing a category hides the category buttons and
 * fills a scrolling list with clones of a hidden template button, one per option.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class AvatarDesignerController : BaseViewController<AvatarDesignerView>
    {
        /// <summary>
        /// Scale applied to each option's preview image, per part. Parts not listed use 1.
        /// </summary>
        public readonly Dictionary<String, float> itemScales = new Dictionary<string, float>() {
            { "Face", 1.5f }, { "Eyes", 3f }, { "Moustache", 4f }, { "Beard", 2f }, { "Hair", 2f } };
        /// <summary>
        /// Added to both the min and max y anchors of a preview image, shifting it vertically by
        /// that fraction of its parent's height. For example, Hair at -0.3 moves down by 30%.
        /// </summary>
        public readonly Dictionary<String, float> itemOffsets = new Dictionary<string, float>() {
            { "Face", 0f }, { "Eyes", -0.18f }, { "Moustache", 0f }, { "Beard", 0.1f }, { "Hair", -0.3f } };
        /// <summary>
        /// Parts set to false have no "none" option, so their item IDs start at 1 rather than 0.
        /// </summary>
        public readonly Dictionary<String, bool> allowsNone = new Dictionary<string, bool>() {
            { "Face", false }, { "Eyes", false }, { "Moustache", true }, { "Beard", true }, { "Hair", true } };

        public event Action<FaceData> OnSaveFace;
        public event Action<FaceData> OnSkipPressed;
        /// <summary>
        /// The starting face is kept unchanged so HandleReset can restore it.
        /// </summary>
        private FaceData originFaceData;
        private FaceData newFaceData;
        private Color hairColor;
        private FaceGenerator faceGenerator;

        public AvatarDesignerController(bool showSkip = false)
        {
            faceGenerator = new FaceGenerator();
            // The skip button shows only when the caller asks for it. The player-based constructor
            // always hides it.
            View.skipOnboarding.gameObject.SetActive(showSkip);
            SetUp(faceGenerator.Generate());
        }

        public AvatarDesignerController(Player player)
        {
            faceGenerator = new FaceGenerator();
            View.skipOnboarding.gameObject.SetActive(false);
            SetUp(player.FaceData);
        }

        private void SetUp(FaceData initalFaceData)
        {
            originFaceData = initalFaceData;
            // The copy is made field by field, so edits to newFaceData never reach the original
            // face. Reset depends on this.
            newFaceData = new FaceData
            {
                FaceID = initalFaceData.FaceID,
                SkinColor = initalFaceData.SkinColor,
                BeardID = initalFaceData.BeardID,
                EyesID = initalFaceData.EyesID,
                HairColor = initalFaceData.HairColor,
                MoustacheID = initalFaceData.MoustacheID,
                HairID = initalFaceData.HairID
            };

            SetUpButtons();
            UpdateAvatar();
        }

        private void HandleSkipPressed()
        {
            // Without a subscriber, pressing skip does nothing.
            if (OnSkipPressed != null)
            {
                OnSkipPressed(newFaceData);
            }
        }

        private void SetUpButtons()
        {
            View.random.onClick.AddListener(HandleRandom);
            View.reset.onClick.AddListener(HandleReset);
            View.nextButton.onClick.AddListener(HandleSave);
            View.skipOnboarding.onClick.AddListener(HandleSkipPressed);
            View.faceButton.onClick.AddListener(() => SelecPart("Face"));
            View.hairButton.onClick.AddListener(() => SelecPart("Hair"));
            View.eyesButton.onClick.AddListener(() => SelecPart("Eyes"));
            View.moustacheButton.onClick.AddListener(() => SelecPart("Moustache"));
            View.beardButton.onClick.AddListener(() => SelecPart("Beard"));
            View.hairColorButton.onClick.AddListener(() => SelectHairColor());
            // Back leaves the choices list and returns to the category buttons and the next
            // button.
            View.partBackButton.onClick.AddListener(() => {
                View.bodyPartContainer.gameObject.SetActive(true);
                View.bodyPartChoicesContainer.gameObject.SetActive(false);
                View.partBackButton.gameObject.SetActive(false);
                View.nextButton.gameObject.SetActive(true);
            });
            View.close.onClick.AddListener(Close);
        }

        private void PrepareForPartsSelection()
        {
            View.bodyPartContainer.gameObject.SetActive(false);
            View.bodyPartChoicesContainer.gameObject.SetActive(true);
            View.nextButton.gameObject.SetActive(false);
            View.partBackButton.gameObject.SetActive(true);

            // The template stays in the container, hidden, as the source for every clone.
            View.partTemplateButton.gameObject.SetActive(false);

            // Destroy all children except the template
            foreach (Transform child in View.bodyPartChoicesContentContainer)
            {
                // Destroy takes effect at the end of the frame, so removing children during this
                // loop does not disturb the iteration.
                if (child != View.partTemplateButton.transform)
                {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
        }

        private void SelecPart(String part)
        {
            PrepareForPartsSelection();
            // items holds the number of options for each part.
            int itemsCount = faceGenerator.items[part];
            for (int i = 0; i < itemsCount; i++)
            {
                int itemID = i;
                // Example: with a count of 3, Eyes get IDs 1, 2 and 3, while Beard gets 0, 1 and
                // 2, where 0 is "none".
                if (!allowsNone[part])
                {
                    itemID++;
                }
                // Colourable parts get one button for each item and colour pair. For example, 2
                // faces with 4 colours give 8 buttons.
                if (IsColorable(part))
                {
                    for (int j = 0; j < faceGenerator.Colors[part].Length; j++)
                    {
                        string colorHex = faceGenerator.Colors[part][j];
                        // The final argument hides the preview for item 0, which only appears for
                        // parts that allow none.
                        CreateButton(part, itemID, true, RandomUtils.HexToColor(colorHex), itemID == 0);
                    }
                }
                else
                {
                    CreateButton(part, itemID, false, new Color(), itemID == 0);
                }
            }
        }

        private void SelectHairColor()
        {
            PrepareForPartsSelection();
            // Hair colour swatches change only HairColor and leave the hair style as it is.
            for (int j = 0; j < faceGenerator.Colors["Hair"].Length; j++)
            {
                string colorHex = faceGenerator.Colors["Hair"][j];
                CreateColorButton(RandomUtils.HexToColor(colorHex));
            }
        }

        private void CreateColorButton(Color color)
        {
            Button partSelection = UnityEngine.Object.Instantiate(View.partTemplateButton);
            Image creationImage = partSelection.transform.Find("Image").GetComponent<Image>();
            creationImage.sprite = View.colorSwatchSprite;
            creationImage.color = color;
            // The swatch image is drawn at 80% of its template size.
            creationImage.transform.localScale = Vector3.one * 0.8f;
            partSelection.transform.SetParent(View.bodyPartChoicesContentContainer, false);
            partSelection.onClick.AddListener(() => {
                newFaceData.UpdateColor("Hair", RandomUtils.ColorToHex(color));
                UpdateAvatar();
            });
            partSelection.gameObject.SetActive(true);
        }

        private void CreateButton(string part, int partId, bool useColor = false, Color color = new Color(), bool disable = false)
        {
            Button partSelection = UnityEngine.Object.Instantiate(View.partTemplateButton);
            Image creationImage = partSelection.transform.Find("Image").GetComponent<Image>();

            // The part scale is shared by the preview image and, for faces, by the outline clone.
            Vector3 scale = Vector3.one * (itemScales.ContainsKey(part) ? itemScales[part] : 1f);

            if (part == "Face")
            {
                // Faces get a second image, cloned from the first, that carries the outline sprite
                // under the same parent.
                Image outline = UnityEngine.Object.Instantiate(creationImage);
                outline.sprite = FaceAssets.Load(partId, "outline");
                outline.transform.SetParent(creationImage.transform.parent, false);

                creationImage.sprite = FaceAssets.Load(partId, part);
                outline.transform.localScale = scale;

            }
            else
            {
                // Parts other than the face are previewed using face 1's assets.
                int face = 1;
                creationImage.sprite = FaceAssets.Load(face, part, partId);
            }

            creationImage.transform.localScale = scale;

            if (disable)
                creationImage.gameObject.SetActive(false);

            if (useColor)
            {
                creationImage.color = color;
            }
            else if (part == "Beard" || part == "Moustache" || part == "Hair")
            {
                // Uncoloured hair, beard and moustache previews take the portrait's hair colour at
                // the moment the list is built.
                creationImage.color = View.portrait.HairColor;
            }

            if (itemOffsets.ContainsKey(part))
            {
                Vector2 max = creationImage.rectTransform.anchorMax;
                Vector2 min = creationImage.rectTransform.anchorMin;
                min.y += itemOffsets[part];
                max.y += itemOffsets[part];
                creationImage.rectTransform.anchorMax = max;
                creationImage.rectTransform.anchorMin = min;
            }

            partSelection.transform.SetParent(View.bodyPartChoicesContentContainer, false);
            // A click stores the item ID and, for coloured buttons, the colour as hex, then
            // redraws the portrait.
            partSelection.onClick.AddListener(() =>
            {
                newFaceData.UpdateItemID(part, partId);
                if (useColor)
                {
                    newFaceData.UpdateColor(part, RandomUtils.ColorToHex(color));
                }
                UpdateAvatar();
            });
            partSelection.gameObject.SetActive(true);
        }

        private void UpdateAvatar()
        {
            View.portrait.Setup(newFaceData);
        }

        private void HandleReset()
        {
            newFaceData = new FaceData
            {
                FaceID = originFaceData.FaceID,
                SkinColor = originFaceData.SkinColor,
                BeardID = originFaceData.BeardID,
                EyesID = originFaceData.EyesID,
                HairColor = originFaceData.HairColor,
                MoustacheID = originFaceData.MoustacheID,
                HairID = originFaceData.HairID
            };
            UpdateAvatar();
        }

        private void HandleSave()
        {
            if (OnSaveFace != null) {
                OnSaveFace(newFaceData);
            }
        }

        private void HandleRandom()
        {
            // Randomising replaces the whole working copy but leaves the original alone, so reset
            // still goes back to the starting face.
            newFaceData = faceGenerator.Generate();
            UpdateAvatar();
        }

        private static bool IsColorable(string part)
        {
            // Only Face gets per-item colour buttons. Hair colour has its own swatch list.
            return part == "Face";
        }

        protected override string ViewResourcePath
        {
            get { return "AvatarDesigner"; }
        }
    }
}
