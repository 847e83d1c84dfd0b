/*
 * Holds everything needed to create a take-out sales order draft: the order type, serial number,
 * ticket, delivery date and address, and a callback that saves the resulting SalesOrderDraft.
 * Every value is set once in the constructor and only exposed through getters. Callers therefore
 * cannot change the inputs after the object is built.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Ordering {
    public class CreateTakeOutOrderDraftParams {
        private readonly Restaurant.SerialNumber serialNumber;
	    private readonly Ticket ticket;
        /// <summary>
        /// The class itself never calls this callback. It is carried for whoever builds the draft,
        /// to save the SalesOrderDraft it produces.
        /// </summary>
        private readonly Action<SalesOrderDraft> saveDraft;
        private readonly DateTime deliveryDate;
        private readonly Address deliveryAddress;
        private readonly Common.Ordering.SalesOrderType type;

        public CreateTakeOutOrderDraftParams(Common.Ordering.SalesOrderType type, Restaurant.SerialNumber serialNumber, Ticket ticket, DateTime deliveryDate, Address deliveryAddress, 
            Action<SalesOrderDraft> saveDraft) {
            this.serialNumber = serialNumber;
            this.ticket = ticket;
            this.saveDraft = saveDraft;
            this.deliveryDate = deliveryDate;
            this.deliveryAddress = deliveryAddress;
            this.type = type;
        }

        public Restaurant.SerialNumber SerialNumber {
            get { return serialNumber; }
        }

        public Action<SalesOrderDraft> SaveDraft {
            get { return saveDraft; }
        }

        public Ticket Ticket {
            get { return ticket; }
        }

        public DateTime DeliveryDate {
            get { return deliveryDate; }
        }

        public Address DeliveryAddress {
            get { return deliveryAddress; }
        }

        public Common.Ordering.SalesOrderType Type {
            get { return type; }
        }
    }
}
