/*
 * Identifies a chain by pairing a SIF settings record with a workplace, each as an id plus its
 * name. All values are zero or empty by default.
 */
namespace CALVILIO.POS.Bus.Verifactu.DTOs;

public class VerifactuChainDTO
{
    public VerifactuChainDTO()
    {
        SifSettingsId = 0;
        SifSettingsFiscalName = string.Empty;
        WorkplaceId = 0;
        WorkplaceName = string.Empty;
    }

    public int SifSettingsId { get; set; }
    public string SifSettingsFiscalName { get; set; }
    public int WorkplaceId { get; set; }
    public string WorkplaceName { get; set; }
}
