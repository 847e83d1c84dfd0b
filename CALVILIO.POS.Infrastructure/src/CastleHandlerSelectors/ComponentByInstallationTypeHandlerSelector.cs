/*
 * Chooses which registered implementation Castle Windsor resolves for a service, based on the
 * configured installation type, and falls back to a generic implementation. HasOpinionAbout first
 * excludes a fixed list of service types, the handler for GetHubCommsRequest, and Object. For
 * every other service, SelectHandler classifies each candidate by substrings of its implementation
 * class name through IsSpecificHandler and IsGenericHandler. The static helpers take the
 * installation type as a parameter, while the instance reads its InstallationType property, which
 * starts as Standalone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Castle.MicroKernel;

using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors
{
    /// <summary>
    /// Gestiona la selección de handlers en función del tipo de instalación que actualmente
    /// se encuentre configurado en el fichero server.settings.xml
    /// </summary>
    public class ComponentByInstallationTypeHandlerSelector : IHandlerSelector
    {
        #region Campos privados

        /// <summary>
        /// These types are resolved once, when the class is first used. Because throwOnError is
        /// true, a type that cannot be loaded makes type initialization fail. Services in this list
        /// get no opinion, so the container resolves them by its default rules.
        /// </summary>
        private static readonly Type[] TYPES_TO_IGNORE =
            {
                Type.GetType("CALVILIO.POS.Domain.Repositories.IHubCommsRepository, CALVILIO.POS.Domain", true),
                Type.GetType("CALVILIO.POS.Domain.Repositories.IHubClientCommsRepository, CALVILIO.POS.Domain", true),
                Type.GetType("CALVILIO.POS.Server.Services.IHubCommsDAO, AgoraServer", true),                
                Type.GetType("CALVILIO.POS.ApplicationCore.Services.IRemoteHubProxy, CALVILIO.POS.ApplicationCore", true),
                Type.GetType("CALVILIO.POS.ApplicationCore.Services.ICommsFacade, CALVILIO.POS.ApplicationCore", true),
                Type.GetType("CALVILIO.POS.ServerCfgApplication.Management.Modules.IActivateHubClientModulesView, ServerCfg", true),                
                Type.GetType("CALVILIO.POS.ServerCfgApplication.Management.Modules.IActivateHubModulesView, ServerCfg", true),
                Type.GetType("CALVILIO.POS.ServerCfgApplication.Management.Modules.IActivateStandaloneModulesView, ServerCfg", true),                
                Type.GetType("CALVILIO.POS.ApplicationCore.Backup.IRestoreHubClientBackupView, CALVILIO.POS.ApplicationCore", true),                
            };

        /// <summary>
        /// This is the open generic definition with one type parameter, so it is compared against
        /// service.GetGenericTypeDefinition() rather than against the closed type.
        /// </summary>
        private static readonly Type ABSTRACT_MESSAGE_HANDLER_TYPE =
            Type.GetType("CALVILIO.POS.Server.Handlers.Common.AbstractMessageHandler`1, AgoraServer", true);

        private static readonly Type GET_HUB_COMMS_REQUEST_TYPE =
            Type.GetType("CALVILIO.POS.Bus.Hub.Messages.GetHubCommsRequest, CALVILIO.POS.Bus", true);

        #endregion

        #region Propiedades públicas

        /// <summary>
        /// SelectHandler reads this on every resolution, so a new value affects only later
        /// resolutions.
        /// </summary>
        public InstallationType InstallationType { private get; set; }

        #endregion

        #region Constructor

        public ComponentByInstallationTypeHandlerSelector()
        {
            InstallationType = InstallationType.Standalone;
        }

        #endregion

        #region IHandlerSelector

        public Boolean HasOpinionAbout(String key, Type service)
        {
            // Returning false hands the service back to the container's default selection.
            return !IsGenericHandlerForAbstractMessageHandlerThatIsAGetHubCommsRequest(service) &&
                   !TYPES_TO_IGNORE.Contains(service) &&
                   service != typeof (Object);
        }

        public IHandler SelectHandler(String key, Type service, IHandler[] handlers)
        {
            // When every candidate is generic, meaning no name contains "Hub" or "Standalone",
            // returning null lets the container choose as usual.
            if(!ServiceDependsOnInstallationType(handlers))
            {
                return null;
            }

            IHandler bestHandler = FindBestHandler(handlers, InstallationType);

            if(bestHandler == null)
            {
                // This is reached when some handler is installation-specific but none matches the
                // current type and no generic handler exists. For example, only FooHubService is
                // registered while the installation is Standalone.
                throw new InvalidOperationException("No existe ningún handler para el servicio {0} compatible con el tipo de instalación {1}".F(service.Name, InstallationType));                
            }

            return bestHandler;
        }

        #endregion

        #region Métodos públicos estáticos

        /// <summary>
        /// The first match in array order wins, and a specific match always beats a generic one.
        /// The method returns null when neither exists.
        /// </summary>
        public static IHandler FindBestHandler(IHandler[] handlers, InstallationType installationType)
        {
            // Intentamos encontrar el handler utilizado por el tipo de instalación
            IHandler specificHandler = handlers.FirstOrDefault(x => IsSpecificHandler(x, installationType));
            if (specificHandler != null)
            {
                return specificHandler;
            }

            // Como último recurso, utilizaramos el handler genérico
            IHandler genericHandler = handlers.FirstOrDefault(IsGenericHandler);
            if (genericHandler != null)
            {
                return genericHandler;
            }

            return null;
        }

        public static Boolean IsSpecificHandler(IHandler handler, InstallationType installationType)
        {
            switch (installationType)
            {
                case InstallationType.Hub:
                {
                    // Matching is a case-sensitive substring test on the implementation class
                    // name. Because "HubClient" contains "Hub", it is excluded here: FooHubService
                    // matches Hub, but FooHubClientService does not.
                    return handler.ComponentModel.Implementation.Name.Contains("Hub") &&
                           !handler.ComponentModel.Implementation.Name.Contains("HubClient");
                }
                case InstallationType.HubClient:
                {
                    return handler.ComponentModel.Implementation.Name.Contains("HubClient");
                }

                case InstallationType.Standalone:
                {
                    return handler.ComponentModel.Implementation.Name.Contains("Standalone");
                }
                default:
                {
                    // Any other enum value, including an undefined integer cast to the enum, is
                    // rejected.
                    throw new ArgumentOutOfRangeException("installationType");
                }
            }
        }

        public static Boolean IsGenericHandler(IHandler arg)
        {
            // This reduces to a name that contains neither "Hub" nor "Standalone". FooService is
            // generic; FooStandaloneService is not.
            return !IsSpecificHandler(arg, InstallationType.Hub) &&
                   !IsSpecificHandler(arg, InstallationType.HubClient) &&
                   !IsSpecificHandler(arg, InstallationType.Standalone);
        }

        public static Boolean ServiceDependsOnInstallationType(IEnumerable<IHandler> handlers)
        {
            return handlers.Any(x => !IsGenericHandler(x));
        }

        #endregion

        #region Métodos privados

        private Boolean IsGenericHandlerForAbstractMessageHandlerThatIsAGetHubCommsRequest(Type service)
        {
            // Single() cannot throw here, because the && short-circuit reaches it only after the
            // definition matched the one-parameter AbstractMessageHandler`1.
            return service.IsGenericType && 
                service.GetGenericTypeDefinition() == ABSTRACT_MESSAGE_HANDLER_TYPE && 
                service.GetGenericArguments().Single() == GET_HUB_COMMS_REQUEST_TYPE;
        }

        #endregion
    }
}
