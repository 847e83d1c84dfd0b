using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

/// <summary>
/// Information about the state of the sale locations needed for pose operation
/// </summary>
public class SaleLocationStatusDTO
{
    /// <summary>
    /// Amount is not set here, so it starts at the language default of 0. IsInactive starts false,
    /// so a new location counts as active.
    /// </summary>
    public SaleLocationStatusDTO()
    {
        // TicketLocation starts as a new object, never null.
        TicketLocation = new TicketLocationDTO();
        HasOpenedTickets = false;
        // Starts as an empty string, not null, in a new instance.
        OpenerUserName = String.Empty;
        // Null by default, which is distinct from zero companions.
        TableCompanions = null;
        TicketHasBeenPresented = false;
        TicketHasBeenPrepared = false;
        DisplayName = String.Empty;
        AmountMode = LocationButtonAmountMode.Consumption;
        IsInactive = false;
    }

    /// <summary>
    /// The information about location and salecenters of this location status
    /// </summary>
    public TicketLocationDTO TicketLocation { get; set; }

    /// <summary>
    /// True if there are one or more tickets in the sale location. False, otherwise
    /// </summary>
    public bool HasOpenedTickets { get; set; }

    /// <summary>
    /// Name of the user who has opened the first ticket in the sale location. Null, if there aren't tickets in the location
    /// </summary>
    public string OpenerUserName { get; set; }

    /// <summary>
    /// Total amount sum of all tickets in the sale location
    /// </summary>
    public decimal Amount { get; set; }

    /// <summary>
    /// Number of table companions
    /// </summary>
    public int? TableCompanions { get; set; }

    /// <summary>
    /// True if the ticket (table/room) has been presented
    /// </summary>
    public bool TicketHasBeenPresented { get; set; }

    /// <summary>
    /// True if the ticket (table/room) has been prepared so that the prepared icon must be shown in the pose
    /// </summary>
    public bool TicketHasBeenPrepared { get; set; }

    /// <summary>
    /// Name displayed in the PSE for the sale location status
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// Determines if the amount is displayed in the PSE for the location or not
    /// </summary>
    public LocationButtonAmountMode AmountMode { get; set; }

    /// <summary>
    /// True if the sale location is inactive
    /// </summary>
    public bool IsInactive { get; set; }
}
