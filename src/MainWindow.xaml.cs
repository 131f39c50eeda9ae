/*
 * Shows the moon state computed by MoonPhaseCalculator and formats its UTC results in the local
 * time zone. Closing only hides the window unless App sets AllowClose first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MoonPhase3000.Core;
using MoonPhase3000.Models;
using System.Text.RegularExpressions;
namespace MoonPhase3000 { public partial class MainWindow:Window{ public bool AllowClose{get;set;} public event EventHandler? HideRequested; public event EventHandler? SettingsRequested; public MainWindow(){InitializeComponent();RefreshMoon();}
 /// <summary>
 /// Every time shown, apart from the UTC line, is converted from the snapshot's UTC values into the
 /// local zone.
 /// </summary>
 public void RefreshMoon(){var s=MoonPhaseCalculator.Calculate(DateTime.UtcNow);var zone=TimeZoneInfo.Local;var local=TimeZoneInfo.ConvertTimeFromUtc(s.Utc,zone);PhaseText.Text=Split(s.Phase.ToString());AgeText.Text=$"Moon is {s.AgeDays:F1} days old";IlluminationText.Text=$"{s.Illumination:P1} illuminated";PreviousText.Text=FormatEvent(s.PreviousPrincipal,zone);NextText.Text=FormatEvent(s.NextPrincipal,zone);LocalText.Text=$"Local time: {local:dddd, MMMM d, yyyy  h:mm tt}";UtcText.Text=$"Calculated {s.Utc:yyyy-MM-dd HH:mm:ss} UTC • {zone.DisplayName}";}
 /// <summary>
 /// Renders the event name, then its local date, then its local time, each on its own line.
 /// </summary>
 static string FormatEvent(PhaseEvent e,TimeZoneInfo zone)=>$"{e.Name}\n{TimeZoneInfo.ConvertTimeFromUtc(e.Utc,zone):dddd, MMMM d, yyyy\nh:mm tt}";
 /// <summary>
 /// Inserts a space at each change from lower to upper case, so "FirstQuarter" becomes "First
 /// Quarter".
 /// </summary>
 static string Split(string s)=>Regex.Replace(s,"([a-z])([A-Z])","$1 $2");
 void Refresh_Click(object s,RoutedEventArgs e)=>RefreshMoon();void Settings_Click(object s,RoutedEventArgs e)=>SettingsRequested?.Invoke(this,EventArgs.Empty);void About_Click(object s,RoutedEventArgs e)=>new AboutWindow{Owner=this}.ShowDialog();void Close_Click(object s,RoutedEventArgs e)=>Hide();
 /// <summary>
 /// Cancelling the close keeps the window object alive so the tray can show it again. The close
 /// button only hides the window and does not raise HideRequested.
 /// </summary>
 protected override void OnClosing(CancelEventArgs e){if(!AllowClose){e.Cancel=true;Hide();HideRequested?.Invoke(this,EventArgs.Empty);}base.OnClosing(e);} }
}
