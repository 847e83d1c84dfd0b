namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// Payment method ids the code knows by number. Cash is method 1 (see PaymentMethod.IsCash and
    /// PaymentCalculator.GetChangeMethodId, which gives change in method 1).
    /// </summary>
    public enum CashMethod
    {
        Cash = 1
    }
}
