/*
 * Wraps a Card component and a Unity Toggle as an editor control whose inspector properties read
 * and write the card's style, selection and background borders. OnAwake caches the Card, wraps the
 * Toggle in a ControlSelectable and forwards toggle changes to OnValueChanged. Changing the style
 * rebuilds the card through Card.CreateStyle, remounts that style's sub-controls through
 * ApplyStyle, and applies a new CardSkinSuite. ApplyStyle clears every style-dependent reference
 * before filling the ones the current style uses, so parts the style lacks stay null.
 */
using System.ComponentModel;
using Autofac;
using UICommon._3dpControl;
using UICommon.Inspector;
using Common;
using Common.Serialize;
using Common._3dpControl;
using Common.Serialize.Define;
using OwnBuilt.UI;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ImageControl;
using ButtonControl;

namespace CardControl
{
    [UICommon.Serialize.DefaultValueClass]
    [Register(typeof(IControl), "CardControl")]
    public class CardControl : Control
    {
        /// <summary>
        /// Set in OnAwake from the same game object; every property below goes through it, so none
        /// of them work before OnAwake has run.
        /// </summary>
        internal Card Card;

#region Property
        [InspectorLabel("样式")]
        public Card.Style Style
        {
            get => Card.CardStyle;
            set
            {
                // Returning early on an equal style skips the rebuild and reskin, which is why the
                // factory calls ApplyStyleForce rather than assigning Style.
                if (Card.CardStyle == value)
                    return;
                Card.CreateStyle(value);
                // ApplyStyle switches on Card.CardStyle, so it must run after CreateStyle; the
                // skin suite's OnApply also reads CardStyle to pick which parts to skin.
                ApplyStyle();
                var suite = new CardSkinSuite();
                suite.ApplyNewSkin(gameObject);
            }
        }

        [InspectorLabel("选中")]
        [DefaultValue(true)]
        public bool IsSelected
        {
            get => Toggle.isOn;
            // Unity's Toggle raises onValueChanged when isOn changes, so setting this also fires
            // OnValueChanged through the listener added in OnAwake.
            set => Toggle.isOn = value;
        }

        [InspectorLabel("背景左侧外扩尺寸")]
        [DefaultValue(4f)]
        public float LeftBorder
        {
            get => Card.LeftBorder;
            set => Card.LeftBorder = value;
        }

        [InspectorLabel("背景右侧外扩尺寸")]
        [DefaultValue(4f)]
        public float RightBorder
        {
            get => Card.RightBorder;
            set => Card.RightBorder = value;
        }

        [InspectorLabel("背景顶部外扩尺寸")]
        [DefaultValue(4f)]
        public float TopBorder
        {
            get => Card.TopBorder;
            set => Card.TopBorder = value;
        }

        [DefaultValue(4f)]
        [InspectorLabel("背景底部外扩尺寸")]
        public float BotBorder
        {
            get => Card.BotBorder;
            set => Card.BotBorder = value;
        }
#endregion Property
        public UICommon._3dpControl.ControlTransition.ControlSelectable ControlSelectable { get; set; }
        public ImageControl.ImageControl ToggleTarget { get; set; }
        public ImageControl.ImageControl ToggleCheckmark { get; set; }
        public ImageControl.ImageControl Image { get; set; }
        public ImageControl.ImageControl RightImage { get; set; }
        public ButtonControl.ButtonControl RightButton { get; set; }
        public ButtonControl.ButtonControl LeftButton { get; set; }
        public ButtonControl.ButtonControl Title { get; set; }
        public ImageControl.ImageControl RightBg { get; set; }
        public ButtonControl.ButtonControl DownloadButton { get; set; }
        public ImageControl.ImageControl CornerImage { get; set; }
        private Toggle _toggle;

        private Toggle Toggle
        {
            get
            {
                if (_toggle == null)
                    _toggle = gameObject.GetComponent<Toggle>();
                return _toggle;
            }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            Card = gameObject.GetComponent<Card>();
            // CardSkinSuite.ApplyToggle passes this ControlSelectable to the selectable skin
            // suite, so it has to exist before any skin is applied.
            ControlSelectable = new UICommon._3dpControl.ControlTransition.ControlSelectable(Toggle);
            // The lambda reads OnValueChanged on every change, so a replaced event object still
            // receives calls, and a null one is skipped.
            Toggle.onValueChanged.AddListener(b => OnValueChanged?.Invoke(b));
        }


        public void SetToggleGroup(ToggleGroup toggleGroup)
        {
            // Writes _toggle directly, which OnAwake has already filled by reading the Toggle
            // property.
            _toggle.group = toggleGroup;
        }

        internal void ApplyStyleForce()
        {
            // Unlike the Style setter this has no equality check and applies no skin; it only
            // remounts the sub-controls for the current style.
            ApplyStyle();
        }

        void ApplyStyle()
        {
            // Clearing first means parts missing from the new style end up null instead of keeping
            // references from the previous style.
            Reset();
            switch (Style)
            {
                case Card.Style.Audio:
                    ApplyAudio();
                    break;
                case Card.Style.Resources:
                    ApplyResources();
                    break;
                case Card.Style.BigImage:
                    ApplyBigImage();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private void ApplyAudio()
        {
            // Audio mounts all eight style-dependent sub-controls.
            Image = CardUtils.GetImage(gameObject).Mount<ImageControl.ImageControl>();
            RightImage = CardUtils.GetRightImage(gameObject).Mount<ImageControl.ImageControl>();
            LeftButton = CardUtils.GetLeftButton(gameObject).Mount<ButtonControl.ButtonControl>();
            RightButton = CardUtils.GetRightButton(gameObject).Mount<ButtonControl.ButtonControl>();
            Title = CardUtils.GetTextBg(gameObject).Mount<ButtonControl.ButtonControl>();
            RightBg = CardUtils.GetRightBg(gameObject).Mount<ImageControl.ImageControl>();
            DownloadButton = CardUtils.GetDownloadButton(gameObject).Mount<ButtonControl.ButtonControl>();
            CornerImage = CardUtils.GetCorner(gameObject).Mount<ImageControl.ImageControl>();
        }

        private void ApplyResources()
        {
            // Resources mounts five parts, leaving RightImage, RightBg and DownloadButton null.
            Image = CardUtils.GetImage(gameObject).Mount<ImageControl.ImageControl>();
            LeftButton = CardUtils.GetLeftButton(gameObject).Mount<ButtonControl.ButtonControl>();
            RightButton = CardUtils.GetRightButton(gameObject).Mount<ButtonControl.ButtonControl>();
            Title = CardUtils.GetTextBg(gameObject).Mount<ButtonControl.ButtonControl>();
            CornerImage = CardUtils.GetCorner(gameObject).Mount<ImageControl.ImageControl>();
        }

        private void ApplyBigImage()
        {
            // BigImage has only the image and the title; the other six stay null after Reset.
            Image = CardUtils.GetImage(gameObject).Mount<ImageControl.ImageControl>();
            Title = CardUtils.GetTextBg(gameObject).Mount<ButtonControl.ButtonControl>();
        }

        void Reset()
        {
            // ToggleTarget, ToggleCheckmark and ControlSelectable are not cleared, since the
            // factory and OnAwake set them and they do not depend on the style.
            Image = null;
            RightImage = null;
            LeftButton = null;
            RightButton = null;
            Title = null;
            RightBg = null;
            DownloadButton = null;
            CornerImage = null;
        }

        /// <summary>
        /// Excluded from JSON serialization.
        /// </summary>
        [JsonIgnore]
        public Toggle.ToggleEvent OnValueChanged { get; set; } = new Toggle.ToggleEvent();
    }
}
