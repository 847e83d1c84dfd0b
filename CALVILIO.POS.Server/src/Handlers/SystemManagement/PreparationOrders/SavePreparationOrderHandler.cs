/*
 * Stores a preparation order sent from the edit form. GetPreparationOrder creates or reloads the
 * entity and copies the DTO fields onto it. The order is then saved, its translatable name stored,
 * and an audit event registered. No validation runs here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class SavePreparationOrderHandler(IPreparationOrderRepository repository, IAuditEventDAO auditory, ITranslatableStringDAO translatableStringDAO) : AutoCommitMessageHandler<SavePreparationOrderRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;
        private readonly IAuditEventDAO auditory = auditory;
        private readonly ITranslatableStringDAO translatableStringDAO = translatableStringDAO;

        protected override AbstractMessage Process(SavePreparationOrderRequest request)
        {
            PreparationOrder preparationType = GetPreparationOrder(request.Data);
            repository.Save(preparationType);

            // This comes after repository.Save because the key is built from preparationType.Id as
            // it stands after saving, whereas the DTO's Id is 0 for a new order. The lambda lets
            // the DAO write a string back into preparationType.Name.
            translatableStringDAO.Save(DBTranslationKeys.PreparationOrderName(preparationType.Id), request.Data.Name, x => { preparationType.Name = x; });


            // The audit entry carries a summary from Audit.String and details from Audit.Details
            // of the order in its final state.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.PreparationOrder_Save, request)
                .Text(POS.Common.Localization.Res.Msg.MSG_PREPARATION_ORDER_SAVED, Audit.String(preparationType))
                .Details(Audit.Details(preparationType)));

            return new SavePreparationOrderResponse();
        }

        private PreparationOrder GetPreparationOrder(PreparationOrderForEditionDTO dto)
        {
            // Id 0 means a new order, and any other Id reloads the stored one so its fields are
            // overwritten in place.
            PreparationOrder preparationType = dto.Id == 0 ? new PreparationOrder() : repository.FindById(dto.Id);
            // Only the trimmed default value of the translatable name is kept on the entity, so "
            // Grill " becomes "Grill".
            preparationType.Name = dto.Name.DefaultValue.Trim();
            preparationType.Priority = dto.Priority;
            preparationType.CanBeRequested = dto.CanBeRequested;
            preparationType.OnRequestedStartPreparation = dto.OnRequestedStartPreparation;
            preparationType.OnPendingPreparationStartCooking = dto.OnPendingPreparationStartCooking;
            return preparationType;
        }
    }
}
