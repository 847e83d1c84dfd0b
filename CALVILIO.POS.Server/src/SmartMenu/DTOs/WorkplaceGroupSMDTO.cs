/*
 * Links a workplace group id to a digital menu id, with extra info text.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class WorkplaceGroupSMDTO
    {
        public string GroupId { get; set; }

        public string DigitalMenuId { get; set; }

        public string AdditionalInfo { get; set; }
    }
}
