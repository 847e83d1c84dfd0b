/*
 * Editable coupon settings: the sale formats that create and consume the coupon, an optional
 * duration, a print template and the POS groups it applies to. Each current choice is paired with
 * an Existing array of options. The class implements IWithIdentity and IAssignableDTOToPosGroups.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CouponSettingsForEditionDTO : IWithIdentity, IAssignableDTOToPosGroups
    {
        public CouponSettingsForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
            CreatedBy = new SaleFormatInListDTO();
            ConsumedBy = new SaleFormatInListDTO();
            // DurationInDays stays null until a duration is set, whereas the list form of coupon
            // settings holds a plain int.
            DurationInDays = null;
            PrintTemplate = new CouponPrintTemplateInListDTO();
            ExistingPrintTemplates = new CouponPrintTemplateInListDTO[0];
            // Unlike categories, coupon settings start with ValidForAllPosGroups false and no
            // groups chosen.
            ValidForAllPosGroups = false;
            ValidPosGroups = new PosGroupInListDTO[0];
            ExistingPosGroups = new PosGroupInListDTO[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public SaleFormatInListDTO CreatedBy { get; set; }
        public SaleFormatInListDTO ConsumedBy { get; set; }
        public int? DurationInDays { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public CouponPrintTemplateInListDTO PrintTemplate { get; set; }
        public CouponPrintTemplateInListDTO[] ExistingPrintTemplates { get; set; }
    }
}
