/*
 * Request message sending PriceListScheduleForEditionDTO items in Schedules, a different type from
 * the PriceListScheduleTableDTO that the get response returns; Schedules starts empty.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class SavePriceListScheduleTableRequest : PosMessages.AbstractMessage
    {
        public SavePriceListScheduleTableRequest()
        {
            Schedules = new PosDTO.PriceListScheduleForEditionDTO[0];
        }

        public PosDTO.PriceListScheduleForEditionDTO[] Schedules { get; set; }
    }
}
