/*
 * Content page set as the main window's root; it only loads its markup.
 */
using SmartDisplay.Shared;

namespace SmartDisplay.MAUI;

public partial class MainPage : ContentPage
{
    public MainPage()
    {
        InitializeComponent();
    }
}
