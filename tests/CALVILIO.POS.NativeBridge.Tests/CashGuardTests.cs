/*
 * Runs CashControlService over a CashGuard machine that CashGuardAPI attaches in memory to a named
 * port. Settings come from a cash-control XML block that names that port. Each test gets a new
 * machine with 5000 cents, and Dispose detaches it. One test pays out a refund; the other detaches
 * first and checks the connection error.
 */
using System;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.NativeBridge.Controls;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard;
using log4net;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    [Collection("devices")]
    public class CashGuardTests : IDisposable
    {
        private const string PORT = "COM7";
        private readonly CashGuard machine;
        private readonly CashControlService service;

        public CashGuardTests()
        {
            InlineUIThreadChecker.Install();
            // The machine holds 5000 cents, which is 50.00.
            CashGuardAPI.Attach(PORT, 5000);

            var settings = new CashControlSettingsStore(new SystemEnvironment());
            settings.Initialize(
                "<settings><cash-control>" +
                "<add name=\"type\" value=\"cashguard\" />" +
                "<add name=\"cashguard.com-port\" value=\"" + PORT + "\" />" +
                "<add name=\"cashguard.cash-register-id\" value=\"1\" />" +
                "<add name=\"cashguard.cashier-id\" value=\"2\" />" +
                "</cash-control></settings>");
            var log = LogManager.GetLogger(typeof(CashGuardTests));
            machine = new CashGuard(settings, log);
            // The service wraps the machine, the message boxes, the log and an action registry.
            // Every call below goes through the service rather than to the machine directly.
            service = new CashControlService(machine, new MessageBoxProvider(log), log, new CashControlActionRegistry());
        }

        public void Dispose()
        {
            CashGuardAPI.Detach(PORT);
        }

        [Fact]
        public void A_refund_is_paid_out_of_the_machine_and_its_total_goes_down()
        {
            service.Connect();
            CashControlResult paid = null;

            // A negative amount is a refund. The test reads the result straight after the call, so
            // it relies on the callback having run by the time ApplyTransaction returns.
            service.ApplyTransaction(-12.50m, result => paid = result);

            Assert.Equal(-12.50m, paid.CollectedAmount);
            // 5000 − 1250 = 3750 cents remain, which the service reports as 37.50.
            Assert.Equal(3750, CashGuardAPI.CashAt(PORT));
            Assert.Equal((true, 37.50m), service.TryGetCurrentAmount());
        }

        [Fact]
        public void Connecting_to_a_port_with_no_machine_fails_with_the_machine_error()
        {
            // With nothing attached at the port, Connect must fail. The test expects the machine's
            // own error code "9" in the exception.
            CashGuardAPI.Detach(PORT);

            var error = Assert.Throws<CashControlException>(() => service.Connect());

            Assert.Equal("9", error.ErrorCode);
        }
    }
}
