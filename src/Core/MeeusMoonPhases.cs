/*
 * Computes the UTC instant of a lunation's new moon, first quarter, full moon or last quarter from
 * polynomial and periodic sine series. EventUtc turns the lunation and quarter into a quarter-step
 * count k and a time measure t, derives a mean Julian day and four angles, adds a correction from
 * NewFull or Quarter plus the shared Additional terms, then converts to DateTime. The helpers hold
 * no shared state.
 */
namespace MoonPhase3000.Core;

internal static class MeeusMoonPhases
{
    private static double ToRadians(double d) => d * Math.PI / 180d;

    /// <summary>
    /// Multiplies k to give t, the time measure used in the higher-order polynomial terms below.
    /// </summary>
    private const double CenturiesPerLunation = 0.0008085054776246109;

    public static DateTime EventUtc(long lunation, int quarter)
    {
        // k counts lunations in quarter steps: lunation 10 with quarter 1 gives 10.25, with
        // quarter 2 gives 10.5.
        double k = lunation + quarter / 4d;
        double t = k * CenturiesPerLunation;
        // e scales series terms that contain m, such as sin(m) times e and sin(2m) times e
        // squared.
        double e = 1d - 0.002516 * t - 0.0000074 * t * t;
        // Each angle is a polynomial in degrees, converted here because the series pass them
        // straight to Math.Sin and Math.Cos.
        double m = ToRadians(2.5534 + 29.1053567 * k - 0.0000014 * t * t - 0.00000011 * t * t * t);
        double mp = ToRadians(201.5643 + 385.81693528 * k + 0.0107582 * t * t + 0.00001238 * t * t * t - 0.000000058 * t * t * t * t);
        double f = ToRadians(160.7108 + 390.67050284 * k - 0.0016118 * t * t - 0.00000227 * t * t * t + 0.000000011 * t * t * t * t);
        double omega = ToRadians(124.7746 - 1.56375588 * k + 0.0020672 * t * t + 0.00000215 * t * t * t);

        // Mean Julian day before periodic corrections; it advances about 29.53 days per whole step
        // of k.
        double jd = 2451550.09766 + 29.530588861 * k + 0.00015437 * t * t -
                    0.00000015 * t * t * t + 0.00000000073 * t * t * t * t;

        // Quarters 0 and 2 take the NewFull series and any other quarter value takes the Quarter
        // series.
        var correction = (quarter == 0 || quarter == 2)
            ? NewFull(quarter, e, m, mp, f, omega)
            : Quarter(quarter, e, m, mp, f, omega);

        // Corrections are in days since they add to jd; the last term is 69 seconds written as
        // days, 69 / 24 / 3600 ≈ 0.000799.
        double jde = jd + correction + Additional(k, t) - (69d / 24d / 3600d);

        return FromJulianDay(jde);
    }

    /// <summary>
    /// Chooses the first table for q 0 and the second for any other q, then weights 25 fixed sine
    /// arguments; a[i] belongs to the i-th term, so both tables must keep that order.
    /// </summary>
    private static double NewFull(int q, double e, double m, double mp, double f, double om)
    {
        double[] a = q == 0
            ? [-0.40720, 0.17241, 0.01608, 0.01039, 0.00739, -0.00514, 0.00208,
                -0.00111, -0.00057, 0.00056, -0.00042, 0.00042, 0.00038, -0.00024,
                -0.00017, -0.00007, 0.00004, 0.00004, 0.00003, 0.00003, -0.00003,
                0.00003, -0.00002, -0.00002, 0.00002]
            : [-0.40614, 0.17302, 0.01614, 0.01043, 0.00734, -0.00515, 0.00209,
                -0.00111, -0.00057, 0.00056, -0.00042, 0.00042, 0.00038, -0.00024,
                -0.00017, -0.00007, 0.00004, 0.00004, 0.00003, 0.00003, -0.00003,
                0.00003, -0.00002, -0.00002, 0.00002];

        return a[0] * Math.Sin(mp) + a[1] * Math.Sin(m) * e + a[2] * Math.Sin(2 * mp) +
               a[3] * Math.Sin(2 * f) + a[4] * Math.Sin(mp - m) * e + a[5] * Math.Sin(mp + m) * e +
               a[6] * Math.Sin(2 * m) * e * e + a[7] * Math.Sin(mp - 2 * f) + a[8] * Math.Sin(mp + 2 * f) +
               a[9] * Math.Sin(2 * mp + m) * e + a[10] * Math.Sin(3 * mp) +
               a[11] * Math.Sin(m + 2 * f) * e + a[12] * Math.Sin(m - 2 * f) * e +
               a[13] * Math.Sin(2 * mp - m) * e + a[14] * Math.Sin(om) + a[15] * Math.Sin(mp + 2 * m) +
               a[16] * Math.Sin(2 * (mp - f)) + a[17] * Math.Sin(3 * m) + a[18] * Math.Sin(mp + m - 2 * f) +
               a[19] * Math.Sin(2 * (mp + f)) + a[20] * Math.Sin(mp + m + 2 * f) + a[21] * Math.Sin(mp - m + 2 * f) +
               a[22] * Math.Sin(mp - m - 2 * f) + a[23] * Math.Sin(3 * mp + m) + a[24] * Math.Sin(4 * mp);
    }

    /// <summary>
    /// One series serves both quarters; only wm differs, added for q 1 and subtracted for any other
    /// q.
    /// </summary>
    private static double Quarter(int q, double e, double m, double mp, double f, double om)
    {
        double corr =
            -0.62801 * Math.Sin(mp) + 0.17172 * Math.Sin(m) * e - 0.01183 * Math.Sin(mp + m) * e +
            0.00862 * Math.Sin(2 * mp) + 0.00804 * Math.Sin(2 * f) + 0.00454 * Math.Sin(mp - m) * e +
            0.00204 * Math.Sin(2 * m) * e * e - 0.00180 * Math.Sin(mp - 2 * f) - 0.00070 * Math.Sin(mp + 2 * f) -
            0.00040 * Math.Sin(3 * mp) - 0.00034 * Math.Sin(2 * mp - m) + 0.00032 * Math.Sin(m + 2 * f) * e +
            0.00032 * Math.Sin(m - 2 * f) * e - 0.00028 * Math.Sin(mp + 2 * m) * e * e +
            0.00027 * Math.Sin(2 * mp + m) * e - 0.00017 * Math.Sin(om) - 0.00005 * Math.Sin(mp - m - 2 * f) +
            0.00004 * Math.Sin(2 * mp + 2 * f) - 0.00004 * Math.Sin(mp + m + 2 * f) + 0.00004 * Math.Sin(mp - 2 * m) +
            0.00003 * Math.Sin(mp + m - 2 * f) + 0.00003 * Math.Sin(3 * m) + 0.00002 * Math.Sin(2 * mp - 2 * f) +
            0.00002 * Math.Sin(mp - m + 2 * f) - 0.00002 * Math.Sin(3 * mp + m);

        var wm = 0.00306 - 0.00038 * e * Math.Cos(m) + 0.00026 * Math.Cos(mp) -
                 0.00002 * (Math.Cos(mp - m) - Math.Cos(mp + m) - Math.Cos(2 * f));

        return corr + (q == 1 ? wm : -wm);
    }

    /// <summary>
    /// Sums 14 small sine terms shared by all four phases; only the first angle also depends on t.
    /// </summary>
    private static double Additional(double k, double t)
    {
        // Each angle is in degrees and pairs by index with its amplitude. Both arrays must keep the
        // same length and order.
        double[] angles = [
            299.7 + 0.107408 * k - 0.009173 * t * t,
            251.88 + 0.016321 * k, 251.83 + 26.651886 * k, 349.42 + 36.412478 * k,
            84.66 + 18.206239 * k, 141.74 + 53.303771 * k, 207.17 + 2.453732 * k,
            154.84 + 7.306860 * k, 34.52 + 27.261239 * k, 207.19 + 0.121824 * k,
            291.34 + 1.844379 * k, 161.72 + 24.198154 * k, 239.56 + 25.513099 * k,
            331.55 + 3.592518 * k ];

        double[] amplitudes = [
            0.000325, 0.000165, 0.000164, 0.000126, 0.000110, 0.000062, 0.000060,
            0.000056, 0.000047, 0.000042, 0.000040, 0.000037, 0.000035, 0.000023 ];

        double sum = 0;
        for (int i = 0; i < angles.Length; i++)
            sum += amplitudes[i] * Math.Sin(ToRadians(angles[i]));
        return sum;
    }

    /// <summary>
    /// Shifts the Julian day so 2440587.5 lands on DateTime.UnixEpoch and adds the rest as seconds:
    /// jd 2440588.0 gives d = 0.5, so 43200 seconds. A result outside the DateTime range makes
    /// AddSeconds throw ArgumentOutOfRangeException.
    /// </summary>
    private static DateTime FromJulianDay(double jd)
    {
        double d = jd - 2440587.5;
        return DateTime.UnixEpoch.AddSeconds(d * 86400d);
    }
}
