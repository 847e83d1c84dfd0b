/*
 * Reports facts about the running Windows process and machine, such as the entry assembly name,
 * product version, user and machine names, base directory and OS major version, to both the system
 * and licensing interfaces. Write access to the base directory is tested once by creating a
 * throwaway file, and the result is cached for the object's lifetime. Administrator rights gate
 * changes to the system clock. A restart request relaunches the executable elevated with the same
 * arguments and then ends the current process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Licensing;
using log4net;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class SystemEnvironment : ISystemEnvironment, ILicensingEnvironment
    {
        private bool? canWriteToAppLocation;

        #region Win32Api
        /// <summary>
        /// Sequential layout keeps the eight 16-bit fields in the order SetSystemTime reads them by
        /// position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public short Year;
            public short Month;
            public short DayOfWeek;
            public short Day;
            public short Hour;
            public short Minute;
            public short Second;
            public short Milliseconds;
        }

        // This is the Win32 library function to set the system time.
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetSystemTime(ref SYSTEMTIME theDateTime);
        #endregion

        /// <summary>
        /// Falls back to an empty string when there is no entry assembly, as when the code is
        /// hosted by unmanaged code.
        /// </summary>
        public virtual string ApplicationName { get { return Assembly.GetEntryAssembly()?.GetName().Name ?? string.Empty; } }
        public virtual string ApplicationVersion { get { return Application.ProductVersion; } }
        public string MachineName { get { return Environment.MachineName; } }
        public string UserName { get { return Environment.UserName; } }
        public string UserDomainName { get { return Environment.UserDomainName; } }
        public string ApplicationLocation { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        /// <summary>
        /// Only the major part, so version 10.0.19045 yields 10.
        /// </summary>
        public int OSVersion { get { return Environment.OSVersion.Version.Major; } }
        public bool CanWriteToAppLocation
        {
            get
            {
                // Once a result is cached, later reads skip the file probe.
                if (canWriteToAppLocation != null)
                    return canWriteToAppLocation.Value;

                try
                {
                    // The GUID name avoids colliding with existing files, and DeleteOnClose
                    // removes the file when the using block disposes it.
                    using (File.Create(Path.Combine(ApplicationLocation, Guid.NewGuid().ToString()), 1, FileOptions.DeleteOnClose))
                    {
                        canWriteToAppLocation = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, not only a denied access, is cached as false, so the probe is
                    // not retried.
                    LogManager.GetLogger(GetType()).Info("El usuario no puede escribir en la carpeta de la aplicación", ex);
                    canWriteToAppLocation = false;
                }

                return canWriteToAppLocation.Value;
            }
        }

        /// <summary>
        /// Does nothing for non-administrators. SetSystemTime treats the values as UTC, and the
        /// DateTime's Kind is not checked, so passing a local time shifts the clock by the zone
        /// offset.
        /// </summary>
        public void SetUTCTime(DateTime dateTime)
        {
            if (!IsCurrentUserInAdminRole)
                return;

            SYSTEMTIME st;

            st.Year = (short)dateTime.Year;
            st.Month = (short)dateTime.Month;
            st.DayOfWeek = (short)dateTime.DayOfWeek;
            st.Day = (short)dateTime.Day;
            st.Hour = (short)dateTime.Hour;
            st.Minute = (short)dateTime.Minute;
            st.Second = (short)dateTime.Second;
            st.Milliseconds = (short)dateTime.Millisecond;

            SetSystemTime(ref st);
        }

        /// <summary>
        /// Reports false to the licensing side.
        /// </summary>
        bool ILicensingEnvironment.SkipVersionCheck { get { return false; } }

        /// <summary>
        /// Reads the product attribute of the assembly holding this class rather than the entry
        /// assembly, so it can differ from ApplicationName.
        /// </summary>
        public virtual string ProductName { get { return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>().Product; } }

        public void TryRestartCurrentProcessAsAdmin(string errorMessage)
        {
            // Answering No leaves the process running as it is.
            if (MessageBox.Show(errorMessage, Localize.Text(Res.Common.WARNING), MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            var cancelled = false;

            try
            {
                // The first element is the executable path, so it is dropped and only the real
                // arguments are forwarded.
                var args = Environment.GetCommandLineArgs().Skip(1).Join(" ");
                // ProcessPath can be null, so the main module's file name is used instead.
                var fileName = Environment.ProcessPath ?? Process.GetCurrentProcess().MainModule!.FileName!;

                Process.Start(
                    new ProcessStartInfo()
                    {
                        FileName = fileName,
                        WorkingDirectory = ApplicationLocation,
                        Arguments = args,
                        UseShellExecute = true,
                        // Esto va a lograr que quien lo invoque pida permisos adicionales
                        Verb = "runas"
                    });
            }
            catch (Win32Exception win32ex)
            {
                // ERROR_CANCELLED == 1223, lo levanta cuando el usuario cancela la petición de permisos adicionales.
                if (win32ex.NativeErrorCode != 1223)
                    throw;

                // Setting this flag stops the finally block from exiting, so the user continues
                // without elevation.
                cancelled = true;
            }
            finally
            {
                // A successful launch and any rethrown error both reach this exit with code 0.
                if (!cancelled)
                    Environment.Exit(0);
            }
        }

        public bool IsCurrentUserInAdminRole
        {
            get
            {
                // Under UAC, an administrator running unelevated is usually reported as not in the
                // role.
                var identity = WindowsIdentity.GetCurrent();
                var principal = new WindowsPrincipal(identity);

                // Check if this user has the Administrator role.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
