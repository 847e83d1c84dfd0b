/*
 * Builds the edition DTO for an action display profile. Scalar settings and action lists are
 * copied from the domain object, every ValueButtonSize and PagerMode value is offered as a choice,
 * and the ticket-line count is read only from smartphone profiles. The filled DTO then goes
 * through ApplyPosTypeRestrictions, which pads the smartphone action lists to fixed lengths and
 * narrows the offered button sizes by POS type.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ActionDisplayProfileToActionDisplayProfileForEditionDTOMapper
        : IMapper<ActionDisplayProfile, ActionDisplayProfileForEditionDTO>
    {
        public ActionDisplayProfileForEditionDTO Map(ActionDisplayProfile source)
        {
            var dto = new ActionDisplayProfileForEditionDTO
            {
                Id = source.Id,
                Type = source.Type,
                Name = source.Name,
                ValueButtonSize = source.ValueButtonSize,
                ExistingValueButtonSizes = ((ValueButtonSize[])Enum.GetValues(typeof(ValueButtonSize))).ToArray(),
                CommonActions = source.CommonActions.ToArray(),
                OtherActions = source.OtherActions.ToArray(),
                QuickActions = source.QuickActions.ToArray(),
                SelectLocationActions = source.SelectLocationActions.ToArray(),
                NumberOfProductGroupRows = source.NumberOfProductGroupRows,
                PagerMode = source.PagerMode,
                MainViewActionButtonColumns = source.MainViewActionButtonColumns,
                MainViewActionButtonRows = source.MainViewActionButtonRows,
                SelectSaleLocationViewActionButtonColumns = source.SelectSaleLocationViewActionButtonColumns,
                SelectSaleLocationViewActionButtonRows = source.SelectSaleLocationViewActionButtonRows,
                ExistingPagerModes = ((PagerMode[]) Enum.GetValues(typeof (PagerMode))).ToArray(),
                NumberOfTicketLines = source.Type == Common.Restaurant.PosType.SMARTPHONE ? source.As<SmartphoneActionDisplayProfile>().NumberOfTicketLines : default(int?)
            };
            return ApplyPosTypeRestrictions(dto);
        }

        private ActionDisplayProfileForEditionDTO ApplyPosTypeRestrictions(ActionDisplayProfileForEditionDTO dto)
        {
            // POS types not listed here keep every button size and their action lists unpadded.
            switch (dto.Type)
            {
                case PosType.SMARTPHONE:
                    // Smartphone lists are padded to 24 common and 4 quick actions. Longer lists
                    // stay as they are, because FillNullButtons never removes entries.
                    dto.CommonActions = FillNullButtons(dto.CommonActions, 24);
                    dto.QuickActions = FillNullButtons(dto.QuickActions, 4);
                    dto.ExistingValueButtonSizes = dto.ExistingValueButtonSizes.Where(x => x != ValueButtonSize.Small).ToArray();
                    break;
                case PosType.Computer:
                    dto.ExistingValueButtonSizes = dto.ExistingValueButtonSizes.Where(x => x != ValueButtonSize.Small).ToArray();
                    break;
                case PosType.POS:
                    dto.ExistingValueButtonSizes = dto.ExistingValueButtonSizes.ToArray();
                    break;
            }
            return dto;
        }

        /// <summary>
        /// Copies the ids in order and appends the fixed GUID until the list reaches count. For
        /// example, 3 quick actions with count 4 gain one appended entry, and 5 with count 4 are
        /// returned unchanged.
        /// </summary>
        private Guid[] FillNullButtons(System.Collections.Generic.IEnumerable<Guid> buttons, int count)
        {
            var result = new System.Collections.Generic.List<Guid>(buttons);
            while(result.Count < count)
            {
                result.Add(new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"));
            }
            return result.ToArray();
        }
    }
}
