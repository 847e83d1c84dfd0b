/*
 * Replaceable clock: code reads SystemTime.Now instead of DateTime.Now, so tests can fix the time.
 * Today and NowTruncToSeconds call Now on every use, so they follow a substituted provider. Custom
 * installs a provider and hands ToDefault to a DisposableAction; ToDefault puts back DateTime.Now
 * rather than any earlier provider.
 */
using System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Common.System
{
    public static class SystemTime
    {
        public static Func<DateTime> Now = () => DateTime.Now;
        public static readonly Func<DateTime> Today = () => Now().Date;
        public static readonly Func<DateTime> NowTruncToSeconds = () => Now().TruncToSeconds();

        public static void ToDefault()
        {
            Now = () => DateTime.Now;
        }

        public static void Reset()
        {
            ToDefault();
        }

        public static IDisposable Custom(Func<DateTime> customNowProvider)
        {
            // Stored in a shared static field, so it applies to all callers until reset.
            Now = customNowProvider;
            return new DisposableAction(ToDefault);
        }
    }
}
