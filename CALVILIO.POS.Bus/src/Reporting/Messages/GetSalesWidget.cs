/*
 * Request and response messages for the sales widget. The request has no fields, and the response
 * carries one SalesWidgetDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetSalesWidgetRequest : AbstractMessage
    {
        /// <summary>
        /// The empty constructor sets nothing, because the request has no state.
        /// </summary>
        public GetSalesWidgetRequest() { }
    }

    [TypeScriptMessage]
    public class GetSalesWidgetResponse : AbstractMessage
    {
        public GetSalesWidgetResponse()
        {
            // Sales starts as a new DTO, so a response is never sent with a null widget.
            this.Sales = new SalesWidgetDTO();
        }

        public SalesWidgetDTO Sales { get; set; }
    }
}
