/*
 * Plain property bags for the two licence-server requests: activating one serial on a machine, and
 * upgrading several serials between versions. The proxy reads Owner and its Address field by
 * field, so both must be set.
 */
namespace CALVILIO.POS.Licensing
{
    public class ActivationParameters
    {
        public string Serial { get; set; }
        public string MachineId { get; set; }
        public string CustomerName { get; set; }
        public string Application { get; set; }
        public string Version { get; set; }
        public LicenseOwner Owner { get; set; }
        public string[] CurrentSerials { get; set; }
    }

    public class UpgradeParameters
    {        
        public string[] Serials { get; set; }
        public string MachineId { get; set; }
        public string Application { get; set; }
        public string FromVersion { get; set; }
        public string ToVersion { get; set; }
        public LicenseOwner Owner { get; set; }
    }
}
