/*
 * Immutable results of one moon calculation, plus the principal phase events on either side with
 * their UTC times.
 */
using System;
namespace MoonPhase3000.Models {
public sealed record MoonSnapshot(DateTime Utc, double AgeDays, double CycleFraction, double Illumination, LunarPhase Phase, PhaseEvent PreviousPrincipal, PhaseEvent NextPrincipal);
public sealed record PhaseEvent(string Name, DateTime Utc);
}
