/*
 * Identifies where a ticket is sold, by sale center id and name plus location name, along with
 * settings for prompting for table companions and a friendly name and for starting a take-out
 * order. Equality and hashing use only the id and the two names, so two locations that differ only
 * in those settings are equal.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Ordering
{
    public class TicketLocation : IEquatable<TicketLocation>
    {
        /// <summary>
        /// Leaves the names null and the id 0; Equals and GetHashCode handle the null names.
        /// </summary>
        public TicketLocation()
        {
        }

        public TicketLocation(int saleCenterId, string saleCenterName, string saleLocationName, WhenAskForTableCompanions askForTableCompanions, WhenAskForFriendlyName askForFriendlyName, bool startTakeOutOrderOnOpenTicket)
        {
            Check.Require(saleCenterId > 0, "SaleCenterId debe ser > 0");
            Check.Require(saleCenterName != null, "SaleCenterName no debe ser null");
            Check.Require(saleLocationName != null, "El nombre de la ubicación de venta no puede ser nulo");

            SaleCenterId = saleCenterId;
            SaleCenterName = saleCenterName;
            SaleLocationName = saleLocationName;
            AskForTableCompanions = askForTableCompanions;
            AskForFriendlyName = askForFriendlyName;
            StartTakeOutOrderOnOpenTicket = startTakeOutOrderOnOpenTicket;
        }

        public string SaleLocationName { get; private set; }
        public string SaleCenterName { get; private set; }
        public int SaleCenterId { get; private set; }
        /// <summary>
        /// These settings can be changed inside this assembly after construction without affecting
        /// equality or the hash.
        /// </summary>
        public WhenAskForTableCompanions AskForTableCompanions { get; internal set; }
        public WhenAskForFriendlyName AskForFriendlyName { get; internal set; }
        public bool StartTakeOutOrderOnOpenTicket { get; internal set; }
        
        public string FullDescription
        {
            // For example, center Bar and location Mesa 4 give Bar/Mesa 4.
            get { return String.Format("{0}/{1}", SaleCenterName, SaleLocationName); }
        }

        public bool Equals(TicketLocation ticketLocation)
        {
            if (ticketLocation == null) return false;
            if (SaleCenterId != ticketLocation.SaleCenterId) return false;
            if (!Equals(SaleCenterName, ticketLocation.SaleCenterName)) return false;
            if (!Equals(SaleLocationName, ticketLocation.SaleLocationName)) return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            // Any object that is not a TicketLocation, including null, becomes null here and
            // compares unequal.
            return Equals(obj as TicketLocation);
        }

        public override int GetHashCode()
        {
            // Combines the same three fields that Equals checks, so equal locations always hash
            // alike.
            var result = SaleCenterId;
            result = 29 * result + (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
            result = 29 * result + (SaleLocationName != null ? SaleLocationName.GetHashCode() : 0);
            
            return result;
        }
    }
}
