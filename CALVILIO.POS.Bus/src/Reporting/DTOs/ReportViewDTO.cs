/*
 * Describes a saved report view by its name, the report id it belongs to, its configuration text
 * and whether it is the default. All strings start empty and IsDefault starts false.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ReportViewDTO
    {
        public ReportViewDTO()
        {
            Name = string.Empty;    
            ReportId = string.Empty;
            JsonConfiguration = string.Empty;
            IsDefault = false;
        }

        public string Name { get; set; }
        public string ReportId { get; set; }
        public string JsonConfiguration { get;set; }
        public bool IsDefault { get; set; }
    }
}
