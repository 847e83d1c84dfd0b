/*
 * One serial-number movement with its type, date, product, quantity and warehouse.
 * AddSerialNumberMovementsRequest sends these in batches.
 */
using System;
using ProtoBuf;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class SerialNumberMovementDTO
    {
        public SerialNumberMovementDTO()
        {
            this.SerialNumber = "";
            // A movement whose Type is never set reads as MovementType.Purchase.
            this.Type = CALVILIO.POS.Common.Warehouse.MovementType.Purchase;
            this.Date = DateTime.MinValue;
            this.ProductId = 0;
            this.ProductName = "";
            this.Quantity = 0;
            // WarehouseId is the one member not set here; as an int it still starts at zero.
            this.WarehouseName = "";
        }

        #region SerialNumber
        [ProtoMember(1)]
        public string SerialNumber { get; set; }
        #endregion
        #region Type
        [ProtoMember(2)]
        public CALVILIO.POS.Common.Warehouse.MovementType Type { get; set; }
        #endregion
        #region Date
        /// <summary>
        /// DateTime.MinValue is the unset date.
        /// </summary>
        [ProtoMember(3)]
        public DateTime Date { get; set; }
        #endregion
        #region ProductId
        [ProtoMember(4)]
        public int ProductId { get; set; }
        #endregion
        #region ProductName
        [ProtoMember(5)]
        public string ProductName { get; set; }
        #endregion
        #region Quantity
        [ProtoMember(6)]
        public Decimal Quantity { get; set; }
        #endregion
        #region WarehouseId
        [ProtoMember(7)]
        public int WarehouseId { get; set; }
        #endregion
        #region WarehouseName
        [ProtoMember(8)]
        public string WarehouseName { get; set; }
        #endregion
    }
}
