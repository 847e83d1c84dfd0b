/*
 * Holds a price list as edited: id, translatable name, chosen ticket type and the POS groups it
 * applies to, each chosen value kept beside an array of the same type. A fresh instance applies to
 * all POS groups with no groups listed.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PriceListForEditionDTO : IWithIdentity, IAssignableDTOToPosGroups
    {
        public PriceListForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            // TicketType defaults to VatIncluded while ExistingTicketTypes starts empty, so the
            // default value need not appear in that array.
            TicketType = TicketType.VatIncluded;
            ExistingTicketTypes = new TicketType[] { };
            ValidPosGroups = [];
            ValidForAllPosGroups = true;
            ExistingPosGroups = [];
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public TicketType TicketType { get; set; }
        public TicketType[] ExistingTicketTypes { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    }
}
