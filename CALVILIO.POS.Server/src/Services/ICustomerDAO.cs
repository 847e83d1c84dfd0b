/*
 * Lists all customers as list DTOs.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using System.Collections.Generic;

    public interface ICustomerDAO
    {
        IEnumerable<CustomerInListDTO> FindAll();
    }
}
