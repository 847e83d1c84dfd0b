/*
 * Gathers resource items with the chosen languages, the existing languages and a reference
 * language code, each starting empty. Items and Languages are separate arrays, so keeping each
 * item's Translations aligned with Languages is left to whoever fills them.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    [Serializable]
    public class DigitalMenuResourcesForEditionDTO
    {
        public DigitalMenuResourcesForEditionDTO()
        {
            ExistingLanguages = new LanguageDTO[] { };
            Languages= new LanguageDTO[] { };
            Items = new DigitalMenuResourceItemForEditionDTO[] { };
            ReferenceLanguageCode = string.Empty; 
        }

        public LanguageDTO[] ExistingLanguages { get; set; }
        public string ReferenceLanguageCode { get; set; }
        public LanguageDTO[] Languages { get; set; }
        public DigitalMenuResourceItemForEditionDTO[] Items { get; set; }
    }
}
