/*
 * Maps a TicketLine to a menu tag string.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Services
{
    public interface IMenuTagProvider
    {
        string Get(TicketLine line);
    }
}
