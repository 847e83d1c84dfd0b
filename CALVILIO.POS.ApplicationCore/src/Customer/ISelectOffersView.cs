/*
 * View for the offer picker; BindTo shows a SelectOffersModel.
 */
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Customer
{
    public interface ISelectOffersView : IView<ISelectOffersPresenter> 
    {
        void BindTo(SelectOffersModel model);
    }
}
