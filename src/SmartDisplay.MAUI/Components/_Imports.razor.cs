/*
 * Empty class whose Execute method does nothing and holds no state.
 */
namespace SmartDisplay.MAUI.Components;

public class _Imports
{
    protected void Execute()
    {
    }
}
