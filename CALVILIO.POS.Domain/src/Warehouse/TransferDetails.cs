/*
 * Tracks the state of a stock transfer from an origin warehouse. Send moves it from Draft to Sent,
 * UndoSend moves it back to Draft, and Receive moves it from Sent to Received and records the
 * reception date. Any other transition throws a DomainException that names the current state. Null
 * is an instance whose transitions do nothing and whose origin is always Warehouse.Null.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class TransferDetails
    {
        public static readonly TransferDetails Null = new NullTransferDetails();

        private Warehouse        fromWarehouse;
        private DateTime? receptionDate;
        private TransferState    state;

        protected TransferDetails() {}

        public TransferDetails(Warehouse fromWarehouse, TransferState state = TransferState.Draft, DateTime? receptionDate = null)
        {
            // Goes through the property so the origin check applies. Because the property is
            // virtual, the Null subclass's empty setter runs instead, and base(null) does not
            // fail.
            this.FromWarehouse = fromWarehouse;
            this.receptionDate = receptionDate;
            this.state = state;
        }

        public virtual Warehouse FromWarehouse
        {
            // A null field, as left by the protected constructor, reads as Warehouse.Null.
            get { return fromWarehouse ?? Warehouse.Null; }
            set
            {
                CALVILIO.Common.DBC.Check.Require(value != null && value != Warehouse.Null, "El almacén de origen tiene que ser distinto de null");

                fromWarehouse = value;
            }
        }

        public virtual DateTime? ReceptionDate
        {
            get { return receptionDate; }
        }

        public virtual TransferState State
        {
            get { return state; }
        }

        internal virtual void Send()
        {
            if (state != TransferState.Draft)
                throw new DomainException(Localize.Text(Res.Msg.MSG_TRANSFER_CANNOT_SEND, state.GetDescription()));

            state = TransferState.Sent;
        }

        internal virtual void UndoSend()
        {
            if (state != TransferState.Sent)
                throw new DomainException(Localize.Text(Res.Msg.MSG_TRANSFER_CANNOT_UNDO_SEND, state.GetDescription()));

            state = TransferState.Draft;
        }

        /// <summary>
        /// Receive is allowed only after Send. For example, receiving a Draft transfer throws and
        /// leaves both the date and the state unchanged.
        /// </summary>
        internal virtual void Receive(DateTime date)
        {
            if (state != TransferState.Sent)
                throw new DomainException(Localize.Text(Res.Msg.MSG_TRANSFER_CANNOT_RECEIVE, state.GetDescription()));

            receptionDate = date;
            state = TransferState.Received;
        }

        private class NullTransferDetails : TransferDetails
        {
            public NullTransferDetails() : base(null) {}

            /// <summary>
            /// The Null instance's transitions do nothing, so its state stays Draft and its
            /// reception date stays null.
            /// </summary>
            internal override void Send() {}
            internal override void UndoSend() {}
            internal override void Receive(DateTime date) {}

            public override Warehouse FromWarehouse
            {
                get { return Warehouse.Null; }
                set {}
            }
        }

        protected bool Equals(TransferDetails other)
        {
            // Compares the stored origin field rather than the property, so a null origin is not
            // replaced by Warehouse.Null before the comparison.
            return Equals(fromWarehouse, other.fromWarehouse) && receptionDate.Equals(other.receptionDate) && state == other.state;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TransferDetails) obj);
        }

        public override int GetHashCode()
        {
            // The state enters as its integer value and is XORed in after the final multiply by
            // 397.
            return ((fromWarehouse != null ? fromWarehouse.GetHashCode() : 0)*397 ^ receptionDate.GetHashCode())*397 ^ (int) state;
        }
    }
}
