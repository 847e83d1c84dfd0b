using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PaymentMethods;

/// <summary>
/// Loader for payment methods
/// </summary>
public class PaymentMethodLoader : TableLoader<PaymentMethodRow>
{
    /// <summary>
    /// Initializes a new <see cref="PaymentMethodLoader"/> instance
    /// </summary>
    public PaymentMethodLoader()
        : base(new PaymentMethodColumnsValidator(), new PaymentMethodRowValidator()) { }

    /// <inheritdoc/>
    protected override string TableRegexPattern => @"(form.*pago)|(payment.*method)";
        
    /// <inheritdoc/>
    protected override PaymentMethodRow CreateRow(DataRow row) => new (row);
}
