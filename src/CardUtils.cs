using UnityEngine;

namespace CardControl
{
    /// <summary>
    /// Finds the parts of a card under its root object by name; null where its style has no such part.
    /// </summary>
    public static class CardUtils
    {
        public static GameObject GetToggleTarget(GameObject card) => Find(card, "Background");

        /// <summary>
        /// The checkmark sits under the background.
        /// </summary>
        public static GameObject GetToggleCheckmark(GameObject card) => Find(GetToggleTarget(card), "Checkmark");

        public static GameObject GetImage(GameObject card) => Find(card, "Image");

        public static GameObject GetRightImage(GameObject card) => Find(card, "RightImage");

        public static GameObject GetLeftButton(GameObject card) => Find(card, "LeftButton");

        public static GameObject GetRightButton(GameObject card) => Find(card, "RightButton");

        public static GameObject GetTextBg(GameObject card) => Find(card, "TextBg");

        public static GameObject GetRightBg(GameObject card) => Find(card, "RightBg");

        public static GameObject GetDownloadButton(GameObject card) => Find(card, "DownloadButton");

        public static GameObject GetCorner(GameObject card) => Find(card, "Corner");

        private static GameObject Find(GameObject parent, string name) => parent.transform.Find(name)?.gameObject;
    }
}
