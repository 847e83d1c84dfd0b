/*
 * Builds bus messages stamped with a SenderDTO that describes the sender: user and point of sale
 * from the current session, plus machine id, name and type, plus application name and version from
 * the environment. Create instantiates the message type and fills Sender through GetSender, which
 * runs four loaders in turn on one DTO. The virtual members let subclasses change the machine
 * type, the POS id fallback or the environment values.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class MessageFactory : IMessageFactory
    {
        private readonly ISessionStore sessionStore;
        private readonly ISystemEnvironment environment;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly IPosIdProvider posIdProvider;

        public MessageFactory(ISessionStore sessionStore, IMachineIdGenerator machineIdGenerator, 
                              ISystemEnvironment environment, IPosIdProvider posIdProvider)
        {
            this.sessionStore = sessionStore;
            this.posIdProvider = posIdProvider;
            this.environment = environment;
            this.machineIdGenerator = machineIdGenerator;
        }

        public T Create<T>() where T : Bus.Common.Messages.AbstractMessage, new()
        {
            var result = new T();
            result.Sender = GetSender();
            return result;
        }

        public SenderDTO GetSender()
        {
            var result = new SenderDTO();
            // With no current session, the user fields keep their defaults and the POS id falls
            // back to the provider.
            LoadUserDetails(result, sessionStore.Current);
            LoadPosDetails(result, sessionStore.Current);
            LoadMachineDetails(result);
            LoadApplicationDetails(result);
            return result;
        }

        private static void LoadUserDetails(SenderDTO sender, Bus.Security.DTOs.SessionDTO session)
        {
            if (session == null)
                return;
            sender.UserId = session.UserId;
            sender.UserName = session.UserName;
            sender.LanguageCode = session.LanguageCode;
        }

        private void LoadPosDetails(SenderDTO sender, Bus.Security.DTOs.SessionDTO session)
        {
            if (session != null)
            {
                sender.PosId = session.PosId;
                sender.PosName = session.PosName;
            }
            else
            {
                // This path runs only when there is no session, and PosName stays unset. The
                // nullable return lets a subclass report that there is no POS.
                sender.PosId = GetPosIdFromProvider();
            }
        }

        protected virtual int? GetPosIdFromProvider()
        {
            return posIdProvider.GetPosId();
        }

        private void LoadMachineDetails(SenderDTO sender)
        {
            // A new machine id is generated on every GetSender call; nothing is cached here.
            sender.MachineId = machineIdGenerator.Generate();
            sender.MachineName = GetMachineName();
            sender.MachineType = GetMachineType();
        }

        protected virtual MachineType GetMachineType()
        {
            return MachineType.POS;
        }

        private void LoadApplicationDetails(SenderDTO sender)
        {
            sender.ApplicationName = GetApplicationName();
            sender.ApplicationVersion = GetApplicationVersion();
        }

        public virtual string GetApplicationName()
        {
            return environment.ApplicationName;
        }

        public virtual string GetApplicationVersion()
        {
            return environment.ApplicationVersion;
        }

        public virtual string GetMachineName()
        {
            return environment.MachineName;
        }
    }
}
