/*
 * Reports a send outcome: a success flag, error text, a count of pending invoices and the last
 * send date.
 */
namespace CALVILIO.POS.Bus.TicketBAI.DTOs;

public class TicketBAICommsStatusDTO
{
    public TicketBAICommsStatusDTO()
    {
        Success = false;
        SendError = string.Empty;
        PendingInvoices = 0;
        // Starts as an empty nullable, so no last send date exists until one is assigned.
        LastSendDate = new DateTime?();
    }

    public bool Success { get; set; }
    public string SendError { get; set; }
    public int PendingInvoices { get; set; }
    public DateTime? LastSendDate { get; set; }
}
