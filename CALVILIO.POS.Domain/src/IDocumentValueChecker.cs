/*
 * Contract for validating a document's cash discount, discount rate, quantity and price; each
 * check returns nothing.
 */
namespace CALVILIO.POS.Domain
{
    public interface IDocumentValueChecker
    {
        void AssertCashDiscountIsValid(decimal cashDiscount);
        
        void AssertDiscountRateIsValid(decimal discountRate);
        
        void AssertQuantityIsValid(decimal quantity);
        
        void AssertPriceIsValid(decimal price);
    }
}
