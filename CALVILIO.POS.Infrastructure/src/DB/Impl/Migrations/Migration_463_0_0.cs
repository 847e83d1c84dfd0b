/*
 * Moves recipe shrink from a percentage to a rate and expands each existing production line into a
 * parent followed by one child line per recipe ingredient, linked through a new self-referencing
 * OwnerId column. It also clears the user ids on ticket and ticket-line discounts whose amount or
 * rate is zero. HasBeenApplied and Up share a single marker: the ShrinkRate column that Up adds to
 * ProductionLine.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	using System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using CALVILIO.Common.Extensions;

	public class Migration_463_0_0 : Migration
	{
		/// <summary>
		/// ProductionLine.ShrinkRate is created in AddProductionLineChildren, so its presence means
		/// Up has already run.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("ProductionLine", "ShrinkRate");
		}

		protected override void Up(IDBContext db)
		{
			// This must run first because the ingredient query in AddProductionLineChildren reads
			// the renamed ProductRecipe.shrinkRate column.
			this.ConvertRecipeShrinkPercentageToRate(db);
			this.AddProductionLineChildren(db);
			this.FixUserIdInTicketAndLineDiscounts(db);
		}

		/// <summary>
		/// Clears the user recorded against a cash or percentage discount wherever that discount is
		/// zero, on both tickets and ticket lines.
		/// </summary>
		private void FixUserIdInTicketAndLineDiscounts(IDBContext db)
		{
			db.ExecuteNonQuery("update Ticket set CashDiscountUserId = null where CashDiscount = 0");
			db.ExecuteNonQuery("update Ticket set DiscountRateUserId = null where DiscountRate = 0");
			db.ExecuteNonQuery("update TicketLine set CashDiscountUserId = null where CashDiscount = 0");
			db.ExecuteNonQuery("update TicketLine set DiscountRateUserId = null where DiscountRate = 0");
		}

		private void ConvertRecipeShrinkPercentageToRate(IDBContext db)
		{
			// Divides every stored value by 100 before the rename, so a recipe holding 15 ends up
			// with a ShrinkRate of 0.15.
			db.ExecuteNonQuery("update ProductRecipe set ShrinkPercentage = ShrinkPercentage/100.00");
			db.RenameColumn("ProductRecipe", "ShrinkPercentage", "ShrinkRate");
		}

		/// <summary>
		/// Existing rows keep their Id and get a null OwnerId. Children are built in memory with Id
		/// 0, so that value is what separates them from existing rows when writing back. The inner
		/// join below skips any line whose ProductionUnitId has no matching unit.
		/// </summary>
		private void AddProductionLineChildren(IDBContext db)
		{
			db.AlterColumnType("ProductionLine", "ProductionUnitId", "int");
			db.AddNotNullColumn("ProductionLine", "ShrinkRate", "decimal(12,3)", 0);
			db.AddNullColumn("ProductionLine", "OwnerId", "int");

			List<ProductionLine> originalLines = new ();

			// Obtener todas las líneas de producción existentes
			db.ExecuteReader(@"
select 
	pl.Id, pl.ProductId, pl.ProductName, pl.QuantityInProductionUnit, ProductionId, ProductionLineIndex, ProductionUnitId, um.UnitToBaseFactor
from 
	ProductionLine pl inner join UnitOfMeasurement um on pl.ProductionUnitId = um.Id",
				id => originalLines.Add(
					new ProductionLine
					{ 
						Id = id.GetInt32(0),
						ProductId = id.GetInt32(1), 
						ProductName = id.GetString(2), 
						QuantityInProductionUnit = id.GetDecimal(3),
						ProductionId = id.IsDBNull(4) ? null : id.GetInt32(4),
						ProductionLineIndexId = id.IsDBNull(5) ? 0 : id.GetInt32(5),
						OwnerId = null,
						ShrinkRate = 0,
						ProductionUnitId = id.GetInt32(6),
						UnitToBaseFactor = id.GetDecimal(7)
					}));

			// Line indexes are numbered per production, so lines are grouped by ProductionId. All
			// lines with a null ProductionId fall into one shared group.
			originalLines.GroupBy(x => x.ProductionId).ToList().ForEach(productionLines =>
			{
				List<ProductionLine> newLines = new ();
				productionLines.ToList().ForEach(parent =>
				{
					newLines.Add(parent);

					List<RecipeItem> ingredients = new ();
					// The ingredient's unit is the base unit in the same measurement system as the
					// product's purchase unit. It is null when the product has no purchase unit or
					// that system has no base unit.
					db.ExecuteReader($@"
	select 
		ri.IngredientId, p.Name, ri.QuantityInSaleUnits, ri.shrinkRate, uom2.Id
	from 
		ProductRecipe ri 
		inner join Product p on p.Id = ri.IngredientId
		left outer join UnitOfMeasurement uom on p.PurchaseUnitId = uom.Id	
		left outer join UnitOfMeasurement uom2 on uom2.SystemOfMeasurementId = uom.SystemOfMeasurementId and uom2.IsBase = 1
	where 
		ri.ProductId = {parent.ProductId}", id => ingredients.Add(
								new RecipeItem
								{
									ProductId = id.GetInt32(0),
									ProductName = id.GetString(1),
									Quantity = id.GetDecimal(2),
									ShrinkRate = id.GetDecimal(3),
									ProductionUnitId = id.IsDBNull(4) ? null : id.GetInt32(4)
								}));
					ingredients.ForEach(ingredient =>
					{
						newLines.Add(new ProductionLine
						{
							Id = 0,
							OwnerId = parent.Id,
							ProductId = ingredient.ProductId,
							ProductionId = parent.ProductionId,
							ProductName = ingredient.ProductName,
							QuantityInProductionUnit = -parent.QuantityInProductionUnit * parent.UnitToBaseFactor * ingredient.Quantity,
							ShrinkRate = ingredient.ShrinkRate,
							ProductionUnitId = ingredient.ProductionUnitId
						});
					});
				});

				newLines.ForEach(line =>
				{
					// IndexOf compares by reference here, so each object gets its own position.
					// For parents A (2 ingredients) and B (1 ingredient), the order A, a1, a2, B,
					// b1 gives indexes 0 to 4.
					line.ProductionLineIndexId = newLines.IndexOf(line);
				});

				// Ajustar el indice de las lineas originales
				newLines.Where(x => x.Id != 0).ToList().ForEach(parent =>
				{
					// Existing parents are renumbered in place, so A keeps index 0 and B moves to
					// 3.
					db.ExecuteNonQuery($"update ProductionLine set ProductionLineIndex = {parent.ProductionLineIndexId} where Id = {parent.Id}");
				});

				// Insertar las lineas amarradas a su cabecera
				newLines.Where(x => x.Id == 0).ToList().ForEach(child =>
				{
					db.WithCommand(@"
	insert into ProductionLine(ProductId, ProductName, QuantityInProductionUnit, ProductionUnitId, ProductionId, ShrinkRate, ProductionLineIndex, OwnerId) 
	values (@productId, @productName, @quantity, @unitId, @productionId, @shrinkPercentage, @index, @ownerId)", cmd =>
					{
						db.AddParameterWithValue(cmd, "@productId", child.ProductId);
						db.AddParameterWithValue(cmd, "@productName", child.ProductName);
						db.AddParameterWithValue(cmd, "@quantity", child.QuantityInProductionUnit);
						db.AddParameterWithValue(cmd, "@unitId", (object)child.ProductionUnitId ?? DBNull.Value);
						db.AddParameterWithValue(cmd, "@productionId", (object)child.ProductionId ?? DBNull.Value);
						db.AddParameterWithValue(cmd, "@shrinkPercentage", child.ShrinkRate);
						db.AddParameterWithValue(cmd, "@index", child.ProductionLineIndexId);
						// OwnerId is always set for children, because it is copied from parent.Id.
						db.AddParameterWithValue(cmd, "@ownerId", child.OwnerId);

						cmd.ExecuteNonQuery();
					});
				});
			});

			// The foreign key is added only after all children are inserted. Existing parents keep
			// a null OwnerId.
			db.AddForeignKey("FK_ProductionLine_OwnerId_ProductionLine", "ProductionLine", "OwnerId", "ProductionLine");
		}

		/// <summary>
		/// Clase intermedia para facilitar la migracion
		/// </summary>
		private class ProductionLine
		{
			public int Id { get; set; }

			public int ProductId { get; set; }

			public string ProductName { get; set; }

			public decimal QuantityInProductionUnit { get; set; }

			public int? ProductionId { get; set; }

			/// <summary>
			/// Read from the parent's production unit and used only to scale ingredient quantities.
			/// It stays 0 on children.
			/// </summary>
			public decimal UnitToBaseFactor { get; set; }

			/// <summary>
			/// The line's position within its production, written to the ProductionLineIndex
			/// column.
			/// </summary>
			public int ProductionLineIndexId { get; set; }

			public int? OwnerId { get; set; }

			/// <summary>
			/// Tasa de encogimiento
			/// 0.18345
			/// </summary>
			public decimal ShrinkRate { get; set; }

			public int? ProductionUnitId { get; set; }
		}

		/// <summary>
		/// One ProductRecipe row of the parent's product, as read by the ingredient query.
		/// </summary>
		private class RecipeItem
		{
			public int ProductId { get; set; }

			public string ProductName { get; set; }

			/// <summary>
			/// The recipe's QuantityInSaleUnits, which is multiplied by the parent's base-unit
			/// quantity.
			/// </summary>
			public decimal Quantity { get; set; }

			public decimal ShrinkRate { get; set; }

			public int? ProductionUnitId { get; set; }
		}
	}
}
