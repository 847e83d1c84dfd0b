/*
 * Response message carrying a single PriceListScheduleTableDTO in Schedule, created in the
 * constructor so callers can read it without a null check.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetPriceListScheduleTableResponse : PosMessages.AbstractMessage
    {
        public GetPriceListScheduleTableResponse()
        {
            Schedule = new PosDTO.PriceListScheduleTableDTO();
        }

        public PosDTO.PriceListScheduleTableDTO Schedule { get; set; }
    }
}
