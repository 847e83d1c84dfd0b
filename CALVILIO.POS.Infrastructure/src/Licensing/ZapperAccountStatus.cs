/*
 * Holds an account state: whether it is enabled, a timestamp and a machine id. Values are fixed
 * once the object is constructed.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Infrastructure.Licensing
{
    public class ZapperAccountStatus
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ZapperAccountStatus()
        {
            Enabled = true;
            // The time comes from SystemTime rather than DateTime directly.
            Date = SystemTime.Now();
            MachineId = "";
        }

        public ZapperAccountStatus(bool enabled, DateTime date, string machineId)
        {
            Enabled = enabled;
            Date = date;
            MachineId = machineId;
        }

        /// <summary>
        /// Private setters make the values read-only outside the constructors.
        /// </summary>
        public bool Enabled { get; private set; }

        public DateTime Date { get; private set; }

        public string MachineId { get; private set; }
    }
}
