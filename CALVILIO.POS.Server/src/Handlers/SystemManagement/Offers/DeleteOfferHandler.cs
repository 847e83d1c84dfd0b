/*
 * Deletes an offer and then clears what refers to it. It detaches the offer from every customer
 * that holds it, deletes the custom action buttons whose argument is this offer, calls the
 * repository's customer-removal step, and records an audit event. Button deletion goes through the
 * shared routine of DeleteCustomActionButtonHandler, passing the button and permission
 * repositories. That way the same cleanup runs as when a button is deleted on its own.
 */
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers
{
    public class DeleteOfferHandler : AutoCommitMessageHandler<DeleteOfferRequest>
    {
        private readonly IAuditEventDAO audit;

        private readonly IOfferRepository repository;
        private readonly ICustomerRepository customerRepository;
        private readonly ICustomActionButtonRepository actionButtonRepository;
        private readonly ICustomPermissionRepository customPermissionRepository;

        public DeleteOfferHandler(IAuditEventDAO audit,
                                  IOfferRepository repository,
                                  ICustomerRepository customerRepository,
                                  ICustomActionButtonRepository actionButtonRepository, 
                                  ICustomPermissionRepository customPermissionRepository)
        {
            this.audit = audit;
            this.repository = repository;
            this.customerRepository = customerRepository;
            this.actionButtonRepository = actionButtonRepository;
            this.customPermissionRepository = customPermissionRepository;
        }

        protected override AbstractMessage Process(DeleteOfferRequest request)
        {
            Offer offer = repository.FindById(request.Id);

            // The offer instance is still used after Delete. Its Id selects the action buttons to
            // remove, and it is passed to the customer steps and to the audit text.
            repository.Delete(offer);

            customerRepository.FindByOffer(offer)
                              .Each(x => x.RemoveOffer(offer));

            // Only buttons of action type Offer whose ArgumentId equals this offer's Id are
            // removed. ToArray materializes the matches first, so the deletions do not run while
            // the filtered query over FindAll is still being enumerated.
            actionButtonRepository.FindAll()
                                  .Where(button => button.ActionType == CustomActionType.Offer &&
                                                   button.ArgumentId == offer.Id)
                                  .ToArray()
                                  .Each(button => DeleteCustomActionButtonHandler.DeleteCustomActionButton(button, actionButtonRepository, customPermissionRepository));

            repository.RemoveFromCustomers(offer);

            // The audit entry is typed Offer_Delete and built from the request. Its text is the
            // offer-deleted message filled with the offer's audit string.
            audit.Register(Services.Audit.Event(Bus.Security.DTOs.AuditEventType.Offer_Delete, request)
                          .Text(Msg.MSG_OFFER_DELETED, Services.Audit.String(offer)));

            return new DeleteOfferResponse();
        }
    }
}
