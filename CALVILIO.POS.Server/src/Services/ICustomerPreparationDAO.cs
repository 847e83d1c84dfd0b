/*
 * Reads pending customer preparations, and ready ones, with a flag that decides whether served
 * orders are included.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.KDS.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface ICustomerPreparationDAO 
    {
        IEnumerable<CustomerPreparationDTO> GetPendingCustomerPreparations();
        IEnumerable<CustomerPreparationDTO> GetReadyCustomerPreparations(bool includeServedOrders);
    }
}
