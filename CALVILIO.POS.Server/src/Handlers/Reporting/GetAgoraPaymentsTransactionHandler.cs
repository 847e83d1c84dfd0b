/*
 * Looks up one payments transaction for a set of POS groups by its PSP value through the report
 * service and wraps it in a response flagged as successful.
 */
using System;
using CALVILIO.POS.Bus.Reporting.Messages;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	public class GetAgoraPaymentsTransactionHandler : AutoCommitMessageHandler<GetAgoraPaymentsTransactionRequest>
	{
        private readonly IAgoraPaymentsReportService service;

        public GetAgoraPaymentsTransactionHandler(IAgoraPaymentsReportService service)
		{
            this.service = service;
		}


        protected override AbstractMessage Process(GetAgoraPaymentsTransactionRequest request)
        {
            try
            {
                return new GetAgoraPaymentsTransactionResponse()
                {
                    Success = true,
                    ErrorMessage = string.Empty,
                    Transaction = service.GetTransaction(request.PosGroups, request.PSP)
                };
            }
            catch (Exception e)
            {
                // Failures are not rethrown: any exception becomes a response with Success false,
                // the exception message, and Transaction left unset, which callers must check
                // before reading it.
                return new GetAgoraPaymentsTransactionResponse()
                {
                    Success = false,
                    ErrorMessage = e.Message
                };
            }
        }
    }
}
