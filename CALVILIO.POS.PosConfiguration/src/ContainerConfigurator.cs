/*
 * Builds the application's Castle Windsor container, publishes it through IoC and fills it with
 * the services, views, presenters and facades that the configuration tool resolves later.
 * Configure must run once before any IoC.Resolve call, which is why Program calls it before
 * resolving the menu presenter. The explicit registrations each bind one interface or message type
 * to one implementation. The two convention registrations then pick up the View and Presenter
 * types of this assembly and every class in ConfigurationFacade's namespace. No lifestyle is
 * given, so Windsor's default makes every component a singleton that all resolutions share.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Infrastructure.Security.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Licensing.Impl;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.POS.PosConfiguration.Services.Impl;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.ApplicationCore.Keyboard;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.Common.System.Impl;
using CALVILIO.Common.System;
using CALVILIO.Stack.Castle;
using CALVILIO.Windows.Forms;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;

namespace CALVILIO.POS.PosConfiguration
{
    public class ContainerConfigurator
    {
        public void Configure()
        {
            var container = new WindsorContainer();

            // The container goes to IoC before anything is registered, so the static IoC.Resolve
            // used later in Program reads from this same instance once Configure returns.
            IoC.Init(container);

            // The optimization lasts only for the using block: the kernel puts off working out
            // component dependencies until the block disposes it. Every Register and Install call
            // therefore belongs inside the block.
            using (((DefaultKernel)container.Kernel).OptimizeDependencyResolution())
            {
                container.Install(
                    new LogInstaller()
                );
                container.Register(
                    Component.For<IMessageBoxProvider>()
                             .ImplementedBy<DefaultMessageBoxProvider>()
                );
                container.Register(
                    Component.For<IErrorProvider>()
                             .ImplementedBy<DefaultErrorProvider>()
                );
                container.Register(
                   Component.For<IFileSystem>()
                            .ImplementedBy<FileSystem>()
                );
                container.Register(
                    Component.For<IProcessManager>()
                             .ImplementedBy<ProcessManager>()
                );
                container.Register(
                    Component.For<IWindowsRegistry>()
                             .ImplementedBy<WindowsRegistry>()
                );
                container.Register(
                    Component.For<IMachineIdGenerator>()
                             .ImplementedBy<MachineIdGenerator>()
                );
                container.Register(
                    Component.For<IObjectPersister<PosSettings>>()
                             .ImplementedBy<PosSettingsStore>()
                );
                container.Register(
                    Component.For<ISessionStore>()
                             .ImplementedBy<SessionStore>()
                );
                container.Register(
                    Component.For<ICompressor>()
                             .ImplementedBy<Compressor>()
                );
                container.Register(
                    Component.For<ILocalLicenseStore>()
                             .ImplementedBy<LocalLicenseStore>()
                );
                container.Register(
                    Component.For<IServerFunctionalityEnabler>()
                             .ImplementedBy<ServerFunctionalityEnabler>()
                );
                container.Register(
                    Component.For<ISystemEnvironment>()
                             .ImplementedBy<SystemEnvironment>()
                );
                container.Register(
                    Component.For<IServiceLocator>()
                             .ImplementedBy<ServiceLocator>()
                );
                // GetAllPosRequest serves requests for the generic GetAll message over
                // PosInListDTO. The two message types below are registered as their own
                // implementation, so they are resolved by their concrete class.
                container.Register(
                    Component.For<GetAllRequest<PosInListDTO>>()
                             .ImplementedBy<GetAllPosRequest>()
                );
                container.Register(
                    Component.For<GetBackupStateRequest>()
                             .ImplementedBy<GetBackupStateRequest>()
                );

                container.Register(
                    Component.For<GetServerSettingsRequest>()
                             .ImplementedBy<GetServerSettingsRequest>()
                );
                // MessageFactory is the implementation that ConfigurationFacade receives to create
                // its request messages.
                container.Register(
                   Component.For<IMessageFactory>()
                            .ImplementedBy<MessageFactory>()
                );

                container.Register(
                    Component.For<IShowKeyboardPresenter>()
                             .ImplementedBy<ShowKeyboardPresenter>()
                );
                container.Register(
                    Component.For<IProgressView>()
                             .ImplementedBy<ProgressView>()
                );
                container.Register(
                    Component.For<IPosIdProvider>()
                             .ImplementedBy<PosIdProvider>()
                );
                // Each type in this assembly whose name ends in View or Presenter is registered
                // under the interfaces it implements, but only those whose namespace lies under
                // this configurator's namespace or under the namespace of Presenter<>. Interfaces
                // from other namespaces are not exposed as services.
                container.Register(
                    Classes.FromAssemblyContaining(typeof(ContainerConfigurator))
                           .Where(t => t.Name.EndsWith("View") || t.Name.EndsWith("Presenter"))
                           .WithService
                           .Select(Service.IsUnderNamespace(
                                                typeof(ContainerConfigurator).Namespace,
                                                typeof(Presenter<>).Namespace
                                    ))
                );
                // Each class in ConfigurationFacade's own namespace is registered under its first
                // interface. MenuViewStateManager shares that namespace, so this is how it becomes
                // available as IMenuViewStateManager.
                container.Register(
                   Classes.FromAssemblyContaining(typeof(ConfigurationFacade))
                          .Where(Implementation.IsInNamespaceOf<ConfigurationFacade>())
                          .WithService.FirstInterface()
                );
                container.Install(
                    new LocalizationInstaller()
                );
            }
        }
    }
}
