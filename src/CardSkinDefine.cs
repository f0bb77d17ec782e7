namespace CardControl
{
    /// <summary>
    /// The asset names of the card's skin; the defaults are those of its default skin.
    /// </summary>
    public class CardSkinDefine
    {
        public string Normal { get; set; } = "card_normal";
        public string Highlight { get; set; } = "card_highlight";
        public string Selected { get; set; } = "card_selected";
        public string Disable { get; set; } = "card_disable";
        public string Corner { get; set; } = "card_corner";
        public string Download { get; set; } = "card_download";
        public string TitleNormal { get; set; } = "card_title_normal";
        public string TitleHighlight { get; set; } = "card_title_highlight";
        public string TitleSelected { get; set; } = "card_title_selected";
        public string TitleDisable { get; set; } = "card_title_disable";
    }
}
