/*
 * Creates or updates a custom action button together with its custom permission and its
 * translatable text, then writes an audit event. GetCustomActionButton loads the button by id or
 * builds a new one with a fresh permission. It overwrites the editable fields and derives the
 * command string through GetCommand. Process then saves the permission, the button and the
 * translations in that order, and audits the result with both text and details.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;
using System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class SaveCustomActionButtonHandler : AutoCommitMessageHandler<SaveCustomActionButtonRequest>
    {
        private readonly ICustomActionButtonRepository buttonRepository;
        private readonly ICustomPermissionRepository permissionRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SaveCustomActionButtonHandler(ICustomActionButtonRepository buttonRepository, IAuditEventDAO auditory, ICustomPermissionRepository permissionRepository, ITranslatableStringDAO translatableStringDAO)
        {
            this.buttonRepository = buttonRepository;
            this.auditory = auditory;
            this.permissionRepository = permissionRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        protected override AbstractMessage Process(SaveCustomActionButtonRequest request)
        {
            var button = GetCustomActionButton(request.Data);

            // The permission is saved before the button that refers to it.
            permissionRepository.Save(button.Permission);
            buttonRepository.Save(button);
            // The translation key is built from button.Id, so this call comes after the button is
            // saved. The callback writes a trimmed value into button.Text.
            translatableStringDAO.Save(DBTranslationKeys.CustomActionButtonText(button.Id), request.Data.Text, x => { button.Text = x.Trim(); });

            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.CustomActionButton_Save, request)
                .Text(Res.Msg.MSG_CUSTOM_ACTION_BUTTON_SAVED, Audit.String(button))
                .Details(Audit.Details(button)));


            return new SaveCustomActionButtonResponse();
        }

        private CustomActionButton GetCustomActionButton(CustomActionButtonForEditionDTO dto)
        {
            // A null or zero-length image array becomes null, so "no image" is always stored as
            // null rather than as an empty array.
            var lightImage = dto.LightImage != null && dto.LightImage.Length > 0 ? dto.LightImage : null;
            var darkImage = dto.DarkImage != null && dto.DarkImage.Length > 0 ? dto.DarkImage : null;

            var command = GetCommand(dto);

            // When FindById returns null, a new button is built around a new POS-type
            // CustomPermission named after the trimmed default text. The untrimmed text given to
            // the constructor is replaced on the next lines.
            var button = buttonRepository.FindById(dto.Id) ?? new CustomActionButton(dto.Text.DefaultValue, command, lightImage, darkImage, dto.ShowUrlInEmbeddedViewer, dto.ActionType, new CustomPermission(dto.Text.DefaultValue.Trim(), CALVILIO.POS.Common.Restaurant.CustomPermissionApplicationType.Pos));

            // These assignments run for both new and existing buttons, so an update replaces every
            // editable field with the DTO's values.
            button.Text = dto.Text.DefaultValue.Trim();
            button.LightImage = lightImage;
            button.DarkImage = darkImage;
            button.ActionType = dto.ActionType;
            button.Command = command;
            button.ShowUrlInEmbeddedViewer = dto.ShowUrlInEmbeddedViewer;
            // The permission's name is rebuilt from the button text on every save, so renaming the
            // button also renames its permission.
            button.Permission.Name = Localize.Text(Msg.MSG_ACTION_BUTTON_PERMISSION_NAME, button.Text);

            return button;
        }

        /// <summary>
        /// For the four typed actions, the command is built from the id of the entity the DTO
        /// references, so that reference must be set for its type. Direct payment also passes the
        /// advanced-payment flag. Every other action type uses the DTO's free-text Command as
        /// given.
        /// </summary>
        private static string GetCommand(CustomActionButtonForEditionDTO dto)
        {
            switch (dto.ActionType)
            {
                case CustomActionType.DirectPayment:
                    return Domain.Display.CustomActionButton.BuildCommandForDirectPayment(dto.DirectPayment.Id, dto.AllowAdvancedDirectPayment);
                case CustomActionType.NamedDiscount:
                    return Domain.Display.CustomActionButton.BuildCommandForNamedDiscount(dto.NamedDiscount.Id);
                case CustomActionType.Offer:
                    return Domain.Display.CustomActionButton.BuildCommandForOffer(dto.Offer.Id);
                case CustomActionType.PriceList:
                    return Domain.Display.CustomActionButton.BuildCommandForPriceList(dto.PriceList.Id);
                default:
                    return dto.Command;
            }
        }

    }
}
