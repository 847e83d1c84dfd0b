/*
 * Creates or updates a named discount from an edit DTO, together with its permission,
 * translations, style, POS-group restrictions and an audit entry. GetNamedDiscount loads the
 * existing discount or builds a new one, then copies the DTO fields onto it. Process then saves
 * the pieces in dependency order and registers the audit event with text and details.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts
{
    using System;
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Infrastructure.Localization;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class SaveNamedDiscountHandler : AutoCommitMessageHandler<SaveNamedDiscountRequest>
    {
        private readonly INamedDiscountRepository discountRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomPermissionRepository permissionRepository;
        private readonly IStyleService styleService;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SaveNamedDiscountHandler(
            INamedDiscountRepository discountRepository,
            IAuditEventDAO auditory,
            ICustomPermissionRepository permissionRepository,
            IStyleService styleService,
            IPosGroupRepository posGroupRepository,
            ITranslatableStringDAO translatableStringDAO)
        {
            this.discountRepository = discountRepository;
            this.auditory = auditory;
            this.permissionRepository = permissionRepository;
            this.styleService = styleService;
            this.posGroupRepository = posGroupRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        protected override AbstractMessage Process(SaveNamedDiscountRequest request)
        {
            var discount = this.GetNamedDiscount(request.Data);
            // The permission is saved before the discount that references it.
            this.permissionRepository.Save(discount.Permission);
            this.discountRepository.Save(discount);
            // This step and the style step run after the discount is saved, so the translation
            // keys are built from the discount id as it stands after Save. The callback writes the
            // saved name back onto the discount.
            this.translatableStringDAO.Save(DBTranslationKeys.NamedDiscountName(discount.Id), request.Data.Name, x => discount.Name = x);
            this.styleService.Synchronize(DBTranslationKeys.NamedDiscountStyleText(discount.Id), request.Data.Style, discount.Style);

            this.auditory.Register(
                Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.NamedDiscount_Save, request)
                    .Text(Msg.MSG_NAMED_DISCOUNT_SAVED, Audit.String(discount))
                    .Details(Audit.Details(discount)));

            return new SaveNamedDiscountResponse();
        }

        private Domain.Security.NamedDiscount GetNamedDiscount(NamedDiscountForEditionDTO dto)
        {
            // Cash amounts are kept as given. Any other mode divides by 100, so an entered 15 is
            // stored as 15 / 100.
            var ratePercentage = dto.Mode == POS.Common.Restaurant.DiscountMode.Cash ? dto.PercentageOrCash : dto.PercentageOrCash / 100;
            // The constructor arguments only seed a new discount. The lines below overwrite name,
            // rate, type, mode, code and permission name for new and existing discounts alike.
            var discount = this.discountRepository.FindById(dto.Id) ?? new Domain.Security.NamedDiscount(
                               dto.Name.DefaultValue,
                               dto.Code,
                               ratePercentage,
                               new Domain.Security.CustomPermission(dto.Name.DefaultValue.Trim(), POS.Common.Restaurant.CustomPermissionApplicationType.Pos),
                               dto.Type,
                               dto.Mode);
            discount.Name = dto.Name.DefaultValue.Trim();
            discount.RateOrCash = ratePercentage;

            // The permission name is replaced with a localized text built from the discount name,
            // chosen by whether the discount applies to the whole ticket or to a ticket line.
            var permissionName = dto.Type == POS.Common.Restaurant.NamedDiscountType.Ticket
                                     ? Localize.Text(Msg.MSG_TICKET_DISCOUNT_PERMISSION_NAME, discount.Name)
                                     : Localize.Text(Msg.MSG_TICKET_LINE_DISCOUNT_PERMISSION_NAME, discount.Name);
            discount.Permission.Name = permissionName;
            discount.Type = dto.Type;
            discount.Mode = dto.Mode;
            discount.Code = dto.Code;
            discount.RequiresAuthorization = dto.RequiresAuthorization;
            // Printing the authorization document and authenticating the authorizer can only be
            // true when authorization itself is required; with RequiresAuthorization false, both
            // are stored as false.
            discount.PrintAuthorizationDocument = dto.RequiresAuthorization && dto.PrintAuthorizationDocument;
            discount.RequiresAuthorizerAuthentication = dto.RequiresAuthorization && dto.RequiresAuthorizerAuthentication;

            // Group ids the repository cannot find are dropped. The discount's group set is then
            // cleared and rebuilt from the remaining groups, so it matches the DTO exactly.
            var selectedPosGroups = dto.ValidPosGroups.Select(x => this.posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();

            discount.ValidForAllPosGroups = dto.ValidForAllPosGroups;
            discount.ClearPosGroups();
            discount.AddPosGroups(selectedPosGroups);

            return discount;
        }
    }
}
