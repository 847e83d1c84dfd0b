/*
 * Stores fiscal identity data and a certificate (file name, raw bytes, password) with a scheduled
 * activation time, as an entity with public setters and no validation.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant;

public class SifSettings : Entity<SifSettings>
{
    /// <summary>
    /// The parameterless form leaves VerifactuScheduleActivation at default(DateTime), which is
    /// DateTime.MinValue.
    /// </summary>
    public SifSettings()
    {
        Cif = "";
        FiscalName = "";
        CertFileName = "";
        CertFileContent = [];
        CertPassword = "";
    }

    public SifSettings(string cif, string fiscalName, string certFileName, byte[] certFileContent,
        string certPassword, DateTime verifactuScheduleActivation)
    {
        Cif = cif;
        FiscalName = fiscalName;
        CertFileName = certFileName;
        // Stores the caller's array reference, so later changes to that array show through this
        // property.
        CertFileContent = certFileContent;
        CertPassword = certPassword;
        VerifactuScheduleActivation = verifactuScheduleActivation;
    }

    public string Cif { get; set; }

    public string FiscalName { get; set; }

    public string CertFileName { get; set; }

    public byte[] CertFileContent { get; set; }

    public string CertPassword { get; set; }

    public DateTime VerifactuScheduleActivation { get; set; }

    /// <summary>
    /// Prints only the type name and Id, none of the stored fields.
    /// </summary>
    public override string ToString()
    {
        return $"{nameof(SifSettings)}/{Id}";
    }
}
