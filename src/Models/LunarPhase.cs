/*
 * Eight phases in cycle order with values 0 to 7; Classify returns them.
 */
namespace MoonPhase3000.Models;

public enum LunarPhase
{
    NewMoon,
    WaxingCrescent,
    FirstQuarter,
    WaxingGibbous,
    FullMoon,
    WaningGibbous,
    LastQuarter,
    WaningCrescent
}
