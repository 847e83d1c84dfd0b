namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Manages operations on Table Payments
/// </summary>
public interface ITablePaymentManager
{
    /// <summary>
    /// The manager's lifetime is driven from outside through Start and Stop only.
    /// </summary>
    void Start();
    void Stop();
}
