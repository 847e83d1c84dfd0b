/*
 * Tells the caller whether a delivery note may be reopened: it may only when none of its lines
 * consumed a coupon or created one. The note is loaded by id, and a missing note raises a
 * localized DomainException. The answer always carries the localized coupon message next to the
 * flag.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class CanReopenDeliveryNoteHandler : AutoCommitMessageHandler<CanReopenDeliveryNoteRequest>
    {
        private readonly IDeliveryNoteRepository repository;
        private readonly ICouponRepository couponRepository;

        public CanReopenDeliveryNoteHandler(IDeliveryNoteRepository repository, ICouponRepository couponRepository)
        {
            this.repository = repository;
            this.couponRepository = couponRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanReopenDeliveryNoteRequest request)
        {
            var deliveryNote = repository.FindById(request.DeliveryNoteId);

            if (deliveryNote == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_DELIVERY_NOTE_NOT_FOUND));
            }

            // Each line must have an empty ConsumedCouponCode and no coupons created under its
            // GlobalId. && short-circuits, so the coupon repository is queried only for lines
            // without a consumed code. All() on a note with no lines yields true.
            var canReopen = deliveryNote.Lines.All(x => x.ConsumedCouponCode == "" && couponRepository.GetAllCreatedByLineId(x.GlobalId).Count() == 0);

            // Message is filled with the coupon text even when CanReopen is true.
            return new CanReopenDeliveryNoteResponse()
            {
                Result = new CanReopenDeliveryNoteResultDTO() { CanReopen = canReopen, Message = Localize.Text(Res.Msg.MSG_CANNOT_REOPEN_DELIVERY_NOTE_WITH_COUPONS) }
            };
         }
    }
}
