/*
 * Holds user preferences that are saved as JSON; appearance defaults to Photo.
 */
namespace MoonPhase3000.Models;
 public sealed class AppSettings{public bool SouthernHemisphere{get;set;}public bool StartWithWindows{get;set;}public MoonAppearance Appearance{get;set;}=MoonAppearance.Photo;}
