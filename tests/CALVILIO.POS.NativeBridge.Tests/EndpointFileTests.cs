/*
 * Builds the bridge's route table and checks that TypeScriptBuilder turns it into a TypeScript
 * endpoint file. Each handler must appear as a declareEndpoint call typed with its request and
 * response messages, and the shared types must be declared too.
 */
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.NativeBridge.Handlers;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    public class EndpointFileTests
    {
        [Fact]
        public void The_endpoint_file_declares_each_handler_with_its_request_and_response_messages()
        {
            var routes = new RouteTable();
            RoutesBuilder.Build(routes);

            // The output is one string that must start with the import line and contain each
            // expected declaration exactly as written.
            var ts = TypeScriptBuilder.Build(routes);

            Assert.StartsWith("import { declareEndpoint } from './BridgeProxy.Types';", ts);
            Assert.Contains("declareEndpoint<{ amountToPay: number }, { ok: boolean, paid: number, change: number, amountToPay: number, pendingActions: CashControlAction[] }>('/cash-control/transaction')", ts);
            Assert.Contains("declareEndpoint<void, { status: ReaderStatus }>('/fingerprint/status')", ts);
            Assert.Contains("declareEndpoint<{ line1: string, line2: string }, void>('/customer-display/display')", ts);
            Assert.Contains("export type CashControlAction = ", ts);
            Assert.Contains("type InputOperation = {", ts);
        }
    }
}
