/*
 * Holds five suggested tip percentages, each a decimal starting at 0. They are separate properties
 * rather than an array, so the count is fixed at five, and values are stored as given.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    public class SuggestedTipSettingsDTO
    {
        public SuggestedTipSettingsDTO() { 
            Tip1Percentage = 0;
            Tip2Percentage = 0;
            Tip3Percentage = 0;
            Tip4Percentage = 0;
            Tip5Percentage = 0;
        }


        public decimal Tip1Percentage { get; set; }
        public decimal Tip2Percentage { get; set; }
        public decimal Tip3Percentage { get; set; }
        public decimal Tip4Percentage { get; set; }
        public decimal Tip5Percentage { get; set; }
    }
}
