/*
 * Identifies the sender: machine id, version string, demo and lite flags, license strings and
 * company.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class SenderSMDTO
    {
        public string MachineId { get; set; }

        public string Version { get; set; }

        public bool IsDemo { get; set; }

        public bool IsLite { get; set; }

        public string[] Licenses { get; set; }

        public CompanySMDTO Company { get; set; }
    }
}
