/*
 * Wraps a bus so that, at most once every six minutes, a request passing through first fetches
 * this POS's granted licences from the inner bus and hands them to the licence checker for
 * validation. The timer starts at construction, so the first check happens on the first request
 * after six minutes have passed.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    /// <summary>
    /// Decorates an <see cref="IBus"/> in order to make automatic license checking and updates
    /// </summary>
    public class LicenseCheckerBusDecorator: BusDecorator
    {
        static readonly TimeSpan TIME_BETWEEN_CHECKS = TimeSpan.FromMinutes(6);
        readonly IClientLicenseChecker licenseChecker;
        readonly IMessageFactory factory;
        readonly IObjectPersister<PosSettings> settingsStore;
        readonly IMachineIdGenerator machineIdGenerator;
        DateTime lastCheck = SystemTime.Now();

        public LicenseCheckerBusDecorator(IBus inner, IClientLicenseChecker licenseChecker, IMessageFactory factory, IObjectPersister<PosSettings> settingsStore, IMachineIdGenerator machineIdGenerator) 
            : base(inner)
        {
            this.licenseChecker = licenseChecker;
            this.machineIdGenerator = machineIdGenerator;
            this.settingsStore = settingsStore;
            this.factory = factory;
        }

        protected override void BeforeProcess(ref AbstractMessage request)
        {
            // The comparison is strict: if the last check was at 10:00, a request at exactly
            // 10:06:00 skips the check and one at 10:06:01 runs it.
            if ((SystemTime.Now() - lastCheck) > TIME_BETWEEN_CHECKS)
            {
                licenseChecker.Validate(GrantLicenses());
                // The timestamp is updated only after validation returns, so if granting or
                // validation throws, the next request tries again.
                lastCheck = SystemTime.Now();
            }
        }

        GrantedLicenseDTO[] GrantLicenses()
        {
            GrantClientLicensesRequest request = factory.Create<GrantClientLicensesRequest>();
            request.Sender.PosId = settingsStore.Load().PosId;
            request.MachineId = machineIdGenerator.Generate();

            // The grant request goes straight to InnerBus rather than back through this decorator,
            // so it does not trigger the check again.
            GrantedLicenseDTO[] licenses = InnerBus.Process(request).As<GrantClientLicensesResponse>().Licenses;
            return licenses;
        }
    }
}
