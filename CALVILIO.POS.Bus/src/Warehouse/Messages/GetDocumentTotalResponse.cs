/*
 * Bus response wrapping one document total DTO, built as a default instance in the constructor so
 * Total starts non-null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetDocumentTotalResponse : AbstractMessage
{
    public GetDocumentTotalResponse()
    {
        this.Total = new DocumentTotalDTO();
    }

    public DocumentTotalDTO Total { get; set; }
}
