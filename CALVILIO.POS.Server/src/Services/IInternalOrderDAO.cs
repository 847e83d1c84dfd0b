/*
 * Reads internal orders for a user id. It returns all of them, those matching a text criteria, or
 * those for one internal supplier or one internal customer.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface IInternalOrderDAO
    {
        IEnumerable<InternalOrderDTO> GetAll(int userId);

        IEnumerable<InternalOrderDTO> FindByText(int userId, string criteria);

        IEnumerable<InternalOrderDTO> GetByInternalSupplier(int userId, int internalSupplierId);

        IEnumerable<InternalOrderDTO> GetByInternalCustomer(int userId, int internalCustomerId);
    }
}
