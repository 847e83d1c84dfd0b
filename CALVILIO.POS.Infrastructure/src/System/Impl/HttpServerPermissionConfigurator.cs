using System;
using System.Diagnostics;
using CALVILIO.Common.Extensions;
using log4net;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class HttpServerPermissionConfigurator : IHttpServerPermissionConfigurator
    {
        private readonly ILog log;
        private readonly ISystemEnvironment environment;

        public HttpServerPermissionConfigurator(ILog log, ISystemEnvironment environment)
        {
            this.log = log;
            this.environment = environment;
        }

        public void Configure(int httpPort, bool requireSSL)
        {
            // netsh http urlacl exists only from Windows major version 6 onward. Older systems, and
            // those that are not Windows (no URL reservations there), are left unchanged.
            if (environment.OSVersion < 6 || global::System.Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            var httpRequestPrefix = "http://+:{0}/".F(httpPort);
            var httpsRequestPrefix = "https://+:{0}/".F(httpPort);
            var user = "{0}\\{1}".F(environment.UserDomainName, environment.UserName);
            // "&" runs each command regardless of the one before, so a failed delete of a missing
            // reservation does not stop the add. The exit code is that of the add.
            var command = $"netsh http delete urlacl url={httpsRequestPrefix} & netsh http delete urlacl url={httpRequestPrefix} & netsh http add urlacl url={(requireSSL ? httpsRequestPrefix : httpRequestPrefix)} user=\"{user}\"";
            // The runas verb needs UseShellExecute and asks Windows to elevate, because urlacl
            // changes require administrator rights.
            var process = Process.Start(new ProcessStartInfo
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = "/c " + command,
                UseShellExecute = true,
                Verb = "runas"
            });

            if (!process.WaitForExit((int) TimeSpan.FromSeconds(30).TotalMilliseconds))
            {
                throw new TimeoutException("No ha sido posible añadir entrada de urlacl porque la operación ha superado el tiempo de ejecución previsto.");
            }

            if (process.ExitCode == 0)
            {
                return;
            }

            throw new InvalidOperationException("No ha sido posible añadir la entrada de urlacl. Error: {0}.\r\n\r\nVerifique que el servicio de Ágora se esté ejecutando con un usuario con los permisos adecuados."
                    .F(process.ExitCode));
        }
    }
}
