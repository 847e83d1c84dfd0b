/*
 * Deletes a named discount together with its permission and every custom action button that
 * triggers it, then records an audit event. The discount is loaded first because it supplies both
 * the permission to delete and the id used to find the matching buttons.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts;

using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;
using CALVILIO.POS.Server.Services;

public class DeleteNamedDiscountHandler : AutoCommitMessageHandler<DeleteNamedDiscountRequest>
{
    private readonly INamedDiscountRepository namedDiscountRepository;
    private readonly ICustomPermissionRepository customPermissionRepository;
    private readonly IAuditEventDAO auditory;
    private readonly ICustomActionButtonRepository actionButtonRepository;

    public DeleteNamedDiscountHandler(
        INamedDiscountRepository namedDiscountRepository,
        IAuditEventDAO auditory,
        ICustomPermissionRepository customPermissionRepository,
        ICustomActionButtonRepository actionButtonRepository)
    {
        this.namedDiscountRepository = namedDiscountRepository;
        this.auditory = auditory;
        this.customPermissionRepository = customPermissionRepository;
        this.actionButtonRepository = actionButtonRepository;
    }

    protected override AbstractMessage Process(DeleteNamedDiscountRequest message)
    {
        // The id is expected to match a stored discount; the result is dereferenced below with no
        // null check.
        var discount = this.namedDiscountRepository.FindById(message.Id);
        this.namedDiscountRepository.Delete(discount);
        this.customPermissionRepository.Delete(discount.Permission);
        // Buttons are matched by action type and argument id. ToArray takes a snapshot first, so
        // the deletions do not run while the repository's sequence is still being enumerated.
        this.actionButtonRepository
               .FindAll()
               .Where(button => button.ActionType == CustomActionType.NamedDiscount && button.ArgumentId == discount.Id)
               .ToArray()
               .Each(button => DeleteCustomActionButtonHandler.DeleteCustomActionButton(button, this.actionButtonRepository, this.customPermissionRepository))
           ;

        // The audit text is built from the discount loaded before deletion, because the record is
        // gone by now.
        this.auditory.Register(Audit.Event(AuditEventType.NamedDiscount_Delete, message)
                                   .Text(Msg.MSG_NAMED_DISCOUNT_DELETED, Audit.String(discount)));

        return new DeleteNamedDiscountResponse();
    }
}
