/*
 * Flattened row for listing coupon settings. The creator and consumer sale formats and the group
 * and workplace summaries appear as strings. DurationInDays is a plain int that starts at 0, where
 * the edit form uses a nullable value.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CouponSettingsInListDTO : IWithIdentity
    {
        public CouponSettingsInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            CreatedBy = string.Empty;
            ConsumedBy = string.Empty;
            DurationInDays = 0;
            GroupsSummary = string.Empty;
            WorkplacesSummary = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; }
        public string ConsumedBy { get; set; }
        public int DurationInDays { get; set; }
        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }
    }
}
