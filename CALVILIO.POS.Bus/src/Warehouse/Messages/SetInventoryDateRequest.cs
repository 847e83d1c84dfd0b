/*
 * Pairs an inventory id with a date.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SetInventoryDateRequest : AbstractMessage
    {
        #region Properties

        public int InventoryId {get;set;}
        public DateTime Date { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Date takes DateTime.Now, the local time at construction, so a request sent without
        /// setting it carries the moment it was built.
        /// </summary>
        public SetInventoryDateRequest()
        {
            InventoryId = 0;
            Date = DateTime.Now;
        }

        #endregion
    }
}
