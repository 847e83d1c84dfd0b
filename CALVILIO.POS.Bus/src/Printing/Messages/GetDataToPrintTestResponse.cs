/*
 * Response message that wraps one DataToPrintTestDTO from the SystemManagement DTO namespace.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDataToPrintTestResponse : AbstractMessage
    {
    public GetDataToPrintTestResponse()
    {
        // Pre-created, so Data is non-null unless a caller assigns null.
        Data = new DataToPrintTestDTO();
    }
    public DataToPrintTestDTO Data { get; set; }
    }
}
