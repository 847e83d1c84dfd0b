/*
 * Holds details read from a certificate plus the workplace, version and machine it belongs to. The
 * constructor starts every string except SignatureAlgorithm at empty and both validity bounds at
 * DateTime.MinValue.
 */
namespace CALVILIO.POS.Bus.TicketBAI.DTOs;

public class CertificateInfoDTO
{
    public CertificateInfoDTO()
    {
        Workplace = string.Empty;
        // Both bounds start at DateTime.MinValue because a non-nullable DateTime cannot be left
        // null.
        NotAfter = DateTime.MinValue;
        NotBefore = DateTime.MinValue;
        SerialNumber = string.Empty;
        Issuer = string.Empty;
        Subject = string.Empty;
        Thumbprint = string.Empty;
        Version = "";
        MachineId = string.Empty;
    }

    public string Workplace { get; set; }
    public DateTime NotAfter { get; set; }
    public DateTime NotBefore { get; set; }
    public string SignatureAlgorithm { get; set; }
    public string SerialNumber { get; set; }
    public string Thumbprint { get; set; }
    public string Issuer { get; set; }
    public string Subject { get; set; }
    public string Version { get; set; }
    public string MachineId { get; set; }
}
