/*
 * Carries fiscal identity settings for editing: fiscal name, Cif, a certificate file with its
 * password and parsed certificate info, an in-use flag and an activation date.
 */
using CALVILIO.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SifSettingsForEditionDTO : IWithIdentity
{
    public SifSettingsForEditionDTO()
    {
        Cif = string.Empty;
        Id = 0;
        FiscalName = string.Empty;
        CertPassword = string.Empty;
        CertFile = new FileContentDTO();
        CertInfo = new CertificateInfoDTO();
        IsInUse = false;
        // The activation defaults to the moment returned by SystemTime.Now(), not to
        // DateTime.MinValue.
        VerifactuScheduleActivation = SystemTime.Now();
    }

    public int Id { get; set; }
    public string FiscalName { get; set; }
    public string Cif { get; set; }
    public string CertPassword { get; set; }
    public FileContentDTO CertFile { get; set; }
    public CertificateInfoDTO CertInfo { get; set; }
    public bool IsInUse { get; set; }
    public DateTime VerifactuScheduleActivation { get; set; }
}
