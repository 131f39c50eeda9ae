/*
 * Two appearance values, Classic and Photo, numbered 0 and 1.
 */
namespace MoonPhase3000.Models;

public enum MoonAppearance
{
    Classic,
    Photo
}
