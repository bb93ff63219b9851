/*
 * Restores the main window's saved position and size from preferences when the window is created,
 * and saves them again after resizing. A compare-exchange flag lets only one pending save run at a
 * time; the save waits two seconds, clears the flag, then writes X, Y, Width and Height.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace SmartDisplay.MAUI;
public partial class App : Application
{
    const string Pref_MainWindowX = "MainWindowX";
    const string Pref_MainWindowY = "MainWindowY";
    const string Pref_MainWindowWidth = "MainWindowWidth";
    const string Pref_MainWindowHeight = "MainWindowHeight";

    int sizeChangedReq = 0;

    public App()
    {
        InitializeComponent();
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        Window w = new(new MainPage());

        double x = Preferences.Default.Get(Pref_MainWindowX, w.X);
        double y = Preferences.Default.Get(Pref_MainWindowY, w.Y);

        // Saved geometry is applied when either coordinate is non-negative; if both are negative,
        // the window keeps its own values.
        if (x >= 0 || y >= 0)
        {
            w.X = x;
            w.Y = y;
            w.Width = Preferences.Default.Get(Pref_MainWindowWidth, w.Width);
            w.Height = Preferences.Default.Get(Pref_MainWindowHeight, w.Height);
        }

        w.SizeChanged += (s, e) =>
        {
            // Size changes during the two-second wait are dropped, but the save reads the window's
            // values after the wait, so it still captures the latest size.
            if (Interlocked.CompareExchange(ref sizeChangedReq, 1, 0) == 0)
            {
                _ = Window_SizeChangedAsync(s, e);
            }
        };

        return w;
    }

    private async Task Window_SizeChangedAsync(object? sender, EventArgs e)
    {
        try
        {
            if (sender is Window w)
            {
                await Task.Delay(2000);
                // Clearing the flag here lets the next resize schedule a new save.
                sizeChangedReq = 0;

                if (w.X < 0 && w.Y < 0)
                {
                    return;
                }

                Preferences.Default.Set(Pref_MainWindowX, w.X);
                Preferences.Default.Set(Pref_MainWindowY, w.Y);
                Preferences.Default.Set(Pref_MainWindowWidth, w.Width);
                Preferences.Default.Set(Pref_MainWindowHeight, w.Height);
            }
        }
        catch (Exception)
        {
        }
    }
}
