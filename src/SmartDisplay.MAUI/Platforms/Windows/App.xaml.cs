/*
 * Windows application class: loads its XAML, then builds the app through
 * MauiProgram.CreateMauiApp.
 */
namespace SmartDisplay.MAUI.WinUI;

public partial class App : MauiWinUIApplication
{
    public App()
    {
        this.InitializeComponent();
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
