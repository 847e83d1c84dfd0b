/*
 * Notes editor contract: takes a customer DTO as context and yields a plain Result; Back leaves.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.ApplicationCore.Customer
{
    public interface ISetCustomerNotesPresenter : IPresenterWithContext<CustomerForEditionDTO,Result>
    {
        void Back();
    }
}
