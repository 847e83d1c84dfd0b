/*
 * Holds switches for enabling the feature and for sending POS close-outs, system close-outs and
 * ticket previews, plus the accounts that receive them. Accounts live in a HashSet, so duplicates
 * collapse according to the accounts' own equality and insertion order is not kept. Equality
 * compares all four flags and then the account sets without regard to order. Hashing sorts the
 * accounts first, so equal sets give equal hashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Configuración para My Ágora
    /// </summary>
    public class MyAgoraConfiguration
    {
        /// <summary>
        /// Readonly and created in the constructor, so the set instance itself is never swapped;
        /// the array setter empties and refills it instead.
        /// </summary>
        private readonly ISet<MyAgoraAccount> myAgoraAccounts;

        public MyAgoraConfiguration()
        {
            myAgoraAccounts = new HashSet<MyAgoraAccount>();
        }

        /// <summary>
        /// Activado
        /// </summary>
        public virtual bool Enabled { get; set; }

        /// <summary>
        ///     Enviar Cierre de POS a My Ágora
        /// </summary>
        public virtual bool SendPosCloseOut { get; set; }
        /// <summary>
        /// Enviar Cierre de Sistema a My Ágora
        /// </summary>
        public virtual bool SendSystemCloseOut { get; set; }
        /// <summary>
        /// Enviar Previa Tickets a My Ágora
        /// </summary>
        public virtual bool SendTicketPreview { get; set; }
        /// <summary>
        /// Cuentas de MyÁgora a las que se mandará la información
        /// </summary>
        public virtual MyAgoraAccount[] MyAgoraAccounts
        {
            // ToArray builds a new array on every read, so changing the returned array does not
            // affect the stored set.
            get { return myAgoraAccounts.ToArray(); }
            set
            {
                Check.Require(value != null, "Las cuentas no pueden ser null");

                // Clearing first makes assignment a full replacement: an empty array leaves no
                // accounts, and duplicates inside value collapse into one entry.
                myAgoraAccounts.Clear();
                myAgoraAccounts.AddAll(value);
            }
        }

        #region Equality Methods

        protected bool Equals(MyAgoraConfiguration other)
        {
            if (((Enabled != other.Enabled) || (SendPosCloseOut != other.SendPosCloseOut) || (SendSystemCloseOut != other.SendSystemCloseOut) || (SendTicketPreview != other.SendTicketPreview)))
                return false;

            if (myAgoraAccounts == null && other.myAgoraAccounts == null)
                return true;

            if (myAgoraAccounts == null || other.myAgoraAccounts == null)
                return false;

            // The count comparison is a quick exit; SetEquals then checks membership regardless of
            // order.
            if (myAgoraAccounts.Count != other.myAgoraAccounts.Count)
                return false;

            return myAgoraAccounts.SetEquals(other.myAgoraAccounts);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MyAgoraConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // System.HashCode is seeded per process, so these values differ between runs and are
            // only meaningful in memory.
            var hashCode = new HashCode();

            hashCode.Add(Enabled);
            hashCode.Add(SendPosCloseOut);
            hashCode.Add(SendSystemCloseOut);
            hashCode.Add(SendTicketPreview);

            if (myAgoraAccounts != null)
            {
                // HashCode.Add is order sensitive, so ordering by each account's hash makes sets
                // holding accounts {a, b} and {b, a} feed the same sequence and produce the same
                // result.
                foreach (var account in myAgoraAccounts.OrderBy(a => a.GetHashCode()))
                {
                    hashCode.Add(account);
                }
            }

            return hashCode.ToHashCode();
        }

        #endregion
    }
}
