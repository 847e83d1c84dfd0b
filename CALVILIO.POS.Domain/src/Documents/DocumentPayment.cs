/*
 * Records one payment against a document on a master point of sale, checks its amounts on
 * construction and keeps them fixed afterwards. RegisterInPos and UnregisterFromPos mirror each
 * other. The first adds the net cash and any tip to extract to the terminal, and the second
 * applies the same amounts negated, so calling both leaves the terminal unchanged. The IPayment
 * members forward to the payment method, except Amount, which returns the paid amount.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Documents;

public class DocumentPayment : Entity<DocumentPayment>, IPayment
{
    private readonly PaymentMethod method;
    private readonly decimal paidAmount;
    private readonly decimal changeAmount;
    private readonly DateTime date;
    private readonly string extraInformation;
    private readonly PosBase pos;
    private CardTransaction cardTransaction;
    private readonly decimal tipAmount;

    private DocumentPayment()
    {
    }

    public DocumentPayment(PosBase pos,
        DateTime date,
        PaymentMethod method,
        decimal paidAmount,
        decimal changeAmount,
        decimal tipAmount,
        string extraInformation = "",
        CardTransaction cardTransaction = null)
    {
        Check.Require(method != null, "El método de pago no puede ser nulo");
        // At least one of the three amounts must be nonzero, so a payment with zero paid, zero
        // change and zero tip is rejected.
        Check.Require(paidAmount != 0m || changeAmount != 0m || tipAmount != 0m,
            "No se puede crear un pago que no contempla ninguna cantidad");
        // A tip is allowed only when the method registers tips; otherwise it must be exactly zero.
        Check.Require(method.RegisterTip || tipAmount == 0m, "No se puede indicar propina si la forma de pago no lo soporta");

        Check.Require(extraInformation != null, nameof(extraInformation) + " != null");
        Check.Require(!pos.IsSlave, "El TPV debe ser un maestro");
        // Each amount must already be rounded to the currency's precision. With two decimal
        // digits, 10.005 rounds to a different value and is rejected, while 10.01 passes.
        Check.Require(Math.Round(paidAmount, Currency.DecimalDigits) == paidAmount, "La cantidad pagada tiene más decimales de los que soporta la moneda");
        Check.Require(Math.Round(changeAmount, Currency.DecimalDigits) == changeAmount, "La cantidad devuelta tiene más decimales de los que soporta la moneda");
        Check.Require(Math.Round(tipAmount, Currency.DecimalDigits) == tipAmount, "La propina tiene más decimales de los que soporta la moneda");

        this.method = method;
        this.paidAmount = paidAmount;
        this.changeAmount = changeAmount;
        this.tipAmount = tipAmount;
        this.date = date;
        this.extraInformation = extraInformation;
        // The Null card transaction is stored as null, and the CardTransaction property turns null
        // back into Null, so callers never get null from it.
        this.cardTransaction = cardTransaction == CardTransaction.Null ? null : cardTransaction;

        this.pos = pos;
    }

    public PaymentMethod Method => method;

    /// <summary>
    ///     Si el metodo de pago permite recojer propinas se puede activar esto para añadir una cantidad
    ///     en concepto de propina al pago.
    /// </summary>
    public decimal TipAmount => tipAmount;

    public decimal PaidAmount => paidAmount;

    public decimal ChangeAmount => changeAmount;

    public string ExtraInformation => extraInformation;

    public DateTime Date => date;

    public PosBase Pos => pos;

    public void RegisterInPos()
    {
        // Only cash methods move the drawer, and only by the net amount kept: paying 50 with 12.30
        // change adds 37.70.
        if (Method.IsCash) Pos.ApplyCashTransaction(PaidAmount - ChangeAmount);
        ExtractTipIfNeeded(TipAmount);
    }

    public void UnregisterFromPos()
    {
        // Negating the same net amount and tip undoes what RegisterInPos applied.
        if (Method.IsCash) Pos.ApplyCashTransaction(-(PaidAmount - ChangeAmount));

        ExtractTipIfNeeded(-TipAmount);
    }

    private void ExtractTipIfNeeded(decimal tipToExtract)
    {
        Check.Require(!pos.IsSlave, "Pos debe ser un master");
        // Methods that don't take tips out of the cash drawer leave the terminal's pending tips
        // untouched. A negative value, as passed by UnregisterFromPos, removes a tip added
        // earlier.
        if (!Method.ExtractTipFromCashdrawer)
            return;

        pos.AddPendingTipToExtract(tipToExtract);
    }


    public CardTransaction CardTransaction => cardTransaction ?? CardTransaction.Null;

    #region IPayment Members

    /// <summary>
    /// The amount before change is subtracted.
    /// </summary>
    decimal IPayment.Amount => paidAmount;
    int IPayment.MethodId => method.Id;

    string IPayment.MethodName => method.Name;

    bool IPayment.GiveChange => method.GiveChange;

    bool IPayment.AllowOverPaid => method.AllowOverPaid;


    bool IPayment.IsCash => method.IsCash;

    bool IPayment.RegisterTip => method.RegisterTip;

    bool IPayment.IsRefundVoucher => method.IsRefundVoucher;

    /// <summary>
    /// The copy runs the constructor again, so its checks apply. It passes the stored card
    /// transaction, which is null when none was set.
    /// </summary>
    public DocumentPayment Clone() => new(Pos, date, method, paidAmount, changeAmount, tipAmount, extraInformation, cardTransaction);

    public bool UseCardProcessor => method.UseCardProcessor;

    /// <summary>
    /// Afterwards CardTransaction returns Null.
    /// </summary>
    public void RemoveCardTransaction() => cardTransaction = null;

    public override string ToString() => $"Pago/{Id}: {PaidAmount:C} {Method.Name} (Cambio: {ChangeAmount})";

    #endregion
}
