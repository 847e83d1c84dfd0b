/*
 * A row style rule made of a ColumnName, an EqualsTo string and a CssClass name, all empty by
 * default.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryRowStyleDTO
    {
        public CustomQueryRowStyleDTO()
        {
            this.ColumnName = string.Empty;
            this.EqualsTo = string.Empty;
            this.CssClass = string.Empty;
        }

        public string ColumnName { get; set; }

        public string EqualsTo { get; set; }

        public string  CssClass { get; set; }
    }
}
