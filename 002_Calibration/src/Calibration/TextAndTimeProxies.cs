using System;

namespace Calibration
{
    // Call proxies of the obfuscated build: each stands for one call (string or date operator).

    internal static class StringJoiner
    {
        internal static string Concat(string[] values) => string.Concat(values);
    }

    internal static class ErrorFormatter
    {
        internal static string Concat(string first, string second, string third) => first + second + third;
    }

    internal static class LogMessages
    {
        internal static string Concat(string first, string second) => first + second;
    }

    internal static class StringChecks
    {
        internal static bool AreEqual(string first, string second) => first == second;
    }

    internal static class StringEquality
    {
        internal static bool Compare(string first, string second) => first == second;
    }

    internal static class DateMath
    {
        internal static DateTime Invoke(DateTime date, TimeSpan span) => date + span;
    }

    internal static class DateTimeAdder
    {
        internal static DateTime Invoke(DateTime date, TimeSpan span) => date + span;
    }

    internal static class TimeSpanCalculator
    {
        internal static TimeSpan Invoke(DateTime first, DateTime second) => first - second;
    }

    internal static class TimeComparer
    {
        internal static bool Invoke(DateTime first, DateTime second) => first < second;
    }

    internal static class DateBefore
    {
        internal static bool Invoke(DateTime first, DateTime second) => first < second;
    }

    internal static class DateEquality
    {
        internal static bool Invoke(DateTime first, DateTime second) => first == second;
    }

    internal static class TimeSpanAtMost
    {
        internal static bool Invoke(TimeSpan first, TimeSpan second) => first <= second;
    }
}
