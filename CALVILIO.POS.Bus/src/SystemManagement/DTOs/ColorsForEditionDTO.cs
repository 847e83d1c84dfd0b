/*
 * Bundles the colors being edited with a list of available language codes; both arrays start as
 * shared empty instances.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ColorsForEditionDTO
    {
        public ColorsForEditionDTO()
        {
            Colors = Array.Empty<ColorForEditionDTO>();
            AvailableLanguageCodes = Array.Empty<string>();
        }

        public ColorForEditionDTO[] Colors { get; set; }
        public string[] AvailableLanguageCodes { get; set; }
    }
}
