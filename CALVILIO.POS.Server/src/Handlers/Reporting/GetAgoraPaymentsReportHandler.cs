/*
 * Serves the payments sales report by passing the request's POS groups, date range, cutoff time
 * and Amex flag straight to the report service, and returns its per-day sales in a response
 * flagged as successful.
 */
using System;
using CALVILIO.POS.Bus.Reporting.Messages;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	public class GetAgoraPaymentsReportHandler : AutoCommitMessageHandler<GetAgoraPaymentsReportRequest>
	{
        private readonly IAgoraPaymentsReportService service;

        public GetAgoraPaymentsReportHandler(IAgoraPaymentsReportService service)
		{
            this.service = service;
		}


        protected override AbstractMessage Process(GetAgoraPaymentsReportRequest request)
        {
            try
            {
                return new GetAgoraPaymentsReportResponse()
                {
                    Success = true,
                    ErrorMessage = string.Empty,
                    Sales = service.GetSalesByDay(request.PosGroups, request.From, request.To, request.CutoffTime, request.AmexIsExternal)
                };
            }
            catch(Exception e)
            {
                // Any exception from the service becomes a failed response that carries only its
                // message, so the caller gets Success false and no Sales instead of an exception
                // leaving the handler.
                return new GetAgoraPaymentsReportResponse()
                {
                    Success = false,
                    ErrorMessage = e.Message
                };
            }
        }
    }
}
