/*
 * A time of day as separate Hour and Minute ints; nothing checks their ranges.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class TimeSMDTO
    {
        public int Hour { get; set; }

        public int Minute { get; set; }
    }
}
