/*
 * Server-side message factory. Senders are marked as Server machines, and when there is no session
 * the POS id stays null instead of being read from the provider. All other sender details are
 * filled exactly as in the base factory.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class ServerMessageFactory : MessageFactory
    {
        public ServerMessageFactory(ISessionStore sessionStore, IMachineIdGenerator machineIdGenerator,
                              ISystemEnvironment environment, IPosIdProvider posIdProvider)
            : base(sessionStore, machineIdGenerator, environment, posIdProvider)
        {
        }

        protected override MachineType GetMachineType()
        {
            return MachineType.Server;
        }

        protected override int? GetPosIdFromProvider()
        {
            return null;
        }
    }
}
