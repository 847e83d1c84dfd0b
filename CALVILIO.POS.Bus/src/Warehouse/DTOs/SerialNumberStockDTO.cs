/*
 * Stock line for a serial-numbered product in one warehouse: the stock figure next to the count of
 * serial numbers recorded. GetSerialNumbersStockResponse returns these.
 */
using System;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class SerialNumberStockDTO
    {
        public SerialNumberStockDTO()
        {
            this.ProductId = 0;
            this.ProductName = "";
            this.Stock = 0;
            this.SerialNumberCount = 0;
            this.WarehouseName = "";
            this.WarehouseId = 0;
        }

        #region ProductId
        [ProtoMember(1)]
        public int ProductId { get; set; }
        #endregion
        #region ProductName
        [ProtoMember(2)]
        public string ProductName { get; set; }
        #endregion
        #region Stock
        [ProtoMember(3)]
        public Decimal Stock { get; set; }
        #endregion
        #region SerialNumberCount
        /// <summary>
        /// The count is a decimal like Stock, so the two can be compared without conversion.
        /// </summary>
        [ProtoMember(4)]
        public Decimal SerialNumberCount { get; set; }
        #endregion
        #region WarehouseName
        [ProtoMember(5)]
        public string WarehouseName { get; set; }
        #endregion
        #region WarehouseId
        [ProtoMember(6)]
        public int WarehouseId { get; set; }
        #endregion
    }
}
