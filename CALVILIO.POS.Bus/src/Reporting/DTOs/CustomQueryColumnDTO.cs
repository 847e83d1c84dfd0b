/*
 * Describes one custom query column: Name, display Label, Width, Alignment, Format string,
 * Totalizer kind, Fixed flag, Href and RequiredModule. By default the strings are empty, the width
 * is 0 and the alignment is Left, with no totalizer and Fixed off.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryColumnDTO
    {
        public CustomQueryColumnDTO()
        {
            this.Name = string.Empty;
            this.Label = string.Empty;
            this.Width = 0;
            this.Alignment = CustomQueryColumnAlignment.Left;
            this.Format = string.Empty;
            this.Totalizer = CustomQueryColumnTotalizer.None;
            this.Fixed = false;
            this.Href = string.Empty;
            this.RequiredModule = string.Empty;
        }

        public string Name { get; set; }

        public string Label { get; set; }

        public int Width { get; set; }

        public CustomQueryColumnAlignment Alignment { get; set; }

        public string Format { get; set; }

        public CustomQueryColumnTotalizer Totalizer { get; set; }

        public bool Fixed { get; set; }

        public string Href { get; set; }

        public string RequiredModule { get; set; }
    }
}
