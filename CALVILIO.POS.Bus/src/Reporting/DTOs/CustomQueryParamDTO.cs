/*
 * Defines one custom query parameter: name, label, value type, the Required and MultipleValue
 * flags, and a CustomValue string. By default it is Int, optional and single-valued, with empty
 * strings.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryParamDTO
    {
        public CustomQueryParamDTO()
        {
            this.Name = string.Empty;
            this.Label = string.Empty;
            this.Type = CustomQueryParamType.Int;
            this.Required = false;
            this.MultipleValue = false;
            this.CustomValue = string.Empty;
        }

        public string Name{ get; set; }

        public string Label { get; set; }

        public CustomQueryParamType Type{ get; set; }

        public bool Required { get; set; }

        public bool MultipleValue { get; set; }

        public string CustomValue { get; set; }
    }
}
