/*
 * Turns start-with-Windows on or off through a value under the current user's Run registry key.
 */
using System;
using Microsoft.Win32;
namespace MoonPhase3000.Services {
 static class StartupService{const string RunKey=@"Software\Microsoft\Windows\CurrentVersion\Run";const string ValueName="MoonPhase3000";
 /// <summary>
 /// The quoted process path keeps paths with spaces intact. Deleting ignores a missing value.
 /// </summary>
 public static void SetEnabled(bool enabled){using var key=Registry.CurrentUser.OpenSubKey(RunKey,true)??Registry.CurrentUser.CreateSubKey(RunKey);if(enabled)key.SetValue(ValueName,"\""+Environment.ProcessPath+"\"");else key.DeleteValue(ValueName,false);}
 public static bool IsEnabled(){using var key=Registry.CurrentUser.OpenSubKey(RunKey);return key?.GetValue(ValueName) is string s&&!string.IsNullOrWhiteSpace(s);} } }
