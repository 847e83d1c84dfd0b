/*
 * Turns a predefined note into its DTO by copying the text and handing the style to an injected
 * style mapper.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PredefinedNoteToPredefinedNoteDTO : IMapper<PredefinedNote, PredefinedNoteDTO>
    {
        /// <summary>
        /// Set once by the constructor and reused on every Map call.
        /// </summary>
        private readonly IMapper<Style, StyleDTO> styleMapper;

        public PredefinedNoteToPredefinedNoteDTO(IMapper<Style, StyleDTO> styleMapper)
        {
            this.styleMapper = styleMapper;
        }
        public PredefinedNoteDTO Map(PredefinedNote source)
        {
            return new PredefinedNoteDTO()
            {
                Text = source.Text,
                Style = this.styleMapper.Map(source.Style)
            };
        }
    }
}
