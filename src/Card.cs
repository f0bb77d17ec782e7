using System.Collections.Generic;
using UnityEngine;

namespace CardControl
{
    /// <summary>
    /// Sits on the card's root object and holds its style, its parts and the borders of its background.
    /// </summary>
    public class Card : MonoBehaviour
    {
        public enum Style
        {
            Audio,
            Resources,
            BigImage
        }

        /// <summary>
        /// The child objects that each style creates, by name.
        /// </summary>
        private static readonly Dictionary<Style, string[]> StyleParts = new Dictionary<Style, string[]>
        {
            [Style.Audio] = new[] { "Image", "RightImage", "LeftButton", "RightButton", "TextBg", "RightBg", "DownloadButton", "Corner" },
            [Style.Resources] = new[] { "Image", "LeftButton", "RightButton", "TextBg", "Corner" },
            [Style.BigImage] = new[] { "Image", "TextBg" },
        };

        public Style CardStyle { get; private set; }

        /// <summary>
        /// Sets CardStyle first, then swaps the old style's parts for the new one's. A style outside
        /// the three creates no parts. The background and its checkmark stay.
        /// </summary>
        public void CreateStyle(Style style)
        {
            var oldParts = StyleParts.GetValueOrDefault(CardStyle, new string[0]);
            CardStyle = style;
            foreach (var part in oldParts)
                transform.Find(part)?.SetParent(null);
            foreach (var part in StyleParts.GetValueOrDefault(style, new string[0]))
                new GameObject(part).transform.SetParent(transform);
        }

        /// <summary>
        /// The background reaches out past the card's edges by the borders:
        /// offsetMin = (-left, -bottom), offsetMax = (right, top).
        /// </summary>
        private RectTransform Background => CardUtils.GetToggleTarget(gameObject).GetComponent<RectTransform>();

        public float LeftBorder
        {
            get => -Background.offsetMin.x;
            set => Background.offsetMin = new Vector2(-value, Background.offsetMin.y);
        }

        public float RightBorder
        {
            get => Background.offsetMax.x;
            set => Background.offsetMax = new Vector2(value, Background.offsetMax.y);
        }

        public float TopBorder
        {
            get => Background.offsetMax.y;
            set => Background.offsetMax = new Vector2(Background.offsetMax.x, value);
        }

        public float BotBorder
        {
            get => -Background.offsetMin.y;
            set => Background.offsetMin = new Vector2(Background.offsetMin.x, -value);
        }
    }
}
