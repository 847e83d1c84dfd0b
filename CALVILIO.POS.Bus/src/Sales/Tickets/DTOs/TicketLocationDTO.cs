/*
 * Describes where a ticket sits: the sale center id and name, the sale location name, when to ask
 * for table companions and for a friendly name, and a flag for starting a take-out order when the
 * ticket opens. Equality is by value over all six fields, and GetHashCode mixes the same six. Two
 * instances that are equal therefore hash alike and can act as dictionary or set keys.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TicketLocationDTO
{
    public TicketLocationDTO()
    {
        SaleCenterId = 0;
        SaleLocationName = string.Empty;
        SaleCenterName = string.Empty;
        AskForTableCompanions = WhenAskForTableCompanions.Never;
        AskForFriendlyName = WhenAskForFriendlyName.OnOpenTicket;
        StartTakeOutOrderOnOpenTicket = false;
    }

    public int SaleCenterId { get; set; }

    public string SaleLocationName { get; set; }

    public string SaleCenterName { get; set; }

    public WhenAskForTableCompanions AskForTableCompanions { get; set; }

    public WhenAskForFriendlyName AskForFriendlyName { get; set; }

    public bool StartTakeOutOrderOnOpenTicket { get; set; }

    /// <summary>
    /// Compares all six fields; string.Equals is ordinal and treats two nulls as equal. other must
    /// not be null, and the object overload checks this before calling here.
    /// </summary>
    protected bool Equals(TicketLocationDTO other)
    {
        return SaleCenterId == other.SaleCenterId && string.Equals(SaleLocationName, other.SaleLocationName)
                                                  && string.Equals(SaleCenterName, other.SaleCenterName)
                                                  && AskForTableCompanions == other.AskForTableCompanions
                                                  && AskForFriendlyName == other.AskForFriendlyName
                                                  && StartTakeOutOrderOnOpenTicket.Equals(other.StartTakeOutOrderOnOpenTicket);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires an exact type match, so an instance of a derived class never equals a base
        // instance, even with identical fields.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((TicketLocationDTO)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiplication wrap on overflow instead of throwing, even in a
        // checked build.
        unchecked
        {
            var hashCode = SaleCenterId;
            // Each step multiplies the running value by 397 and xors in the next field, and a null
            // name adds 0. With SaleCenterId 2 and a null SaleLocationName, the value after this
            // line is 2 * 397 ^ 0 = 794.
            hashCode = (hashCode * 397) ^ (SaleLocationName != null ? SaleLocationName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
            // Enum fields are mixed in by their int value.
            hashCode = (hashCode * 397) ^ (int)AskForTableCompanions;
            hashCode = (hashCode * 397) ^ (int)AskForFriendlyName;
            hashCode = (hashCode * 397) ^ StartTakeOutOrderOnOpenTicket.GetHashCode();
            return hashCode;
        }
    }
}
