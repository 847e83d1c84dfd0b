/*
 * Creates or updates an action display profile from an edit DTO, saves it and writes an audit
 * event. GetProfile either builds a new profile whose concrete class matches the DTO's POS type or
 * loads the existing one. It then copies the layout settings and the four action lists onto it.
 * Smartphone profiles also take a ticket-line count.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class SaveActionDisplayProfileHandler : AutoCommitMessageHandler<SaveActionDisplayProfileRequest>
    {
        private readonly IActionDisplayProfileRepository repository;
        private readonly IAuditEventDAO audit;

        public SaveActionDisplayProfileHandler(IActionDisplayProfileRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SaveActionDisplayProfileRequest request)
        {
            // The profile is fully populated before Save, and the audit entry is written after it
            // with the saved profile's text form.
            var profile = GetProfile(request.Data);
            repository.Save(profile);
            audit.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.ActionDisplayProfile_Save, request)
                .Text(Res.Msg.MSG_ACTION_DISPLAY_PROFILE_SAVED, Audit.String(profile)));

            return new SaveActionDisplayProfileResponse();
        }

        private ActionDisplayProfile GetProfile(Bus.SystemManagement.DTOs.ActionDisplayProfileForEditionDTO data)
        {
            // An Id of 0 marks a new profile. Any other id is loaded from the repository.
            var result = data.Id == 0 ? CreateProfile(data.Type) : repository.FindById(data.Id);
            // The concrete subclass depends on the type, so an edit may not move a stored profile
            // to a different POS type. The assertion rejects a DTO whose Type differs from the
            // profile's.
            CALVILIO.Common.DBC.Check.Assert(result.Type == data.Type, "El DTO debería ser del mismo tipo que el perfil ya existente");

            result.Name = data.Name;
            result.ValueButtonSize = data.ValueButtonSize;
            result.NumberOfProductGroupRows = data.NumberOfProductGroupRows;
            result.PagerMode = data.PagerMode;
            result.MainViewActionButtonColumns = data.MainViewActionButtonColumns;
            result.MainViewActionButtonRows = data.MainViewActionButtonRows;
            result.SelectSaleLocationViewActionButtonColumns = data.SelectSaleLocationViewActionButtonColumns;
            result.SelectSaleLocationViewActionButtonRows = data.SelectSaleLocationViewActionButtonRows;
            // All four action lists are handed over in one call, in this order: select-location,
            // quick, common, other.
            result.SetActions(data.SelectLocationActions, data.QuickActions, data.CommonActions, data.OtherActions);

            // Only the smartphone subclass stores a ticket-line count. NumberOfTicketLines is read
            // through .Value, so a DTO for a smartphone profile must carry it, while other types
            // may leave it empty.
            if (result is SmartphoneActionDisplayProfile)
            {
                var smartphoneProfile = result as SmartphoneActionDisplayProfile;
                smartphoneProfile.NumberOfTicketLines = data.NumberOfTicketLines.Value;
            }
            return result;
        }

        /// <summary>
        /// Maps a POS type to a new empty profile of the matching subclass, for example TABLET to
        /// TabletActionDisplayProfile. Any value without a case throws ArgumentOutOfRangeException.
        /// </summary>
        private static ActionDisplayProfile CreateProfile(PosType type)
        {
            switch (type)
            {
                case PosType.SMARTPHONE: return new SmartphoneActionDisplayProfile();
                case PosType.TABLET: return new TabletActionDisplayProfile();
                case PosType.POS: return new WebPosActionDisplayProfile();
                default: throw new System.ArgumentOutOfRangeException("type");
            }
        }
    }
}
