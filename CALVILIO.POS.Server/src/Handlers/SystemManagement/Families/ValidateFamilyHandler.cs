/*
 * Checks a family edit DTO against the stored families and returns every problem it finds as a
 * NotificationMessageDTO keyed by property name, without stopping at the first. It requires
 * non-empty style text and name, a non-negative invoice print order and names that are unique
 * regardless of case, and it limits the hierarchy to two levels. No data is changed, and the
 * transaction only wraps the reads.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class ValidateFamilyHandler : AbstractMessageHandler<ValidateFamilyRequest>
{
    private readonly IFamilyRepository familyRepository;

    public ValidateFamilyHandler(IFamilyRepository familyRepository)
    {
        this.familyRepository = familyRepository;
    }

    public override AbstractMessage Handle(ValidateFamilyRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            var dto = message.Data;
            var list = new List<NotificationMessageDTO>();

            if (string.IsNullOrEmpty(dto.Style.Text.DefaultValue.Trim()))
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "Style.Text",
                    MessageText = Localize.Text(Res.Msg.MSG_FAMILY_STYLE_TEXT_SHOULD_NOT_BE_EMPTY)
                });
            }

            var families = familyRepository.FindAll();
            // Id 0 stands for no parent chosen and for a new family, so neither matches a stored
            // record, and a new family never counts as having children.
            var parent = families.SingleOrDefault(x => x.Id == dto.ParentFamily.Id && x.Id != 0);
            var children = families.Where(x => x.ParentFamily.Id == dto.Id && dto.Id != 0);

            // Only negative values are reported, so 0 passes.
            if (dto.InvoicePrintOrder < 0)
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "InvoicePrintOrder",
                    MessageText = Localize.Text(Res.Msg.MSG_INVOICE_PRINT_ORDER_MUST_BE_GREATER_THAN_ZERO)
                });
            }

            // Together with the next check, this limits the hierarchy to two levels: a family that
            // already has children may not take a parent, and the chosen parent may not itself
            // have one.
            if (children.Any() && dto.ParentFamily.Id != 0)
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "ParentFamily",
                    MessageText = Localize.Text(Res.Msg.MSG_FAMILY_PARENT_CAN_NOT_HAVE_CHILDREN)
                });
            }

            if (parent != null && parent.ParentFamily.Id != 0)
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "ParentFamily",
                    MessageText = Localize.Text(Res.Msg.MSG_FAMILY_PARENT_CAN_NOT_BE_CHILD)
                });
            }

            // Empty names skip the uniqueness test. Otherwise the trimmed, lower-cased name is
            // compared with each stored name while excluding the family's own Id: a stored Drinks
            // with Id 5 clashes with a new " drinks " at Id 0, but not with Id 5 keeping its own
            // name.
            if (string.IsNullOrEmpty(dto.Name.DefaultValue.Trim()))
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_FAMILY_NAME_SHOULD_NOT_BE_EMPTY)
                });
            }
            else if (families.Any(family => family.Name.ToLower() == dto.Name.DefaultValue.Trim().ToLower() && dto.Id != family.Id))
            {
                list.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_FAMILY_NAME_SHOULD_BE_UNIQUE)
                });
            }

            var response = new ValidateFamilyResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = [.. list]
                }
            };

            tx.Commit();

            return response;
        }
    }
}
