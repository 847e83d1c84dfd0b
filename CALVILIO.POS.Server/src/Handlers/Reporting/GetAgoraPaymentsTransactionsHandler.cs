/*
 * Lists payments transactions for one date by passing the POS groups, cutoff time and Amex flag to
 * the report service. It follows the same success-or-error-message pattern as the
 * single-transaction and report handlers.
 */
using System;
using CALVILIO.POS.Bus.Reporting.Messages;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	public class GetAgoraPaymentsTransactionsHandler : AutoCommitMessageHandler<GetAgoraPaymentsTransactionsRequest>
	{
        private readonly IAgoraPaymentsReportService service;

        public GetAgoraPaymentsTransactionsHandler(IAgoraPaymentsReportService service)
		{
            this.service = service;
		}


        protected override AbstractMessage Process(GetAgoraPaymentsTransactionsRequest request)
        {
            try
            {
                return new GetAgoraPaymentsTransactionsResponse()
                {
                    Success = true,
                    ErrorMessage = string.Empty,
                    Transactions = service.GetTransactions(request.PosGroups, request.Date, request.CutoffTime, request.AmexIsExternal)
                };
            }
            catch (Exception e)
            {
                // Every exception is caught here and reported through ErrorMessage with Success
                // false; Transactions stays unset in that case.
                return new GetAgoraPaymentsTransactionsResponse()
                {
                    Success = false,
                    ErrorMessage = e.Message
                };
            }
        }
    }
}
