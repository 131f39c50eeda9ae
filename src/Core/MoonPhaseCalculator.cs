/*
 * Describes an instant as its age within a mean synodic month from a fixed new-moon epoch, an
 * illumination fraction, an eighth-based phase, and the principal phase events around it, taken
 * from MeeusMoonPhases.
 */
using MoonPhase3000.Models;

namespace MoonPhase3000.Core;

public static class MoonPhaseCalculator
{
    public const double SynodicMonth = 29.530588853;

    private static readonly DateTime EpochNewMoon = new(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc);

    public static MoonSnapshot Calculate(DateTime instant)
    {
        // ToUniversalTime treats an Unspecified kind as local time.
        var utc = instant.Kind == DateTimeKind.Utc ? instant : instant.ToUniversalTime();

        double daysSinceEpoch = (utc - EpochNewMoon).TotalDays;
        // Mod keeps age in [0, 1) before the epoch as well: -0.25 becomes 0.75.
        double age = Mod(daysSinceEpoch / SynodicMonth, 1.0);
        double days = age * SynodicMonth;

        // Age 0 gives 0, age 0.25 gives 0.5 and age 0.5 gives 1.
        double illum = (1 - Math.Cos(2 * Math.PI * age)) / 2;
        var phase = Classify(age);

        var (prev, next) = SurroundingPrincipalPhases(utc);

        return new MoonSnapshot(utc, days, age, illum, phase, prev, next);
    }

    /// <summary>
    /// Each phase spans one eighth centred on its point, and NewMoon wraps both ends.
    /// </summary>
    private static LunarPhase Classify(double f) => f switch
    {
        < 0.0625 or >= 0.9375 => LunarPhase.NewMoon,
        < 0.1875 => LunarPhase.WaxingCrescent,
        < 0.3125 => LunarPhase.FirstQuarter,
        < 0.4375 => LunarPhase.WaxingGibbous,
        < 0.5625 => LunarPhase.FullMoon,
        < 0.6875 => LunarPhase.WaningGibbous,
        < 0.8125 => LunarPhase.LastQuarter,
        _ => LunarPhase.WaningCrescent
    };

    private static (PhaseEvent Prev, PhaseEvent Next) SurroundingPrincipalPhases(DateTime utc)
    {
        long n = (long)Math.Floor((utc - EpochNewMoon).TotalDays / SynodicMonth);
        var events = new List<PhaseEvent>();

        var names = new[] { "New Moon", "First Quarter", "Full Moon", "Last Quarter" };
        for (long l = n - 1; l <= n + 1; l++)
            for (int q = 0; q < 4; q++)
                events.Add(new PhaseEvent(names[q], MeeusMoonPhases.EventUtc(l, q)));

        // Sorting makes Last and First pick the nearest events. An event exactly at utc counts as
        // previous, and either call throws if no event lies on its side.
        events.Sort((a, b) => a.Utc.CompareTo(b.Utc));

        return (events.Last(e => e.Utc <= utc), events.First(e => e.Utc > utc));
    }

    private static double Mod(double x, double m) => ((x % m) + m) % m;
}
