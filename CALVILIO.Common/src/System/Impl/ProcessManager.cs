/*
 * Starts, waits on and kills operating-system processes through System.Diagnostics.Process. The
 * elevated variants set the runas verb with shell execution, and catch only the Win32 error the
 * code marks as the user cancelling elevation, returning quietly in that case. The waiting
 * variants take their error texts from Loc.MSG.
 */
using System;
using System.Diagnostics;

namespace CALVILIO.Common.System.Impl
{
    public class ProcessManager : IProcessManager
    {
        /// <summary>
        /// Returns at once without waiting or keeping the Process.
        /// </summary>
        public void Run(string fileName, string arguments = "")
        {
            Process.Start(fileName, arguments);
        }

        public void RunElevated(string fileName, string arguments = "")
        {
            try
            {
                // The runas verb only has effect with UseShellExecute set to true; any other Win32
                // error still propagates.
                Process.Start(new ProcessStartInfo { FileName = fileName, Arguments = arguments, UseShellExecute = true, Verb = "runas" });
            }
            catch (global::System.ComponentModel.Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                // El usuario ha cancelado la elevación.
            }
        }

        public void RunAndWait(string fileName, string arguments, TimeSpan timeout)
        {
            using (Process process = Process.Start(fileName, arguments))
            {
                // Process.Start returns null when no new process was started.
                if (process == null)
                {
                    throw new InvalidOperationException(string.Format(Loc.MSG.Err_CannotStartProcess, fileName));
                }

                // The timeout is turned into whole milliseconds: 30 seconds becomes 30000. On
                // timeout the process keeps running; only the exception reports it.
                if (!process.WaitForExit((int)timeout.TotalMilliseconds))
                {
                    throw new TimeoutException(string.Format(Loc.MSG.Err_ProcessTimeout, fileName));
                }
            }
        }

        public void RunElevatedAndWait(string fileName, string arguments, TimeSpan timeout)
        {
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = fileName;
                processStartInfo.Arguments = arguments;
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = "runas";
                // The using block disposes the Process handle only; it does not end the process.
                using (Process process = Process.Start(processStartInfo))
                {
                    if (process == null)
                    {
                        throw new InvalidOperationException(string.Format(Loc.MSG.Err_CannotStartProcess, fileName));
                    }

                    if (!process.WaitForExit((int)timeout.TotalMilliseconds))
                    {
                        throw new TimeoutException(string.Format(Loc.MSG.Err_ProcessTimeout, fileName));
                    }
                }
            }
            catch (global::System.ComponentModel.Win32Exception ex) when (ex.NativeErrorCode == 1223)
            {
                // El usuario ha cancelado la elevación.
            }
        }

        /// <summary>
        /// Compares names without extension, kills only the first match and returns true; other
        /// processes of the same name keep running. Returns false when none matches.
        /// </summary>
        public bool Kill(string processName)
        {
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName == processName)
                {
                    process.Kill();
                    return true;
                }
            }

            return false;
        }
    }
}
