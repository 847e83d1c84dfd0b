/*
 * Flattens one invoice's Verifactu record into a list row. The row holds its identity and amounts,
 * their text forms, its own hash next to the previous invoice's identity and hash, and the
 * submission outcome. Every field gets a non-null default, so a row filled from partial data can
 * still be read without null checks.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Verifactu.DTOs;

public class VerifactuInvoiceInListDTO
{
    public VerifactuInvoiceInListDTO()
    {
        VerifactuDataId = 0;
        InvoiceId = 0;
        Type = DocumentType.BasicInvoice;
        Serie = string.Empty;
        Number = 0;
        BusinessDay = DateTime.MinValue;
        CreationDate = DateTime.MinValue;
        // The four amounts are decimals, so they keep exact cents, and all start at zero.
        GrossAmount = decimal.Zero;
        TaxAmount = decimal.Zero;
        SurchargeAmount = decimal.Zero;
        NetAmount = decimal.Zero;
        XmlCif = string.Empty;
        // The Xml* fields hold text and are kept apart from the decimal amounts above; they start
        // empty.
        XmlTaxAndSurchargeAmount = string.Empty;
        XmlNetAmount = string.Empty;
        Hash = string.Empty;
        // The Previous* fields describe the invoice before this one, and PreviousHash sits beside
        // Hash. Zero and empty values mean nothing has been set.
        PreviousInvoiceId = 0;
        PreviousSerie = string.Empty;
        PreviousNumber = 0;
        PreviousHash = string.Empty;
        // A new row starts as Pending, with empty details, CSV and chain error.
        SubmitStatus = VerifactuDataInvoiceStatus.Pending;
        SubmitStatusDetails = string.Empty;
        SubmitCsv = string.Empty;
        ChainError = string.Empty;
    }

    public int VerifactuDataId { get; set; }
    public int InvoiceId { get; set; }
    public DocumentType Type { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    public DateTime BusinessDay { get; set; }
    public DateTime CreationDate { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal SurchargeAmount { get; set; }
    public decimal NetAmount { get; set; }
    public string XmlCif { get; set; }
    public string XmlTaxAndSurchargeAmount { get; set; }
    public string XmlNetAmount { get; set; }
    public string Hash { get; set; }
    public int PreviousInvoiceId { get; set; }
    public string PreviousSerie { get; set; }
    public int PreviousNumber { get; set; }
    public string PreviousHash { get; set; }
    public VerifactuDataInvoiceStatus SubmitStatus { get; set; }
    public string SubmitStatusDetails { get; set; }
    public string SubmitCsv { get; set; }
    public string ChainError { get; set; }
}
