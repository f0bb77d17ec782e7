/*
 * Describes the card control to the control catalog; its Type string matches the key under which
 * CardControl and its factory are registered, and it reuses the ImageControl thumbnail.
 */
using Common;
using Autofac;
using OwnBuilt.UI;
using UnityEngine;

namespace CardControl
{
    [ControlCatalog(Type = ControlCatalogAttribute.CatalogType.Control, controlType = ControlCatalogAttribute.ControlType.Other)]
    [Register(typeof(IControlInfo), "CardControlInfo")]
    public class CardControlInfo : IControlInfo
    {
        public const string ControlType = "CardControl";
        /// <inheritdoc />
        public string Type => ControlType;

        /// <inheritdoc />
        public Texture2D ThumbnailTexture => ResourceLoader.GetThumbnail("ImageControl");

        /// <inheritdoc />
        public string Tooltip => "卡片控件";

        /// <inheritdoc />
        public string ControlName => "卡片";
    }
}
