/*
 * Reports server health as an alive flag with error text, the counts of users, sale centers and
 * companies, the list of POS ids and a timestamp.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Informació de l'estat del servidor
    /// </summary>
    public class ServerStateDTO
    {
        public ServerStateDTO() {
            this.IsAlive = false;
            this.ErrorMessage = String.Empty;
            // PosIds starts as an empty array rather than null, so callers can enumerate it
            // without a null check.
            this.PosIds = new int[0];
            this.UTCTime = DateTime.Now;
        }

        public bool IsAlive
        {
            get;
            set;
        }

        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// UserCount, SaleCenterCount and CompanyCount get no value in the constructor, so they
        /// start at zero.
        /// </summary>
        public int UserCount
        {
            get;
            set;
        }

        public int SaleCenterCount
        {
            get;
            set;
        }

        public int[] PosIds
        {
            get;
            set;
        }

        public int CompanyCount
        {
            get;
            set;
        }

        public DateTime UTCTime
        {
            get;
            set;
        }
    }
}
