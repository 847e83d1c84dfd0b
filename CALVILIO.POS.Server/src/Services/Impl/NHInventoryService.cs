/*
 * Turns an imported inventory count file into count lines priced for one warehouse.
 * GetInventoryCountFor bulk-copies the file lines into a session temp table. It then runs one SQL
 * query that matches each line to a stock-controlled product, either by barcode or by product id
 * plus a size/color description, and sums the quantities per product, size and color. Finally it
 * drops the temp table. Every step uses UnitOfWork.CurrentSession, so all three must run on the
 * same session for the temp table to be visible. InventoryCountLineTransformer maps each result
 * row to a DTO by column alias.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Server.Services.Impl
{
    using ITransformer=IResultTransformer;
    
    public class NHInventoryService : IInventoryService
    {
        /// <summary>
        /// The alias-to-index map is built from the first tuple and reused for later ones, so an
        /// instance must serve only one query's column layout.
        /// </summary>
        class InventoryCountLineTransformer : ITransformer
        {
            Dictionary<string, int> indexOf;

            public object TransformTuple(object[] tuple, string[] aliases)
            {
                if (indexOf == null)
                {
                    indexOf = new Dictionary<string, int>(aliases.Length);
                    for (var i = 0; i < aliases.Length; i++)
                    {
                        indexOf.Add(aliases[i], i);
                    }
                }
                
                // Products without size or color come back with SizeId and ColorId 0 and empty
                // names, so their DTOs carry Size and Color objects with Id 0; Quantity is the
                // summed ActualStock.
                return new InventoryCountLineDTO
                           {
                               Id = 0,
                               Product = new StockedProductDTO
                                             {
                                                 Id = System.Convert.ToInt32(tuple[indexOf["ProductId"]]),
                                                 Name = System.Convert.ToString(tuple[indexOf["ProductName"]]),
                                                 CostPrice = System.Convert.ToDecimal(tuple[indexOf["ProductCostPrice"]]),
                                                 Size = new CALVILIO.POS.Bus.SystemManagement.DTOs.SizeDTO
                                                            {
                                                                Id = System.Convert.ToInt32(tuple[indexOf["SizeId"]]),
                                                                Name = System.Convert.ToString(tuple[indexOf["SizeName"]]),
                                                                Priority = System.Convert.ToInt32(tuple[indexOf["SizePriority"]])
                                                            },
                                                 Color = new CALVILIO.POS.Bus.SystemManagement.DTOs.ColorDTO()
                                                 {
                                                     Id = System.Convert.ToInt32(tuple[indexOf["ColorId"]]),
                                                     Name = System.Convert.ToString(tuple[indexOf["ColorName"]]),
                                                     Priority = System.Convert.ToInt32(tuple[indexOf["ColorPriority"]])
                                                 },
                                                 Unit = new CALVILIO.POS.Bus.SystemManagement.DTOs.UnitOfMeasurementDTO()
                                                            {
                                                                Id = System.Convert.ToInt32(tuple[indexOf["StockUnitId"]]),
                                                                Name = System.Convert.ToString(tuple[indexOf["StockUnitName"]]),
                                                                IsBase = System.Convert.ToBoolean(tuple[indexOf["StockUnitIsBase"]]),
                                                                UnitToBaseFactor = System.Convert.ToDecimal(tuple[indexOf["StockUnitToBaseFactor"]])
                                                            }
                                             },
                               Quantity= System.Convert.ToDecimal(tuple[indexOf["ActualStock"]])
                           };
            }

            /// <summary>
            /// Rows were already converted one by one in TransformTuple, so the list passes through
            /// unchanged.
            /// </summary>
            public IList TransformList(IList collection)
            {
                return collection;
            }
        }

        /// <summary>
        /// The temp table must exist before the query runs and is dropped after it, so these three
        /// calls must stay in this order.
        /// </summary>
        public InventoryCountLineDTO[] GetInventoryCountFor(int warehouseId, IEnumerable<InventoryCountLineInFileDTO> inventoryCsvLines)
        {
            LoadFileInTempTable(inventoryCsvLines);
            var result = CalculateInventoryCountLines(warehouseId);
            DropTempTable();
            return result;
        }

        static void LoadFileInTempTable(IEnumerable<InventoryCountLineInFileDTO> fileLines)
        {
            // The columns created here and the DataTable columns below must be kept in step in
            // name, order and type for the bulk copy.
            UnitOfWork.CurrentSession
                .CreateSQLQuery(@"
create table #InventoryCountFile(
	ProductId int null,
	Description nvarchar(800) not null,
	Barcode nvarchar(120) not null,
	ActualStock decimal(12,3) not null)")
                .ExecuteUpdate();

            var table = new DataTable("InventoryCountFile");
            // ProductId is the only nullable column; the query reads it only for lines with an
            // empty barcode.
            table.Columns.Add("ProductId",   typeof (int)).AllowDBNull   = true;
            table.Columns.Add("Description", typeof (string)).AllowDBNull= false;
            table.Columns.Add("Barcode",     typeof (string)).AllowDBNull= false;
            table.Columns.Add("ActualStock", typeof (decimal)).AllowDBNull = false;
            // BeginLoadData and EndLoadData suspend notifications, index maintenance and
            // constraints while the rows are added.
            table.BeginLoadData();
            foreach (var line in fileLines)
            {
                table.Rows.Add(
                    line.ProductId,
                    line.Description,
                    line.Barcode,
                    line.ActualStock);
            }
            table.EndLoadData();

            // The tempdb..# name addresses the local temp table of this session's connection.
            UnitOfWork.CurrentSession.BulkCopy(table.Rows.Cast<DataRow>().ToArray(), "tempdb..#InventoryCountFile");
        }

        static void DropTempTable()
        {
            UnitOfWork.CurrentSession
                .CreateSQLQuery("drop table #InventoryCountFile")
                .ExecuteUpdate();
        }

        /// <summary>
        /// File rows that match no product are dropped silently, and the cost price falls back to 0
        /// when the warehouse has no CostPriceByWarehouse row.
        /// </summary>
        static InventoryCountLineDTO[] CalculateInventoryCountLines(int warehouseId)
        {
            // A line with a barcode matches only a barcode whose size/color presence agrees with
            // the product's IsSoldBySizeAndColor flag; it never falls back to the description
            // match. A line with an empty barcode matches by ProductId, and for size/color
            // products its Description must equal name, space, size, slash, color, e.g. Shirt
            // M/Blue. Products with Origin 2, a DeletionDate or a StockControlMode other than 1
            // are excluded. Repeated lines are summed, e.g. 3 and 2 give 5.
            return UnitOfWork.CurrentSession
                .CreateSQLQuery(@"
with LinesFromBarcode as (
	select 
		p.Id ProductId, 
		isnull(s.Id, 0) SizeId,
		isnull(c.Id, 0) ColorId,
		f.ActualStock ActualStock
	from 
		#InventoryCountFile f 
		inner join ProductBarcode pb on f.Barcode = pb.Value
		inner join Product p 
			on p.Id = pb.ProductId
			and p.Origin <> 2 -- RecipeAuto
			and p.DeletionDate is null
			and p.StockControlMode = 1
		left join Size s on pb.SizeId = s.Id
		left join Color c on pb.ColorId = c.Id
	where 
		(
			p.IsSoldBySizeAndColor = 1 and pb.SizeId is not null and pb.ColorId is not null
			or
			p.IsSoldBySizeAndColor = 0 and pb.SizeId is null and pb.ColorId is null
		)
),
LinesFromDescription as (
	-- Ahora de las filas SIN código de barras
	select 
		p.Id ProductId, 
		isnull(s.Id, 0) SizeId,
		isnull(c.Id, 0) ColorId,
		f.ActualStock ActualStock
	from 
		#InventoryCountFile f 
		inner join Product p 
			on p.Id = f.ProductId 
			and p.Origin <> 2 
			and p.StockControlMode = 1 
			and p.DeletionDate is null
		left join ProductSize ps 
			on p.IsSoldBySizeAndColor = 1 
			and ps.ProductId = p.Id
		left join Size s
			on s.Id = ps.SizeId
		left join ProductColor pc 
			on p.IsSoldBySizeAndColor = 1
			and pc.ProductId = p.Id
		left join Color c
			on c.Id = pc.ColorId
	where 
		f.Barcode = '' 
		and (p.IsSoldBySizeAndColor = 0 or f.Description = p.Name + ' ' + s.Name + '/' + c.Name)
),
-- Consolido por aparece varias veces el mismo producto en distintas líneas (algo probable en el csv)
TotalLines as (
	select 
		ProductId, 
		SizeId, 
		ColorId,
		sum(ActualStock) ActualStock
	from (select * from LinesFromBarcode union all select * from LinesFromDescription) x
	group by ProductId, SizeId, ColorId
)

select 
	l.ProductId,
	p.Name ProductName,
	coalesce(cpbw.CostPrice, 0) ProductCostPrice,
	coalesce(s.Id, 0) SizeId,
	coalesce(s.Name, '') SizeName,
	coalesce(s.Priority, '') SizePriority,
	coalesce(c.Id, 0) ColorId,
	coalesce(c.Name, '') ColorName,
	coalesce(c.Priority, '') ColorPriority,
	l.ActualStock ActualStock,
	uom.Id StockUnitId,
	uom.Name StockUnitName,
	uom.IsBase StockUnitIsBase,
	uom.UnitToBaseFactor StockUnitToBaseFactor 
from 
	TotalLines l
	inner join Product p on l.ProductId = p.Id
	left outer join CostPriceByWarehouse cpbw on cpbw.ProductId = p.Id and cpbw.WarehouseId = :warehouseId 
	left outer join Size s on l.SizeId =  s.Id
	left outer join Color c on l.ColorId = c.Id
	left join UnitOfMeasurement uom
			on p.StockUnitId = uom.Id")
                .SetParameter("warehouseId", warehouseId)
                .SetResultTransformer(new InventoryCountLineTransformer())
                .List<InventoryCountLineDTO>().ToArray();
        }
    }
}
