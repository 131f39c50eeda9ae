/*
 * Checks MoonPhaseCalculator.Calculate against fixed instants. The previous and next principal
 * phases must fall within three minutes of expected times. Age, illumination, cycle fraction and
 * phase name must follow the mean cycle counted from a reference new moon. A Local input must be
 * turned into UTC.
 */
using MoonPhase3000.Core;
using MoonPhase3000.Models;
using Xunit;

namespace MoonPhase3000.Tests;

public class MoonPhaseCalculatorTests
{
    /// <summary>
    /// Instant at which the tests expect age, illumination and cycle fraction all to be zero.
    /// </summary>
    private static readonly DateTime ReferenceNewMoon = new(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc);

    private static void Near(string name, DateTime expected, PhaseEvent actual)
    {
        Assert.Equal(name, actual.Name);
        // Allows three minutes of error either way; the expected times have Unspecified kind, and
        // DateTime subtraction compares ticks alone, so they act as UTC.
        Assert.InRange((actual.Utc - expected).TotalMinutes, -3, 3);
    }

    [Fact]
    public void PreviousAndNextPrincipalPhasesMatchPublishedTimes()
    {
        var s = MoonPhaseCalculator.Calculate(new DateTime(2024, 1, 15, 0, 0, 0, DateTimeKind.Utc));
        Near("New Moon", new DateTime(2024, 1, 11, 11, 57, 0), s.PreviousPrincipal);
        Near("First Quarter", new DateTime(2024, 1, 18, 3, 53, 0), s.NextPrincipal);
        Assert.Equal(LunarPhase.WaxingCrescent, s.Phase);

        // Three days after that first quarter, so it becomes the previous principal phase and the
        // full moon the next one.
        s = MoonPhaseCalculator.Calculate(new DateTime(2024, 1, 21, 0, 0, 0, DateTimeKind.Utc));
        Near("First Quarter", new DateTime(2024, 1, 18, 3, 53, 0), s.PreviousPrincipal);
        Near("Full Moon", new DateTime(2024, 1, 25, 17, 54, 0), s.NextPrincipal);
    }

    [Fact]
    public void AgeIlluminationAndPhaseFollowTheMeanCycle()
    {
        var s = MoonPhaseCalculator.Calculate(ReferenceNewMoon);
        Assert.Equal(0, s.AgeDays, 6);
        Assert.Equal(0, s.Illumination, 6);
        Assert.Equal(LunarPhase.NewMoon, s.Phase);

        // A quarter month before the reference new moon is three quarters into the previous cycle.
        s = MoonPhaseCalculator.Calculate(ReferenceNewMoon.AddDays(-MoonPhaseCalculator.SynodicMonth / 4));
        Assert.Equal(0.75, s.CycleFraction, 6);
        Assert.Equal(LunarPhase.LastQuarter, s.Phase);
        Assert.Equal(0.5, s.Illumination, 6);

        // The new moon band ends one sixteenth into the cycle.
        var boundary = ReferenceNewMoon.AddDays(MoonPhaseCalculator.SynodicMonth / 16);
        // A minute on each side pins the switch from NewMoon to WaxingCrescent to within two
        // minutes of the boundary.
        Assert.Equal(LunarPhase.NewMoon, MoonPhaseCalculator.Calculate(boundary.AddMinutes(-1)).Phase);
        Assert.Equal(LunarPhase.WaxingCrescent, MoonPhaseCalculator.Calculate(boundary.AddMinutes(1)).Phase);
    }

    [Fact]
    public void LocalInstantIsConvertedToUtc()
    {
        var local = new DateTime(2024, 1, 15, 12, 0, 0, DateTimeKind.Local);
        var s = MoonPhaseCalculator.Calculate(local);
        Assert.Equal(DateTimeKind.Utc, s.Utc.Kind);
        Assert.Equal(local.ToUniversalTime(), s.Utc);
        // Passing the converted UTC instant directly must give an equal result, so the conversion
        // is the only effect of the Local kind.
        Assert.Equal(MoonPhaseCalculator.Calculate(local.ToUniversalTime()), s);
    }
}
