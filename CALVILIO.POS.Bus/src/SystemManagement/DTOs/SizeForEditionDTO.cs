/*
 * Holds a size for editing; its name is a TranslatableStringDTO rather than a plain string.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SizeForEditionDTO
    {
        public SizeForEditionDTO()
        {
            Name = new TranslatableStringDTO();
            Id = 0;
        }
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }

    }
}
