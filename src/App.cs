/*
 * Runs the program from the tray. Startup loads settings, builds the main window and the tray
 * icon, and routes their request events to the show, settings, about and exit handlers. One
 * AppSettings instance is shared with the tray and the settings dialog.
 */
using System.Windows;
using MoonPhase3000.Models;
using MoonPhase3000.Services;
namespace MoonPhase3000 { public class App:Application{ readonly SettingsService settingsService=new(); AppSettings settings=new(); TrayIconService? tray; MainWindow? window; bool exiting; protected override void OnStartup(StartupEventArgs e){base.OnStartup(e);ShutdownMode=ShutdownMode.OnExplicitShutdown;
 // The registry Run entry, not the saved file, decides the start-with-Windows flag.
 settings=settingsService.Load();settings.StartWithWindows=StartupService.IsEnabled();
 window=new MainWindow();window.HideRequested+=(_,_)=>window.Hide();window.SettingsRequested+=(_,_)=>ShowSettings();
 tray=new TrayIconService(settings);tray.OpenRequested+=(_,_)=>ShowWindow();tray.SettingsRequested+=(_,_)=>ShowSettings();tray.AboutRequested+=(_,_)=>ShowAbout();tray.ExitRequested+=(_,_)=>ExitApp();}
 /// <summary>
 /// Switching Topmost on and then off brings the window to the front.
 /// </summary>
 void ShowWindow(){if(window is null)return;window.RefreshMoon();if(!window.IsVisible)window.Show();if(window.WindowState==WindowState.Minimized)window.WindowState=WindowState.Normal;window.Activate();window.Topmost=true;window.Topmost=false;window.Focus();}
 void ShowSettings(){if(window is null)return;var w=new SettingsWindow(settings);if(window.IsVisible)w.Owner=window;if(w.ShowDialog()==true){settingsService.Save(settings);StartupService.SetEnabled(settings.StartWithWindows);tray?.Refresh();window.RefreshMoon();}}
 void ShowAbout(){var w=new AboutWindow();if(window?.IsVisible==true)w.Owner=window;w.ShowDialog();}
 /// <summary>
 /// AllowClose lets MainWindow's OnClosing really close instead of hiding. The exiting flag stops
 /// OnExit from disposing the tray a second time.
 /// </summary>
 void ExitApp(){exiting=true;tray?.Dispose();if(window is not null){window.AllowClose=true;window.Close();}Shutdown();}
 protected override void OnExit(ExitEventArgs e){if(!exiting)tray?.Dispose();base.OnExit(e);} }
}
