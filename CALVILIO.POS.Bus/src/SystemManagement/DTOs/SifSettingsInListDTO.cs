/*
 * Lists a fiscal settings record by Id, fiscal name and Cif; the strings start empty rather than
 * null.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SifSettingsInListDTO : IWithIdentity
{
    public SifSettingsInListDTO()
    {
        Id = 0;
        FiscalName = string.Empty;
        Cif = string.Empty;
    }

    public int Id { get; set; }
    public string FiscalName { get; set; }
    public string Cif { get; set; }
}
