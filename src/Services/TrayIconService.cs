/*
 * Keeps a tray icon whose image and tooltip show the current phase. It redraws at construction,
 * every ten minutes from a dispatcher timer, and from the Refresh menu item. Menu items and a left
 * click only raise events, and App decides what they do. Settings are read on each refresh, so
 * changes to the shared object appear on the next one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Threading;
using MoonPhase3000.Core;
using MoonPhase3000.Models;
using System.Text.RegularExpressions;
namespace MoonPhase3000.Services {
 sealed class TrayIconService:IDisposable{
 private readonly AppSettings settings;
 public event EventHandler? OpenRequested;public event EventHandler? SettingsRequested;public event EventHandler? AboutRequested;public event EventHandler? ExitRequested;
 readonly NotifyIcon icon=new();readonly DispatcherTimer timer=new(){Interval=TimeSpan.FromMinutes(10)};Icon? current;
 public TrayIconService(AppSettings settings){this.settings=settings;var menu=new ContextMenuStrip();menu.Items.Add("Open MoonPhase 3000",null,(_,_)=>OpenRequested?.Invoke(this,EventArgs.Empty));menu.Items.Add("Settings...",null,(_,_)=>SettingsRequested?.Invoke(this,EventArgs.Empty));menu.Items.Add("Refresh",null,(_,_)=>Refresh());menu.Items.Add("About...",null,(_,_)=>AboutRequested?.Invoke(this,EventArgs.Empty));menu.Items.Add(new ToolStripSeparator());menu.Items.Add("Exit",null,(_,_)=>ExitRequested?.Invoke(this,EventArgs.Empty));icon.ContextMenuStrip=menu;icon.Text="MoonPhase 3000";icon.MouseClick+=(_,e)=>{if(e.Button==MouseButtons.Left)OpenRequested?.Invoke(this,EventArgs.Empty);};timer.Tick+=(_,_)=>Refresh();Refresh();icon.Visible=true;timer.Start();}
 /// <summary>
 /// The new icon is assigned before the old one is disposed, so the tray never holds a disposed
 /// Icon. The tooltip text is cut to 63 characters.
 /// </summary>
 public void Refresh(){var s=MoonPhaseCalculator.Calculate(DateTime.UtcNow);var next=MoonIconRenderer.Create(s.CycleFraction,settings.SouthernHemisphere,settings.Appearance);var old=current;current=next;icon.Icon=next;string text=$"MoonPhase 3000 - {Friendly(s.Phase.ToString())}, {s.Illumination:P0}";if(text.Length>63)text=text[..63];icon.Text=text;old?.Dispose();}
 private static string Friendly(string s)=>Regex.Replace(s,"([a-z])([A-Z])","$1 $2");
 public void Dispose(){timer.Stop();icon.Visible=false;current?.Dispose();icon.Dispose();}}
}
