/*
 * Switches server components on or off through a marker file named server.disable in the
 * application folder. Disabling writes the file empty and logs a warning; enabling deletes it and
 * logs an info line. The check reports enabled whenever the file is absent, so an install without
 * the file counts as enabled. Only the file's presence matters, never its contents.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using System.IO;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class ServerFunctionalityEnabler : IServerFunctionalityEnabler
    {
        readonly ILog log;

        readonly ISystemEnvironment environment;
        readonly CALVILIO.Common.System.IFileSystem fileSystem;
        public ServerFunctionalityEnabler(ISystemEnvironment environment, CALVILIO.Common.System.IFileSystem fileSystem, ILog log)
        {
            this.environment = environment;
            this.log = log;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Recomputed on each access from the environment's application location.
        /// </summary>
        string DisableServerFlagFile
        {
            get
            {
                return Path.Combine(environment.ApplicationLocation, "server.disable");
            }
        }

        public void EnableServerFunctionality() 
        {
            log.Info("Habilitada ejecución de componentes de servidor.");
            fileSystem.DeleteFile(DisableServerFlagFile);
        }

        public void DisableServerFunctionality()
        {
            log.Warn("Deshabilitada ejecución de componentes de servidor.");
            fileSystem.WriteAllText(DisableServerFlagFile, string.Empty);
        }

        public bool IsServerFunctionalityEnabled()
        {
            return !fileSystem.ExistsFile(DisableServerFlagFile);
        }
    }
}
