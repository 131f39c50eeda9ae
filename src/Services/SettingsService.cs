/*
 * Loads and saves AppSettings as indented JSON under the user's local application data folder.
 */
using System;
using System.IO;
using System.Text.Json;
using MoonPhase3000.Models;
namespace MoonPhase3000.Services;
 sealed class SettingsService{
 readonly string path=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"MoonPhase3000","settings.json");
 /// <summary>
 /// A missing file, null JSON, or any read or parse error yields defaults. Undefined appearance
 /// values fall back to Photo.
 /// </summary>
 public AppSettings Load(){try{var settings=File.Exists(path)?JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(path)) ?? new AppSettings():new AppSettings();
 if(!Enum.IsDefined(settings.Appearance))settings.Appearance=MoonAppearance.Photo;return settings;}catch{return new AppSettings();}}
 public void Save(AppSettings settings){Directory.CreateDirectory(Path.GetDirectoryName(path)!);File.WriteAllText(path,JsonSerializer.Serialize(settings,new JsonSerializerOptions{WriteIndented=true}));}}
