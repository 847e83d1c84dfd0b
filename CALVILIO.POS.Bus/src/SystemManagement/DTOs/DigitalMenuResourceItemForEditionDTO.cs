/*
 * Holds one resource text with an array of its translations, both starting non-null; nothing here
 * ties the array length to any language list.
 */
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [TypeScriptMessage]
    [Serializable]
    public class DigitalMenuResourceItemForEditionDTO
    {
        public DigitalMenuResourceItemForEditionDTO()
        {
            Text = string.Empty;
            Translations= new string[] { };
        }
        public string Text { get; set; }
        public string[] Translations { get; set; }
    }
}
