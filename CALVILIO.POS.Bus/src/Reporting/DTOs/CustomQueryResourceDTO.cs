/*
 * A Name/Value string pair attached to a custom query, with both parts starting empty.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryResourceDTO
    {
        public CustomQueryResourceDTO()
        {
            this.Name = string.Empty;
            this.Value = string.Empty;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
