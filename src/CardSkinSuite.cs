/*
 * Registers skins for a card's parts using the asset names held in CardSkinDefine. OnApply always
 * skins the toggle first, then picks which parts to skin from the Card's current style. Most child
 * suites are given this suite's DefaultIdentifier. Because it reads CardControl.ControlSelectable,
 * the target must already carry an initialized CardControl.
 */
using Autofac;
using Common._3dpControl;
using UICommon._3dpControl;
using ImageControl;
using Newtonsoft.Json;
using ButtonControl;
using OwnBuilt.UI;
using UnityEngine;

namespace CardControl
{
    [Register(typeof(SkinSuiteBase), typeof(CardControl))]
    public class CardSkinSuite : SkinSuiteBase
    {
        /// <inheritdoc />
        public override string DefaultIdentifier { get; set; } = "3795df4f-9ed8-4751-82d4-a7311e0a0961";

        /// <summary>
        /// Asset names for the skinnable states; a new suite starts with a default instance, and
        /// that is what CardControl's Style setter applies.
        /// </summary>
        public CardSkinDefine CardSkinDefine { get; set; } = new CardSkinDefine();

        /// <inheritdoc />
        protected override void OnApply(GameObject target)
        {
            ApplyToggle(target);
            var card = target.GetComponent<Card>();
            // Resources skins corner, title and buttons; BigImage only the title; Audio corner,
            // buttons and download. Any other style throws.
            switch (card.CardStyle)
            {
                case Card.Style.Resources:
                    ApplyResources(target);
                    break;

                case Card.Style.BigImage:
                    ApplyBigImage(target);
                    break;

                case Card.Style.Audio:
                    ApplyAudio(target);
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private void ApplyToggle(GameObject target)
        {
            var toggleControl = target.GetComponent<CardControl>();
            // The root's selection transitions use Highlight, Selected for the pressed state, and
            // Disable; no normal state is set here.
            RegisterAsSkin(target, new UICommon._3dpControl.ControlTransition.SelectableSkinSuite(toggleControl.ControlSelectable)
            {
                DefaultIdentifier = DefaultIdentifier,
                Highlight = CardSkinDefine.Highlight,
                Pressed = CardSkinDefine.Selected,
                Disable = CardSkinDefine.Disable,
            });

            // The checkmark shows the Selected asset and the toggle target the Normal asset, so
            // the checked look matches the pressed transition.
            RegisterAsSkin(CardUtils.GetToggleCheckmark(target), new ImageSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = new ImageSkinDefine()
                {
                    AssetName = CardSkinDefine.Selected,
                }
            });
            RegisterAsSkin(CardUtils.GetToggleTarget(target), new ImageSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = new ImageSkinDefine()
                {
                    AssetName = CardSkinDefine.Normal,
                }
            });
        }

        private void ApplyAudio(GameObject target)
        {
            ApplyCorner(CardUtils.GetCorner(target));
            ApplyBtn(target);
            ApplyDownload(target);
        }

        private void ApplyResources(GameObject target)
        {
            ApplyCorner(CardUtils.GetCorner(target));
            ApplyTitle(CardUtils.GetTextBg(target));
            ApplyBtn(target);
        }

        private void ApplyBigImage(GameObject target)
        {
            ApplyTitle(CardUtils.GetTextBg(target));
        }

        private void ApplyBtn(GameObject target)
        {
            // Both buttons share one ButtonSkinSuite built with its own defaults; no
            // DefaultIdentifier or CardSkinDefine asset is passed.
            RegisterAsSkin(new[] { CardUtils.GetLeftButton(target), CardUtils.GetRightButton(target) },
                                    new ButtonSkinSuite());
        }

        private void ApplyDownload(GameObject target)
        {
            // All four states use the Download asset, so the download button looks the same in
            // every state.
            RegisterAsSkin(CardUtils.GetDownloadButton(target), new ButtonSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine()
                {
                    Normal = CardSkinDefine.Download,
                    Highlight = CardSkinDefine.Download,
                    Pressed = CardSkinDefine.Download,
                    Disable = CardSkinDefine.Download
                }
            });
        }

        private void ApplyCorner(GameObject target)
        {
            // The nested initializer sets AssetName on the ImageSkinDefine the suite already holds
            // instead of creating a new one, so that instance must be non-null.
            RegisterAsSkin(target, new ImageSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine =
                {
                    AssetName = CardSkinDefine.Corner
                }
            });
        }

        private void ApplyTitle(GameObject target)
        {
            // Each of the four title states maps to its own Title asset.
            RegisterAsSkin(target, new ButtonSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine()
                {
                    Normal = CardSkinDefine.TitleNormal,
                    Highlight = CardSkinDefine.TitleHighlight,
                    Pressed = CardSkinDefine.TitleSelected,
                    Disable = CardSkinDefine.TitleDisable
                }
            });
        }
    }
}
