using UnityEngine;
using UnityEngine.UI;

namespace CardControl
{
    public class CardCreator
    {
        /// <summary>
        /// Builds a new card template: a selected toggle, its background with the checkmark under
        /// it, and a Card with its default style's parts and borders of 4.
        /// </summary>
        public GameObject Create()
        {
            var template = new GameObject("Card");
            template.AddComponent<Toggle>().isOn = true;
            var background = new GameObject("Background");
            background.transform.SetParent(template.transform);
            new GameObject("Checkmark").transform.SetParent(background.transform);
            var card = template.AddComponent<Card>();
            card.CreateStyle(card.CardStyle);
            card.LeftBorder = card.RightBorder = card.TopBorder = card.BotBorder = 4f;
            return template;
        }
    }
}
