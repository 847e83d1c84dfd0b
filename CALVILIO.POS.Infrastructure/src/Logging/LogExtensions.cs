/*
 * Gathers host and runtime facts into one multi-line Info log entry, and works out whether the
 * operating system is 64-bit even when the process itself is 32-bit. LogEnvironmentInfo builds the
 * text line by line through Add and calls Is64BitOperatingSystem, which in a 32-bit process first
 * checks through GetModuleHandle and GetProcAddress that IsWow64Process exists before calling it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using Microsoft.VisualBasic.Devices;

namespace CALVILIO.POS.Infrastructure.Logging;

public static class LogExtensions
{
    [DllImport("kernel32.dll")]
    private static extern IntPtr GetCurrentProcess();

    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr GetModuleHandle(string moduleName);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool IsWow64Process(IntPtr hProcess, out bool wow64Process);

    [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string procName);

    /// <summary>
    /// A 64-bit process (pointer size 8) can only run on a 64-bit OS, so that case returns at once;
    /// otherwise the OS is 64-bit only when the process runs under WOW64.
    /// </summary>
    public static bool Is64BitOperatingSystem()
    {
        if (IntPtr.Size == 8)
        {
            return true;
        }

        bool isWow64;
        return DoesWin32MethodExist("kernel32.dll", "IsWow64Process") && IsWow64Process(GetCurrentProcess(), out isWow64) && isWow64;
    }

    private static bool DoesWin32MethodExist(string moduleName, string methodName)
    {
        IntPtr moduleHandle = GetModuleHandle(moduleName);
        return moduleHandle != IntPtr.Zero && GetProcAddress(moduleHandle, methodName) != IntPtr.Zero;
    }

    public static void LogEnvironmentInfo(this ILog log)
    {
        // Skips all the probing, including the native calls, when Info is off.
        if (!log.IsInfoEnabled)
        {
            return;
        }

        StringBuilder sb = new StringBuilder("Información de sistema:");
        Add(sb, "OSVersion", Environment.OSVersion);
        Add(sb, "CurrentDirectory", Environment.CurrentDirectory);
        Add(sb, "MachineName", Environment.MachineName);
        Add(sb, "UserName", Environment.UserName);
        Add(sb, "UserDomainName", Environment.UserDomainName);
        Add(sb, "CLR Version", Environment.Version);
        Add(sb, "Is64BitOperatingSystem", Is64BitOperatingSystem());
        Add(sb, "Is64BitProcess", IntPtr.Size == 8);
        ComputerInfo ci = new ComputerInfo();
        // Converts bytes to MiB by integer division, so 8589934592 bytes logs as 8192.
        Add(sb, "Memory", ci.TotalPhysicalMemory / 1048576);
        Add(sb, "ProcesorCount", Environment.ProcessorCount);

        int worker;
        int io;
        global::System.Threading.ThreadPool.GetMinThreads(out worker, out io);
        Add(sb, "ThreadPoolMinWorkerThreads", worker);
        Add(sb, "ThreadPoolMinCompletionThreads", io);
        log.Info(sb.ToString());
    }

    /// <summary>
    /// Each entry goes on its own tab-indented line, as in "\tMemory: 8192".
    /// </summary>
    private static void Add(StringBuilder sb, string property, object value) => sb.AppendLine().AppendFormat("\t{0}: {1}", property, value);
}
