/*
 * Ticket data for a location code: the numeric and global ticket ids, the pending amount, the tip
 * and split payment permissions, a print preview and an IsEmpty flag. The ids start at zero and
 * Guid.Empty, the flags start false, the amount starts at zero and the preview starts as a new
 * PrintPreviewDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetTicketDataFromLocationCodeResponse : AbstractMessage
{
    public GetTicketDataFromLocationCodeResponse()
    {
        TicketId = 0;
        TicketGlobalId = Guid.Empty;
        PendingAmount = decimal.Zero;
        CanRegisterTip = false;
        PrintPreview = new PrintPreviewDTO();
        CanSplitPayments = false;
        IsEmpty = false;
    }

    public int TicketId { get; set; }
    public Guid TicketGlobalId { get; set; }
    public decimal PendingAmount { get; set; }
    public bool CanRegisterTip { get; set; }
    public PrintPreviewDTO PrintPreview { get; set; }
    public bool CanSplitPayments { get; set; }
    public bool IsEmpty { get; set; }
}
