/*
 * Response message returning UnitOfMeasurementDTO items in Units, in the same shape as
 * GetSystemByUnitResponse; Units is an empty array on a fresh instance.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetUnitsForSystemResponse : PosMessages.AbstractMessage
    {
        public GetUnitsForSystemResponse()
        {
            // default values
            Units = new PosDTO.UnitOfMeasurementDTO[0];
        }

        public PosDTO.UnitOfMeasurementDTO[] Units { get; set; }
    }
}
