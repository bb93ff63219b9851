/*
 * Kinds of menu item; None is 0, the enum's default value.
 */
namespace SmartDisplay.Helpers.MenuItem
{
    public enum MenuItemType
    {
        None,
        Page,
        Switch,
        Select
    }
}
