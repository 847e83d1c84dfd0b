/*
 * Describes which of the POS, admin and server components are installed, both as combinable flags
 * and as per-component checks.
 */
using System;

namespace CALVILIO.POS.Infrastructure.System
{
    /// <summary>
    /// Each value is a power of two, so values combine bitwise: Pos | Server is 5, and None (0)
    /// means nothing is installed.
    /// </summary>
    [Flags]
    public enum InstalledComponents
    {
        None = 0,
        Pos = 1,
        Admin = 2,
        Server = 4
    }

    public interface IInstallInfo
    {
        InstalledComponents InstalledComponents { get; }
        bool IsPosInstalled { get; }
        bool IsAdminInstalled { get; }
        bool IsServerInstalled { get; }
    }
}
