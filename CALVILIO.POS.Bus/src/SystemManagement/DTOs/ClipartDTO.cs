/*
 * Named clipart image stored as raw bytes; the name and the image start empty rather than null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ClipartDTO
    {
        public ClipartDTO()
        {
            Name = "";
            Image = new byte[0];
        }

        public string Name { get; set; }
        public byte[] Image { get; set; }
    }
}
