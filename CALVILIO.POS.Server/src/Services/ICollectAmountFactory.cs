/*
 * Builds an array of CollectAmount domain objects for a pos from a sequence of payment DTOs.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Restaurant;
    using System.Collections.Generic;

    public interface ICollectAmountFactory
    {
        CollectAmount[] Create(PosBase pos, IEnumerable<PaymentDTO> payments);
    }
}
