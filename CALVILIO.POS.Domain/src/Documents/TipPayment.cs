using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    /// <summary>
    /// Representa un pago de propina que se cobrará al liquidar una cuenta
    /// </summary>
    public class TipPayment
    {
        private readonly PosBase pos;
        private readonly DateTime date;
        private readonly PaymentMethod method;
        private readonly decimal amount;
        private readonly CardTransaction cardTransaction;

        /// <param name="pos">TPV en el que se ha generado el pago de propinas</param>
        /// <param name="date">Fecha del pago de propinas</param>
        /// <param name="method">Método de pago con el que se ha abonado la propina</param>
        /// <param name="amount">Importe de la propina</param>
        /// <param name="cardTransaction">Si el método de pago es con tarjeta, transacción asociada</param>
        public TipPayment(PosBase pos, DateTime date, PaymentMethod method, decimal amount, CardTransaction cardTransaction)
        {
            // The method null check must run before method.RegisterTip is read, or a null method
            // would throw a NullReferenceException instead of failing the precondition.
            Check.Require(method != null, "El método de pago no puede ser nulo");
            Check.Require(pos != null, "El TPV no puede ser nulo");
            Check.Require(method.RegisterTip, "El método de pago debe poder registrar propinas");
            // Only zero is refused, so negative tips are allowed.
            Check.Require(amount != decimal.Zero, "La propina no puede ser cero");
            // Tips belong to the master POS, never to a slave terminal.
            Check.Require(!pos.IsSlave, "Las propinas deben asociarse a un TPV maestro");

            this.pos = pos;
            this.date = date;
            this.method = method;
            this.amount = amount;
            // The Null card transaction is stored as null, and the getter turns null back into
            // Null, so callers never see null.
            this.cardTransaction = cardTransaction == CardTransaction.Null ? null : cardTransaction;
        }

        public PaymentMethod Method { get { return method; } }
        public decimal Amount { get { return amount; } }
        public CardTransaction CardTransaction { get { return cardTransaction ?? CardTransaction.Null; } }
        public PosBase Pos { get { return pos; } }
        public DateTime Date { get { return date; } }
    }
}
