/*
 * Pinpad implementation for when no device is present: connecting and disconnecting do nothing.
 * Each sale or refund request throws NotSupportedException before any of the request's callbacks
 * can run.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;

public class NullPinpad : IPinpad
{
    public void Connect()
    {
    }

    public void Disconnect()
    {
    }

    public void ProcessSale(TransactionRequest request)
    {
        throw new NotSupportedException("No se pueden procesar ventas con tarjeta sin un pinpad");
    }

    public void ProcessRefund(TransactionRequest request)
    {
        throw new NotSupportedException("No se pueden procesar ventas con tarjeta sin un pinpad");
    }
}
