/*
 * Builds the dependency container and returns it as an IServiceLocator.
 */
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IContainerConfigurator {
        IServiceLocator SetupContainer();
    }
}
