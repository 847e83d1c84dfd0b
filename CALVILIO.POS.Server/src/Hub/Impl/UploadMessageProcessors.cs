/*
 * Turns uploaded messages, each a DataSet plus a type string, into writes against this server's
 * database. Each processor accepts exactly one type string in CanProcess and, in Process, reads
 * named tables from the DataSet and checks the row counts it expects. It then either writes rows
 * through IDBWriter and SqlOperations or changes domain objects fetched from repositories. Where
 * rows carry ids from the sending side, the id from the local insert is written back into
 * dependent rows before those are inserted. Several processors ask IUploadMessagePreconditions
 * first and return without writing when refused, and some raise a domain event after their writes.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class OccupancyStatsUpdatedProcessor : UploadMessageProcessor
    {
        public OccupancyStatsUpdatedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        /// <summary>
        /// Matching uses C# string equality, which is exact and case-sensitive, so any other
        /// spelling isn't accepted.
        /// </summary>
        public override bool CanProcess(string type)
        {
            return type == "Occupancy_Updated";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable optionsTable = data.Tables["OccupancyStats"];
            // Ids are read as ints and turned into strings, so the list joined into the delete
            // below holds only digits and commas; for sale centers 3 and 7 it becomes "in (3,7)".
            var saleCenterIds = optionsTable.GetRows().Select(x => x.GetInt("SaleCenterId").ToString()).ToArray();
            // Skipped when the table has no rows, since "in ()" isn't valid SQL; an empty upload
            // then deletes nothing and inserts nothing.
            if (saleCenterIds.Any())
            {
                // Limpio los registros anteriores
                dbWriter.ExecuteNonQuery("delete from OccupancyStats where saleCenterId in ({0})".F(string.Join(",", saleCenterIds)));
            }

            var operations = new SqlOperations(optionsTable, true);
            // Rows are inserted only after the delete, so each uploaded sale center ends up with
            // the uploaded rows and its older stats are gone, while sale centers absent from the
            // upload keep theirs.
            optionsTable.GetRows().Each(row => operations.Insert(dbWriter, row));
        }
    }

    public class PosCloseOutRegisteredProcessor : UploadMessageProcessor
    {
        private readonly IPosCloseOutRepository repository;

        public PosCloseOutRegisteredProcessor(IDBTranslator dbTranslator, IPosCloseOutRepository repository) : base(dbTranslator)
        {
            this.repository = repository;
        }

        public override bool CanProcess(string type)
        {
            return type == "Pos_CloseOutRegistered";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable closeOutTable = data.Tables["PosCloseOut"];
            DataTable balancesTable = data.Tables["PosCloseOutBalance"];
            // One close-out per message: zero or several rows make the check fail before anything
            // is written.
            Check.Ensure(closeOutTable.GetRows().Count() == 1, "Sólo puede llegar un PosCloseOut");
            // This is the sender's id, used only to check that every balance belongs to this
            // close-out.
            int oldCloseOutId = closeOutTable.GetRows().Single().GetInt("Id");
            // All returns true for an empty table, so a close-out without balances passes.
            Check.Ensure(balancesTable.GetRows().All(x => x.GetInt("PosCloseOutId") == oldCloseOutId), "Sólo puede llegar un PosCloseOutBalance del PosCloseOut");

            var closeOutOperations = new SqlOperations(closeOutTable, false);
            // The id returned by the local insert is the one the balances must point to from here
            // on.
            int closeOutId = closeOutOperations.InsertAndGetId<int>(dbWriter, closeOutTable.Rows[0]);

            // Reemplazo el PosCloseOutId para los balances
            balancesTable.GetRows().Each(row => { row["PosCloseOutId"] = closeOutId; });

            var closeOutBalanceOperations = new SqlOperations(balancesTable, true);
            balancesTable.GetRows().Each(row => closeOutBalanceOperations.Insert(dbWriter, row));

            // Raised only after the close-out and all its balances are inserted, with the
            // close-out reloaded by the new local id.
            DomainEvents.Raise(new HubPosCloseOutRegisteredEvent(repository.FindById(closeOutId)));
        }
    }

    public class PosStatusChangedProcessor : UploadMessageProcessor
    {
        public PosStatusChangedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        public override bool CanProcess(string type)
        {
            return type == "Pos_StatusChanged";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable posTable = data.Tables["Pos"];
            // Exactly one Pos row per message; the update targets that row's Id.
            Check.Ensure(posTable.GetRows().Count() == 1);
            // Only these eight Pos columns are overwritten, and the other columns of the local Pos
            // keep their values. The \r\n and tab characters only pad the SQL text.
            using (var command = new SqlCommand("update Pos set BusinessDay = @BusinessDay, OpenDate = @OpenDate, LastPartialBalanceDate = @LastPartialBalanceDate,\r\n" +
				               "\t\t\t\t               LastPartialAmount = @LastPartialAmount, InitialAmount = @InitialAmount, CurrentAmount = @CurrentAmount, OpenerUserId = @OpenerUserId, TipsPendingToExtract = @TipsPendingToExtract \r\n" +
				               "\t\t\t\t               where Id = @Id"))
            {
                // Parameters are declared with types but no values; their names match the Pos
                // row's column names, and the row is passed to ExecuteNonQuery together with the
                // command.
                command.Parameters.Add(new SqlParameter("@BusinessDay", SqlDbType.DateTime));
                command.Parameters.Add(new SqlParameter("@OpenDate", SqlDbType.DateTime));
                command.Parameters.Add(new SqlParameter("@LastPartialBalanceDate", SqlDbType.DateTime));
                command.Parameters.Add(new SqlParameter("@LastPartialAmount", SqlDbType.Decimal));
                command.Parameters.Add(new SqlParameter("@InitialAmount", SqlDbType.Decimal));
                command.Parameters.Add(new SqlParameter("@CurrentAmount", SqlDbType.Decimal));
                command.Parameters.Add(new SqlParameter("@TipsPendingToExtract", SqlDbType.Decimal));
                command.Parameters.Add(new SqlParameter("@OpenerUserId", SqlDbType.Int));
                command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int));
                dbWriter.ExecuteNonQuery(command, posTable.Rows[0]);
            }
        }
    }

    public class PreparationCompletedProcessor : UploadMessageProcessor
    {
        public PreparationCompletedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        public override bool CanProcess(string type)
        {
            return type == "Preparation_Completed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            // Consulto todas las lines que vinieron y consigo la información de los campos que
            // serán actualizados
            var uploadedLines = data.Tables["TicketLine"].GetRows().ToArray();
            // Each GlobalId string is parsed as a Guid, so a malformed one throws before any query
            // runs; parameters are numbered by position, giving @id0, @id1 and so on.
            var parameters = uploadedLines
                .Select(x => new Guid(x.GetString("GlobalId")))
                .ToArray()
                .Select((id, index) => new SqlParameter("@id" + index, SqlDbType.UniqueIdentifier) { Value = id })
                .ToArray();
            // Loads the local copies of the uploaded lines, matched by GlobalId, with every column
            // so the later update works on full rows.
            DataTable linesTable = dbWriter.GetDataTable(
                "select * from TicketLine where GlobalId in (" + string.Join(", ", parameters.Select(x => x.ParameterName)) + ")", "TicketLine", parameters);
            
            // Actualizo los campos de las líneas en la tabla
            uploadedLines.Each(uploadedLine =>
            {
                // Single throws when an uploaded GlobalId has no local line or has more than one,
                // so every uploaded line must already exist here exactly once.
                var localLine = linesTable.GetRows().Single(x => x.GetString("GlobalId") == uploadedLine.GetString("GlobalId"));
                localLine["RequestedAt"] = uploadedLine["RequestedAt"];
                localLine["OrderedAt"] = uploadedLine["OrderedAt"];
                localLine["CookingStartedAt"] = uploadedLine["CookingStartedAt"];
                localLine["CookingFinishedAt"] = uploadedLine["CookingFinishedAt"];
                localLine["CancelledAt"] = uploadedLine["CancelledAt"];
                localLine["ServedAt"] = uploadedLine["ServedAt"];
                localLine["ServedAcceptedAt"] = uploadedLine["ServedAcceptedAt"];
                localLine["PreparationUpdatedAt"] = uploadedLine["PreparationUpdatedAt"];
                localLine["PreparationHasBeenPrinted"] = uploadedLine["PreparationHasBeenPrinted"];
                // Set to true regardless of the uploaded value.
                localLine["PreparationHasBeenUploaded"] = true;
                localLine["Status"] = uploadedLine["Status"];
            });

            var operations = new SqlOperations(linesTable, false);

            // Every loaded row is written back, and each was changed above, since the rows were
            // selected by the uploaded GlobalIds.
            foreach (var row in linesTable.GetRows())
            {
                operations.Update(dbWriter, row);
            }
        }
    }

    public class ProductCategoryAddedProcessor : UploadMessageProcessor
    {
        private readonly IProductRepository productRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IUploadMessagePreconditions preconditions;

        public ProductCategoryAddedProcessor(IDBTranslator dbTranslator, IProductRepository productRepository, ICategoryRepository categoryRepository, IUploadMessagePreconditions preconditions) : base(dbTranslator)
        {
            this.productRepository = productRepository;
            this.categoryRepository = categoryRepository;
            this.preconditions = preconditions;
        }

        public override bool CanProcess(string type)
        {
            return type == "ProductCategory_Added";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable optionsTable = data.Tables["ProductCategoryAdded"];
            Check.Ensure(optionsTable.GetRows().Count() == 1);

            var categoryId = optionsTable.Rows[0].GetInt("CategoryId");
            var productId = optionsTable.Rows[0].GetInt("ProductId");
            // When the preconditions refuse, the message is dropped without changing the product.
            if (!preconditions.CanChangeProductCategory(productId, categoryId, "ProductCategory_Added", data))
            {
                return;
            }
            var cat = categoryRepository.FindById(categoryId);
            // The cast throws InvalidCastException if the product found isn't a ProductBase.
            var product = (ProductBase)productRepository.FindProductById(productId);
            // Changes the domain object only; nothing here writes through dbWriter.
            product.AddCategory(cat);
        }
    }

    public class ProductCategoryRemovedProcessor : UploadMessageProcessor
    {
        private readonly IProductRepository productRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IUploadMessagePreconditions preconditions;

        public ProductCategoryRemovedProcessor(IDBTranslator dbTranslator, IProductRepository productRepository, ICategoryRepository categoryRepository, IUploadMessagePreconditions preconditions)
            : base(dbTranslator)
        {
            this.productRepository = productRepository;
            this.categoryRepository = categoryRepository;
            this.preconditions = preconditions;
        }

        public override bool CanProcess(string type)
        {
            return type == "ProductCategory_Removed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable optionsTable = data.Tables["ProductCategoryRemoved"];
            Check.Ensure(optionsTable.GetRows().Count() == 1);

            var categoryId = optionsTable.Rows[0].GetInt("CategoryId");
            var productId = optionsTable.Rows[0].GetInt("ProductId");
            // Same check as for added categories, but tagged with the removal message type.
            if (!preconditions.CanChangeProductCategory(productId, categoryId, "ProductCategory_Removed", data))
            {
                return;
            }
            var cat = categoryRepository.FindById(categoryId);
            var product = (ProductBase)productRepository.FindProductById(productId);
            // Mirrors AddCategory; likewise no row is written through dbWriter here.
            product.RemoveCategory(cat);
        }
    }

    public class SalesOrderCancelledProcessor : UploadMessageProcessor
    {
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IUploadMessagePreconditions preconditions;

        public SalesOrderCancelledProcessor(IDBTranslator dbTranslator, ISalesOrderRepository salesOrderRepository, IUploadMessagePreconditions preconditions) : base(dbTranslator)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.preconditions = preconditions;
        }

        public override bool CanProcess(string type)
        {
            return type == "SalesOrder_Cancelled";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            DataTable document = data.Tables["Cancellation"];
            Check.Ensure(document.GetRows().Count() == 1);
            // Called before TicketId is read below, so the sales-order lookup uses whatever value
            // this inherited helper leaves in the row.
            RewriteTicketId(dbWriter, document);

            var order = this.salesOrderRepository.GetByTicketId(document.Rows[0].GetInt("TicketId"));

            // A refused cancellation inserts no row and raises no event.
            if (!CanCancelOrder(data, order)) return;

            // ItemId takes the local order's id, so the stored cancellation points at the order
            // found by ticket.
            document.Rows[0]["ItemId"] = order.Id;
            var operations = new SqlOperations(document, false);
            operations.Insert(dbWriter, document.Rows[0]);
            // Raised only after the cancellation row is inserted.
            DomainEvents.Raise(new HubSalesOrderCancelledEvent(order));
        }

        private bool CanCancelOrder(DataSet data, SalesOrder order)
        {
            // The reason text is localized and includes the order's serial number; it goes to the
            // preconditions with the order's ticket id and the message type.
            string reason = Localize.Text(Res.Msg.MSG_CANCELLATION_OF_SALES_OF_ORDER, order.SerialNumber);
            return preconditions.CanCreateDocumentFromTicket(order.Ticket.Id, reason, "SalesOrder_Cancelled", data);
        }
    }

    public class SalesOrderCreatedProcessor : UploadMessageProcessor
    {
        private readonly ISalesOrderRepository repository;

        public SalesOrderCreatedProcessor(IDBTranslator dbTranslator, ISalesOrderRepository repository) : base(dbTranslator)
        {
            this.repository = repository;
        }

        public override bool CanProcess(string type)
        {
            return type == "SalesOrder_Created";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            // Runs before the SalesOrder insert so that its id, when one is returned, can be
            // stored on the order row; null leaves that column as uploaded.
            int? externalInfoId = InsertDocumentExternalInfo(dbWriter, data);
            DataTable document = data.Tables["SalesOrder"];
            Check.Ensure(document.GetRows().Count() == 1);
            var operations = new SqlOperations(document, false);
            // The ticket id is rewritten before the insert, so the stored order carries whatever
            // value this helper puts in the row.
            RewriteTicketId(dbWriter, document);

            if (externalInfoId != null)
            {
                document.Rows[0]["DocumentExternalInfoId"] = externalInfoId.Value; 
            }

            // The insert happens after both rewrites, and the local id it returns is used to
            // reload the order for the event.
            int id = operations.InsertAndGetId<int>(dbWriter, document.Rows[0]);
            // The Serie table from the same message goes to the inherited UpdateSerie after the
            // order is stored.
            UpdateSerie(dbWriter, data.Tables["Serie"]);
            DomainEvents.Raise(new HubSalesOrderCreatedEvent(this.repository.GetById(id)));
        }
    }
}
