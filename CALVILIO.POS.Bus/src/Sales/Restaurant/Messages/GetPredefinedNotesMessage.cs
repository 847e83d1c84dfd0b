/*
 * Request/response pair that lists predefined notes for one sale format id, which defaults to 0.
 * The notes come back as an array of PredefinedNoteDTO that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPredefinedNotesRequest : AbstractMessage
{
    public GetPredefinedNotesRequest()
    {
        SaleFormatId = 0;
    }

    public int SaleFormatId { get; set; }
}

[TypeScriptMessage]
public class GetPredefinedNotesResponse : AbstractMessage
{
    public GetPredefinedNotesResponse()
    {
        Notes = new PredefinedNoteDTO[] { };
    }
    
    public PredefinedNoteDTO[] Notes { get; set; }
}
