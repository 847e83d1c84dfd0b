namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
	/// <summary>
	/// Contains basic information about an Entitity - Sif Settings that affects data and configuration
    /// </summary>
    public class VerifactuChainDTO
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VerifactuChainDTO()
        {
            // Both parts are created empty, so a default chain never has a null Workplace or
            // SifSettings.
            SifSettings = new SifSettingsInListDTO();
            Workplace = new WorkplaceInListDTO();
        }

        /// <summary>
        /// Constructor with params
        /// </summary>
        public VerifactuChainDTO(int workplaceId, string workplaceName, string manager, string telephone, bool enableCommunications, string workplaceGlobalId,
            int sifSettingsId,
            string fiscalName, string cif)
        {
            // The flat arguments are split in order: the first six fill Workplace, the last three
            // fill SifSettings, where sifSettingsId becomes Id. Fields not passed keep the
            // defaults of those DTOs.
            SifSettings = new SifSettingsInListDTO() { Cif = cif, FiscalName = fiscalName, Id = sifSettingsId };
            Workplace = new WorkplaceInListDTO() { Id = workplaceId, Name = workplaceName, Manager = manager, Telephone = telephone, EnableCommunications = enableCommunications, GlobalId = workplaceGlobalId };
        }

        /// <summary>
        /// WorkplaceDTO
        /// </summary>
        public WorkplaceInListDTO Workplace { get; set; }

        /// <summary>
        /// SifSettingsDTO
        /// </summary>
        public SifSettingsInListDTO SifSettings { get; set; }
    }
}
