/*
 * Edits the shared AppSettings in a modal dialog. The controls start from the current values, and
 * only Save writes them back before closing with a true result.
 */
using System.Windows;
using MoonPhase3000.Models;
namespace MoonPhase3000 {
public partial class SettingsWindow : Window {
    private readonly AppSettings settings;

    public SettingsWindow(AppSettings settings) {
        InitializeComponent();
        this.settings = settings;
        PhotoRadio.IsChecked = settings.Appearance == MoonAppearance.Photo;
        ClassicRadio.IsChecked = settings.Appearance == MoonAppearance.Classic;
        SouthRadio.IsChecked = settings.SouthernHemisphere;
        NorthRadio.IsChecked = !settings.SouthernHemisphere;
        StartupCheck.IsChecked = settings.StartWithWindows;
    }
    private void Save_Click(object sender, RoutedEventArgs e) {
        // Anything other than a checked Classic radio maps to Photo, and a null IsChecked counts
        // as unchecked.
        settings.Appearance = ClassicRadio.IsChecked == true ? MoonAppearance.Classic : MoonAppearance.Photo;
        settings.SouthernHemisphere = SouthRadio.IsChecked == true;
        settings.StartWithWindows = StartupCheck.IsChecked == true;
        DialogResult = true;
    }
    /// <summary>
    /// Cancel leaves the settings object untouched.
    /// </summary>
    private void Cancel_Click(object sender, RoutedEventArgs e) { DialogResult = false; }
}
}
