/*
 * View of the customer notes editor, filled by binding a customer DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Customer
{
    public interface ISetCustomerNotesView : IView<ISetCustomerNotesPresenter>
    {
        void BindTo(CustomerForEditionDTO customer);
    }
}
