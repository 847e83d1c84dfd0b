/*
 * Editable form of a named discount, with its translatable name, amount, type, mode, style and the
 * POS groups it applies to. Existing arrays list the type, mode and group choices. A new instance
 * describes a ticket discount in Rate mode, valid for all POS groups, with no authorization
 * required.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class NamedDiscountForEditionDTO : IWithIdentity, IStylableForEditionDTO, IAssignableDTOToPosGroups
    {
        public NamedDiscountForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            PercentageOrCash = 0.00m;
            Type = NamedDiscountType.Ticket;
            ExistingTypes = [];
            Code = "";
            Style = new StyleForEditionDTO();
            Mode = DiscountMode.Rate;
            ExistingModes = [];
            ValidForAllPosGroups = true;
            ValidPosGroups = [];
            ExistingPosGroups = [];
            RequiresAuthorization = false;
            PrintAuthorizationDocument = false;
        }
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        /// <summary>
        /// Starts at 0.00m, so a fresh discount carries no amount until one is assigned.
        /// </summary>
        public decimal PercentageOrCash { get; set; }
        public NamedDiscountType Type { get; set; }
        public NamedDiscountType[] ExistingTypes { get; set; }
        public string Code { get; set; }
        public StyleForEditionDTO Style { get; set; }
        public DiscountMode Mode { get; set; }
        public DiscountMode[] ExistingModes { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        /// <summary>
        /// Starts true alongside an empty ValidPosGroups array, so a new discount is not limited to
        /// particular groups.
        /// </summary>
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public bool RequiresAuthorization { get; set; }
        public bool PrintAuthorizationDocument { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts as false, the same as the other
        /// authorization flags.
        /// </summary>
        public bool RequiresAuthorizerAuthentication { get; set; }
    }
}
