using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// DTO per contenir un idioma disponible
    /// </summary>
    public class LanguageDTO
    {
        /// <summary>
        /// Both start as empty strings, so a language sent without values serializes without nulls.
        /// </summary>
        public LanguageDTO()
        {
            Code = "";
            Name = "";
        }

        /// <summary>
        /// Codi de l'idioma. Aquest codi ha de coincidir amb el
        /// codi de ISO 639-1, que es l'estàndard de codis idiomàtics
        /// </summary>
        public String Code
        {
            get;
            set;
        }

        /// <summary>
        /// Nom de l'idioma
        /// </summary>
        public String Name
        {
            get;
            set;
        }
    }
}
