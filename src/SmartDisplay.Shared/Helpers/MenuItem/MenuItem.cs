/*
 * Data for one row of the settings menu: a glyph in a given font, a caption, the row type, a value
 * text and a switch state; strings start empty, not null.
 */
namespace SmartDisplay.Helpers.MenuItem
{
    public class MenuItem
    {
        public string FontFamily { get; set; } = "ExaCommonFont";
        public string ImageGlyph { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public MenuItemType MenuItemType { get; set; } = MenuItemType.None;
        public string ValueText { get; set; } = string.Empty;
        public bool SwitchCheckedBool { get; set; }
    }
}
