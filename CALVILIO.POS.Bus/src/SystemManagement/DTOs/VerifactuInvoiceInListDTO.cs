using System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Invoice cut-down version
    /// </summary>
    public class VerifactuInvoiceInListDTO
    {
        /// <summary>
        /// Constructor with params
        /// </summary>
        public VerifactuInvoiceInListDTO(int id,
            string serie,
            int number,
            DateTime businessDay,
            DocumentType type,
            int? refundSource,
            int? relatedInvoiceId,
            string relatedSerie,
            int? relatedNumber,
            decimal grossAmount,
            decimal netAmount,
            decimal taxAmount,
            decimal surchageAmount,
            decimal tipAmount,
            VerifactuDataInvoiceStatus status,
            string statusDetails,
            int verifactuId,
            string csv
            )
        {
            Id = id;
            Serie = serie;
            Number = number;
            BusinessDay = businessDay;
            Type = type;
            // The conditional needs both branches to share a type, and a bare null has none, hence
            // the explicit RefundSource? cast. Null stays null. Any other int is cast without
            // checking, so a value with no matching enum member is kept as is.
            RefundSource = refundSource != null ? (RefundSource?)(int)refundSource : null; // <-- https://stackoverflow.com/a/5891093
            RelatedSerie = relatedSerie;
            RelatedNumber = relatedNumber;
            GrossAmount = grossAmount;
            NetAmount = netAmount;
            TaxAmount = taxAmount;
            SurchageAmount = surchageAmount;
            TipAmount = tipAmount;
            RelatedInvoiceId = relatedInvoiceId;
            Status = status;
            StatusDetails = statusDetails;
            // ChainCheckError is not a parameter here, so instances built by this constructor
            // leave it null, unlike the parameterless constructor, which sets it empty.
            VerifactuId = verifactuId;
            CSV = csv;
        }

        /// <summary>
        /// Gives every field a neutral value: zero ids and amounts, empty strings, type INVOICE and
        /// status NO_ERRORS.
        /// </summary>
        public VerifactuInvoiceInListDTO()
        {
            Id = 0;
            Serie = "";
            Number = 0;
            // MinValue stands for a business day that has not been set.
            BusinessDay = DateTime.MinValue;
            Type = DocumentType.INVOICE;
            RefundSource = null;
            // The related-invoice fields start null because the default type is INVOICE and they
            // are filled only for refunds.
            RelatedSerie = null;
            RelatedNumber = null;
            GrossAmount = 0m;
            NetAmount = 0m;
            TaxAmount = 0m;
            SurchageAmount = 0m;
            TipAmount = 0m;
            RelatedInvoiceId = null;
            Status = VerifactuDataInvoiceStatus.NO_ERRORS;
            StatusDetails = string.Empty;
            ChainCheckError = string.Empty;
            VerifactuId = 0;
            CSV = string.Empty;
        }

        /// <summary>
        /// Invoice's id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Invoice's serie
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Invoice's number
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Invoice's date
        /// </summary>
        public DateTime BusinessDay { get; set; }

        /// <summary>
        /// Invoice's type: invoice | refund
        /// </summary>
        public DocumentType Type { get; set; }

        /// <summary>
        /// Invoice's source: if it was invoice or ticket
        /// </summary>
        public RefundSource? RefundSource { get; set; }

        /// <summary>
        /// Invoice's related invoice Id: only filled when Type = Refund
        /// </summary>
        public int? RelatedInvoiceId { get; set; }

        /// <summary>
        /// Invoice's related invoice serie: only filled when Type = Refund
        /// </summary>
        public string RelatedSerie { get; set; }

        /// <summary>
        /// Invoice's related invoice number: only filled when Type = Refund
        /// </summary>
        public int? RelatedNumber { get; set; }

        /// <summary>
        /// Invoice's gross amount: amount that will be charged to consumer
        /// </summary>
        public decimal GrossAmount { get; set; }

        /// <summary>
        /// Invoice's net amount
        /// </summary>
        public decimal NetAmount { get; set; }

        /// <summary>
        /// Invoice's tax amount
        /// </summary>
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Invoice's surchage amount
        /// </summary>
        public decimal SurchageAmount { get; set; }

        /// <summary>
        /// Invoice's TIP amount
        /// </summary>
        public decimal TipAmount { get; set; }

        /// <summary>
        /// Verifactu data invoice entry's status
        /// </summary>
        public VerifactuDataInvoiceStatus Status { get; set; }

        /// <summary>
        /// Verifactu data invoice entry's status details
        /// </summary>
        public string StatusDetails { get; set; }

        /// <summary>
        /// Verifactu data invoice entry's chain check error
        /// </summary>
        public string ChainCheckError { get; set; }

        /// <summary>
        /// Verifactu data invoice api id
        /// </summary>
        public int VerifactuId { get; set; }

        /// <summary>
        /// Verifactu data invoice csv
        /// </summary>
        public string CSV { get; set; }
    }
}
