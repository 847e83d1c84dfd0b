/*
 * Lists card request kinds and carries the text metadata handed to a card processor, with two
 * helpers that classify a request from its Type string.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;


public enum TransactionRequestType
{
    SalesOrder = 0,
    SalesOrderReversion = 1,
    MatchPaymentGuarantee = 2,
    RefundSalesOrder = 3
}

public class TransactionMetadata
{
    public TransactionMetadata(string type, string posReference, string userReference, string relatedTransactionXmlDetails = "")
    {
        this.Type = type;
        this.PosReference = posReference;
        this.UserReference = userReference;
        this.RelatedTransactionXmlDetails = relatedTransactionXmlDetails;
    }

    public string Type { get; }
    public string PosReference { get; }
    public string UserReference { get; }
    public string RelatedTransactionXmlDetails { get; }
    /// <summary>
    /// A refund is referenced only when related transaction XML is present and Type contains the
    /// REFUND constant or "Cancel" as a case-sensitive substring. For example, "CancelSale" with
    /// details qualifies, but the same type with empty details does not.
    /// </summary>
    public bool IsReferencedRefund()
    {
        return !String.IsNullOrEmpty(this.RelatedTransactionXmlDetails) &&
               (this.Type.Contains(TransactionType.REFUND) ||
                this.Type.Contains("Cancel"));
    }
    public bool SkipCardAcquisitionOnRefund()
    {
        // Compares against the enum member's name, so only the exact text "RefundSalesOrder"
        // matches, not "3".
        return this.Type == TransactionRequestType.RefundSalesOrder.ToString();
    }
}
