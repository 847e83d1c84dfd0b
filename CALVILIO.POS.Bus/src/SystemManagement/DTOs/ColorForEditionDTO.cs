/*
 * Editable color entry with an id, a translatable name and a System.Drawing.Color value; it
 * defaults to white with id 0.
 */
using System.Drawing;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ColorForEditionDTO
    {
        public ColorForEditionDTO()
        {
            Name = new TranslatableStringDTO();
            Id = 0;
            Value = Color.White;
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public Color Value { get; set; }
    }
}
