/*
 * Offer-picker contract: takes a SelectOffersModel as context and ends with a Result holding the
 * chosen offers, reached through Select or Cancel.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.ApplicationCore.Customer
{
    public interface ISelectOffersPresenter : IPresenterWithContext<SelectOffersModel, Result<OfferInListDTO[]>>
    {
        void Cancel();
        void Select(OfferInListDTO[] selectedItems);
    }
}
