/*
 * Pairs a name with a text for one extra information entry, both starting empty rather than null.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DigitalMenuItemExtraInfoForEditionDTO 
    {
        public DigitalMenuItemExtraInfoForEditionDTO()
        {
            Name = string.Empty;
            Text = string.Empty;
        }
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
