using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

/// <summary>
/// Reworks kitchen displays around sale centers and line timestamps, then drops the old preparation
/// and WMS draft tables; the new KitchenDisplaySaleCenter table marks it as applied.
/// </summary>
public class Migration_790_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db) => db.ExistsTable("KitchenDisplaySaleCenter");

	protected override void Up(IDBContext db)
	{
		// Must run before RemoveOldWMSDocuments and before the old preparation tables go, since
		// the ticket-line copy reads DisplayPreparationItem.
		MigrateKitchenDisplays(db);
		AddScaleCounterPriceListFK(db);
		AddInactivityConfigurationToSaleCenter(db);
		RenameEplLabel(db);
		IncreaseSupplierContactEmailLength(db);
		AddRestockSupplierSearchModeToWarehouse(db);
		AddIndexForRestocksCalculation(db);
		RenameStockChangeLineQuantity(db);
		RemoveOldWMSDocuments(db);
	}

	/// <summary>
	/// Each draft line table is listed before its header so child rows go first and foreign keys do
	/// not block the drop.
	/// </summary>
	private void RemoveOldWMSDocuments(IDBContext db)
	{
		new[] {
			"PurchaseOrderDraftLine",
			"PurchaseOrderDraft",
			"IncomingDeliveryNoteDraftLine",
			"IncomingDeliveryNoteDraft",
			"InventoryDraftLine",
			"InventoryDraft",
			"StockChangeDraftLine",
			"StockChangeDraft"
		}.Each(db.DeleteTable);
	}

	private void RenameStockChangeLineQuantity(IDBContext db) => db.RenameColumn("StockChangeLine", "QuantityInSaleUnit", "Quantity");
	private void AddIndexForRestocksCalculation(IDBContext db) => db.ExecuteNonQuery("create index idx_movement_productId_warehouseId on Movement(ProductId, WarehouseId) include (QuantityInSaleUnit, SizeId, ColorId)");
	private void IncreaseSupplierContactEmailLength(IDBContext db) => db.AlterColumnType("ContactPerson", "Email", "nvarchar(400) not null");

	void RenameEplLabel(IDBContext db)
	{
		db.RenameTable("EplLabel", "Label");
		db.RenameColumn("Label", "EplContent", "LabelContent");
	}

	void AddScaleCounterPriceListFK(IDBContext db)
	{
		// Puede dar error en algunos casos (porque no estaba puesta bien), así que la borramos
		// y la volvemos a crear
		db.DropConstraint("ScaleCounter", "FK_ScaleCounter_PriceListId_PriceList");
		db.AddForeignKey("FK_ScaleCounter_PriceListId_PriceList", "ScaleCounter", "PriceListId", "PriceList");
	}

	void AddInactivityConfigurationToSaleCenter(IDBContext db)
	{
		db.AddNotNullColumn("SaleCenter", "EnableInactivityConfiguration", "bit", 0);
		db.AddNotNullColumn("SaleCenter", "MinutesInactivityConfiguration", "int", 30);
	}

	void MigrateKitchenDisplays(IDBContext db)
	{
		// Primero preparamos la KDS añadiendo nuevos campos y convirtiendo campos
		// que ya no son válidos (y que eran opcionales)
		PrepareKitchenDisplayTable(db);

		// Preparamos el orden de prepración para añadir los nuevos campos de show...
		AddPreparationOptionsToPreparationOrderTable(db);

		// Añadimos los tiempos de preparación al salesFormat
		AddPreparationTimesToSaleFormatTable(db);
		
		// Preparamos el ticket para quitar el HasPreparation
		PreparetTicketTable(db);

		// Preparamos las líneas del ticket con toda la nueva información
		PrepareTicketLineTable(db);

		// Limpiamos las tablas de preparaciones antiguas
		RemoveDisplayPreparationTables(db);
	}

	/// <summary>
	/// Order is child to parent: addins, then items, then the preparation header.
	/// </summary>
	private static void RemoveDisplayPreparationTables(IDBContext db)
	{
		db.DeleteTable("DisplayPreparationItemAddin");
		db.DeleteTable("DisplayPreparationItem");
		db.DeleteTable("DisplayPreparation");
	}

	/// <summary>
	/// Adds the per-line kitchen timestamps, fills them from DisplayPreparationItem, then derives
	/// Status and PreparationUpdatedAt from those dates.
	/// </summary>
	private void PrepareTicketLineTable(IDBContext db)
	{
		db.AddNullColumn("TicketLine", "OrderedAt", "datetime");
		db.AddNullColumn("TicketLine", "CookingStartedAt", "datetime");
		db.AddNullColumn("TicketLine", "CookingFinishedAt", "datetime");
		db.AddNullColumn("TicketLine", "RequestedAt", "datetime");
		db.AddNullColumn("TicketLine", "ServedAt", "datetime");
		db.AddNullColumn("TicketLine", "CancelledAt", "datetime");
		db.AddNullColumn("TicketLine", "CancellationAcceptedAt", "datetime");

		db.AddNullColumn("TicketLine", "PreparationHasBeenPrinted", "bit");

		db.AddNullColumn("TicketLine", "PreparationHasBeenUploaded", "bit");
		// Not null with default false; only lines with a preparation item become valid for KDS in
		// the copy below.
		db.AddNotNullColumn("TicketLine", "IsValidForKds", "bit", false);

		db.AddNullColumn("TicketLine", "PreparationUpdatedAt", "datetime");

		// Pasamos todos los datos de DNIs, para ir más seguros, no importa usar inner o left join
		db.ExecuteNonQuery($@"
update l 
set 
	-- Si la línea estaba marchada, pongo la fecha de la preparación o la de creación de la línea
	l.RequestedAt = case when l.Status = 2 then coalesce(di.RequestedAt, l.CreationDate) else null end,
	-- Si la línea estaba enviada a cocina, pongo la fecha creación de la preparación o la de creación de la línea
	l.OrderedAt = coalesce(di.CreatedAt, l.CreationDate),
	-- Pongo como fecha de inicio de preparacion el del display preparation item. Si no tiene siempre será null, porque nunca
	-- le habrán dado a iniciar preparación en el monitor
	l.CookingStartedAt = di.StartedAt,
	-- Considero que las líneas canceladas nunca han finalizado preparación. Si no tiene preparación el valor será siempre null
	-- porque nunca le habrán dado a finalizar preparación en el monitor
	l.CookingFinishedAt = case when l.IsCancelled = 0 then di.CompletedAt else null end,
	-- Si ha sido cancelada, pongo la fecha de finalización de la preparación, de lo contrario 
	-- pongo la fecha de creación de línea
	l.CancelledAt = case when l.IsCancelled = 1 then coalesce(di.CompletedAt, l.CreationDate) else null end, 
	l.CancellationAcceptedAt = case when l.IsCancelled = 1 then coalesce(di.CompletedAt, l.CreationDate) else null end, 
	-- La marco como completada, haya sido cancelada o no, para que quede como cerrada, de hecho en los 
	-- monitores antiguos cuando se cancelaban se marcaban como completadas
	l.ServedAt = coalesce(di.CompletedAt, l.CreationDate),
	l.PreparationHasBeenPrinted = coalesce(di.Printed, 0),
	-- Sólo la marco como pendiente de subir cuando tiene preparación y no está compleada. Si no tiene preparación, no necesito
	-- subirla al ACMS (ya el migrador en el ACMS habrá puesto las mismas fechas que estoy poniendo aquí), y si tiene preparación
	-- completada, se habrá subido a través del DisplayPreparation_Completed
	l.PreparationHasBeenUploaded = case when di.CreatedAt is not null and di.CompletedAt is null then 0 else 1 end,
	l.IsValidForKds = IIF(di.CreatedAt is null, 0, 1)
from 
	TicketLine l left join DisplayPreparationItem di on di.TicketLineGlobalId = l.GlobalId
where 
	l.Status <> 0
	");

		// Limpiamos el status de linea por si acaso
		db.ExecuteNonQuery(@"
update TicketLine set [Status] = case when [ServedAt] is not null then 4 
						when [CookingFinishedAt] is not null then 3 
						when CookingStartedAt is not null then 2
						when OrderedAt is not null then 1
						else 0 
					end
");

		// Informamos el preparation updated at
		db.ExecuteNonQuery("update TicketLine set PreparationUpdatedAt = coalesce(CancelledAt, ServedAt, CookingFinishedAt, CookingStartedAt, OrderedAt) where Status <> 0");

		// Indexes are created after the bulk updates so the updates do not also maintain them.
		db.ExecuteNonQuery("create index idx_ticket_line_status on TicketLine(Status)");
		db.ExecuteNonQuery("create index idx_ticket_line_preparation_updated_at on TicketLine(PreparationUpdatedAt)");
		db.ExecuteNonQuery("create index idx_ticket_line_preparation_has_been_uploaded on TicketLine(PreparationHasBeenUploaded)");
	}

	/// <summary>
	/// Removes HasAnyPreparation; ticket lines now carry the preparation state themselves.
	/// </summary>
	void PreparetTicketTable(IDBContext db)
	{
		db.RemoveColumn("Ticket", "HasAnyPreparation");
	}

	void AddPreparationTimesToSaleFormatTable(IDBContext db)
	{
		db.AddNullColumn("SaleFormat", "PreparationTimeInMinutes", "int");
		db.AddNullColumn("SaleFormat", "PreparationTimeWarningMinutes", "int");
	}

	void AddPreparationOptionsToPreparationOrderTable(IDBContext db)
	{
		db.AddNotNullColumn("PreparationOrder", "OnRequestedStartPreparation", "bit", false);
		db.AddNotNullColumn("PreparationOrder", "OnPendingPreparationStartCooking", "bit", false);
	}

	/// <summary>
	/// Runs before the ticket-line work; it also rebuilds the point-of-sale links as sale-center
	/// links and seeds each display's main line statuses.
	/// </summary>
	static void PrepareKitchenDisplayTable(IDBContext db)
	{
		// Unificamos los displays comanderos y los monitores de cocina
		db.ExecuteNonQuery("update KitchenDisplay set [Type] = 1 where [Type] <> 0");

		// Unificamos las ordenaciones
		db.ExecuteNonQuery("update KitchenDisplay set DisplayPreparationSortMode = 0");
		// Every row is reset to 0 above, so the renamed column starts uniform.
		db.RenameColumn("KitchenDisplay", "DisplayPreparationSortMode", "PreparationEntryDirection");


		// Eliminamos campos que ya no se usan
		db.RemoveColumn("KitchenDisplay", "TicketPreparationSortMode");

		// Añadimos los campos nuevos
		db.AddNotNullColumn("KitchenDisplay", "JsonStyleRules", "nvarchar(max)", "");
		db.AddNotNullColumn("KitchenDisplay", "MarkAsServedOnReadyToServe", "bit", true);
		db.AddNotNullColumn("KitchenDisplay", "Rows", "int", 3);
		// The enum value is passed as the default, so the stored int follows its current number.
		db.AddNotNullColumn("KitchenDisplay", "VisualizationMode", "int", KitchenDisplayVisualizationMode.Classic);

		// Incluimos los nuevos flags
		db.AddNotNullColumn("KitchenDisplay", "EnableStartCookingButton", "bit", true);
		db.AddNotNullColumn("KitchenDisplay", "EnableFinishCookingButton", "bit", true);
		db.AddNotNullColumn("KitchenDisplay", "EnableServePreparationButton", "bit", false);
		db.AddNotNullColumn("KitchenDisplay", "EnablePrintOrderButton", "bit", true);

		// Creamos la tabla de puntos de venta por KDS
		db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[KitchenDisplaySaleCenter](
	[KitchenDisplayId] [int] NOT NULL,
	[SaleCenterId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[KitchenDisplayId] ASC,
	[SaleCenterId] ASC
))");

		// Añadimos la FK al SaleCenter
		db.AddForeignKey("FK_KitchenDisplaySaleCenter_SaleCenterId_SaleCenter", "KitchenDisplaySaleCenter", "SaleCenterId", "SaleCenter");

		// Primero recuperamos todos los SETs de puntos de venta por SaleCenterId. Este sería el listado completo teórico de todos los
		// id de la KitchenDisplaySaleCenter. Qué hacemos en esta query es:
		// 1. Recuperamos todos los SaleCenter completos con sus workplaces asociados. El pequeños truquillo aquí es que el workplace SIEMPRE estará
		// informado, pues está computado bajo el punto de venta. Informamos workplace porque el punto de venta en sí siempre "dependerá" de un workplace
		// que es el contenedor y siempre existirá
		// 2. Si el punto de venta es válido para todos, le haríamos un inner join con todos ellos, básicamente los meteríamos todos y ya le llegan a
		// la regla de abajo para mapear con los puntos de venta válidos. Si no es válido para todos, pues intentamos calcular el set, por eso hacemos 
		// como que es válido para todos pero con un join izquierdo en el PosGroup por workplace de la tabla de SaleCenterPosGroups. Así tendremos un set
		// (list) por punto de venta, de tal manera que luego en el select podamos aplanar todos los workplaceIds de los puntos de venta válidos con su KDS
		// ¿Y por qué no igual con los puntos de venta normal y corriente?
		// porque queremos el SaleCenterId también, para sólo meterlo en la KitchenDisplaySaleCenter si tiene que estar en la KDS. Así de paso reducimos las
		// filas de la KitchenDisplaySaleCenter porque sólo meteremos aquellos IDs que van
		var saleCenterIdsByPosGroupIds = db.ExecuteReader(@$"
select 
	sw.SaleCenterId, pg.Id 
from (
	select 
		s.Id SaleCenterId, 
		pg.WorkplaceId WorkplaceId
	from 
		SaleCenter s
		left join SaleCenterPosGroups spg
			on spg.SaleCenterId = s.Id
		left join PosGroup pg
			on pg.DeletionDate is null and (spg.PosGroupId = pg.Id or s.ValidForAllPosGroups = 1)
	where
		s.DeletionDate is null) sw inner join PosGroup pg on pg.WorkplaceId = sw.WorkplaceId", reader =>  new { saleCenterId = reader.GetInt32(0) ,posGroupId = reader.GetInt32(1)})
			.GroupBy(x => x.posGroupId).ToDictionary(x => x.Key, x => x.Select(y => y.saleCenterId).ToArray());

		// La idea de esta sentencia es pillar todos los posGroupIds de los puntos de venta por KDS y luego lo transformamos en un Array donde
		// tenemos [KdsId] => [posGroupId]. Con esto ya podremos iterar sobre las diferentes tablas que llevamos y rellenar una a una la nueva tabla
		db.ExecuteReader("select k.KitchenDisplayId DisplayId, p.GroupId from KitchenDisplayPointOfSale k inner join Pos p on p.Id = k.PosId", reader => new { kdsId = reader.GetInt32(0), groupId = reader.GetInt32(1) })
			.ToArray()
			.GroupBy(x => x.kdsId).ToDictionary(x => x.Key, y => y.Select(x => x.groupId).Distinct().ToArray())
			.Each(group =>
			{
				// Example: display 5 linked to POS groups 2 and 3, with group 2 mapped to sale
				// centers 10 and 11 and group 3 to 11, gives rows (5,10) and (5,11); Distinct
				// stops a duplicate primary key.
				var kdsId = group.Key;
				group.Value
					.ToArray()
					.Where(saleCenterIdsByPosGroupIds.ContainsKey)
					.SelectMany(groupId => saleCenterIdsByPosGroupIds[groupId]).Distinct()
					.ToArray()
					.Each(saleCenterId => db.ExecuteNonQuery($"insert into KitchenDisplaySaleCenter(KitchenDisplayId, SaleCenterId) values ({kdsId}, {saleCenterId})"));
			});

		// Dropped only after every link has been copied into KitchenDisplaySaleCenter.
		db.ExecuteNonQuery("drop table KitchenDisplayPointOfSale");

		// Creamos las tablas de estados de línea principales y secundarios por KDS
		db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[KitchenDisplayMainLineStatus](
	[KitchenDisplayId] [int] NOT NULL,
	[Status] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[KitchenDisplayId] ASC,
	[Status] ASC
))");
		// Only the status tables get a display foreign key; KitchenDisplaySaleCenter gets one to
		// SaleCenter only.
		db.AddForeignKey("FK_KitchenDisplayMainLineStatus_KitchenDisplayId_KitchenDisplay", "KitchenDisplayMainLineStatus", "KitchenDisplayId", "KitchenDisplay");

		db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[KitchenDisplaySecondaryLineStatus](
	[KitchenDisplayId] [int] NOT NULL,
	[Status] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[KitchenDisplayId] ASC,
	[Status] ASC
))");
		db.AddForeignKey("FK_KitchenDisplaySecondaryLineStatus_KitchenDisplayId_KitchenDisplay", "KitchenDisplaySecondaryLineStatus", "KitchenDisplayId", "KitchenDisplay");

		// Cada KDS activa muestra como estados principales los dos primeros estados de preparación
		db.ExecuteReader("select Id from KitchenDisplay where DeletionDate is null", reader => reader.GetInt32(0))
			.ToArray()
			.Each(displayId => new[] { TicketLineStatus.PendingPreparation, TicketLineStatus.Cooking }
				.Each(status => db.ExecuteNonQuery($"insert into KitchenDisplayMainLineStatus(KitchenDisplayId, Status) values ({displayId},{(int)status}) ")));
	}

	void AddRestockSupplierSearchModeToWarehouse(IDBContext db)
	{
		db.AddNotNullColumn("Warehouse", "RestockSupplierSearchMode", "int", 0);
	}

}
