/*
 * Confirms a batch of purchase orders in one transaction and can email each one to its supplier as
 * a PDF. Handle loads the requested orders and, for each, checks the user's rights, confirms it if
 * it is still a draft, then optionally calls SendEmail. Failures are caught per order and
 * collected, so every order is tried. If any order failed, the whole transaction is rolled back,
 * otherwise it is committed, and the collected errors are returned either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
	/// <summary>
	///     Confirma todos los pedidos de compra indicados.
	/// </summary>
	[AssertPermission(AuthorizationConstants.PURCHASE_ORDER)]
	public partial class ConfirmAllPurchaseOrderHandler : AbstractMessageHandler<ConfirmAllPurchaseOrderRequest>
	{
		/// <summary>
		/// Passed to the report builder so the PDF's texts are localized.
		/// </summary>
		private readonly IReportLocalizer localizer;
		private readonly IPurchaseOrderRepository purchaseOrderRepository;
		private readonly IWarehouseDocumentService service;
		private readonly IAuditEventDAO auditory;
		private readonly ILog logger;
		private readonly ISupplierRepository supplierRepository;
		private readonly IPurchaseOrderForEditionMapper orderMapper;
		private readonly IMapper<ContactPerson, ContactPersonDTO> contactPersonMapper;

		public ConfirmAllPurchaseOrderHandler(IPurchaseOrderRepository purchaseOrderRepository, IWarehouseDocumentService service, IAuditEventDAO auditory, ILog logger,
			ISupplierRepository supplierRepository, IReportLocalizer localizer, IPurchaseOrderForEditionMapper orderMapper, IMapper<ContactPerson, ContactPersonDTO> contactPersonMapper)
		{
			this.purchaseOrderRepository = purchaseOrderRepository;
			this.service = service;
			this.auditory = auditory;
			this.logger = logger;
			this.supplierRepository = supplierRepository;
			this.localizer = localizer;
			this.orderMapper = orderMapper;
			this.contactPersonMapper = contactPersonMapper;
		}

		/// <summary>
		/// Confirms one order and records the audit event after the confirmation, so the audit text
		/// and details describe the confirmed state.
		/// </summary>
		private void Confirm(ConfirmAllPurchaseOrderRequest request, PurchaseOrder purchaseOrder)
		{
			purchaseOrder.Confirm();
			auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_Confirm, request).
				Text(Res.Msg.MSG_PURCHASE_ORDER_CONFIRM, Audit.String(purchaseOrder)).Details(Audit.Details(purchaseOrder)));
		}

		/// <summary>
		/// Sends the order as a PDF to the supplier's address for its warehouse, from the
		/// warehouse's email account.
		/// </summary>
		private void SendEmail(ConfirmAllPurchaseOrderRequest request, PurchaseOrder purchaseOrder)
		{
			var supplier = supplierRepository.FindById(purchaseOrder.Supplier.Id);
			// Takes the supplier's contact person for this order's warehouse, mapped to a DTO. An
			// empty ContactPersonDTO is used when the supplier has none for that warehouse.
			var contact = supplier.GetContactPersonBy(purchaseOrder.Warehouse.Id).Convert(x => contactPersonMapper.Map(x)).GetValueOr(new ContactPersonDTO());
			var notes = purchaseOrder.Warehouse.GetNotes(supplier.ToSupplierDetails());
			// The report is built from the same edition DTO the client sees, mapped for the
			// requesting user.
			var report = CALVILIO.POS.Reports.WarehouseDocumentReport.FromPurchaseOrder(orderMapper.Map(purchaseOrder, request.Sender.UserId.Value), contact, notes, false);
			var pdf = new CALVILIO.POS.Reports.WarehouseDocumentReportBuilder(localizer.Localize).ExportTo(CALVILIO.POS.Bus.Reporting.DTOs.ReportFileType.PDF, report);
			var subject = Localize.Text(Res.Msg.MSG_PURCHASE_ORDER_EMAIL, purchaseOrder.SerialNumber);
			// The localized subject text is passed twice, and the attachment is named after the
			// serial number, e.g. "1234.pdf". The recipient is the supplier's address for this
			// warehouse.
			purchaseOrder.Warehouse.EmailAccount.Send(supplier.GetEmailBy(purchaseOrder.Warehouse.Id), subject, subject, $"{purchaseOrder.SerialNumber}.pdf", pdf);
		}

		public override AbstractMessage Handle(ConfirmAllPurchaseOrderRequest message)
		{
			// One transaction covers every order in the batch, so confirmations stand or fall
			// together.
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var purchaseOrders = purchaseOrderRepository.FindByIds(message.PurchaseOrderIds);
				var errors = new List<PurchaseDocumentErrorDTO>();
				purchaseOrders.Each(purchaseOrder =>
				{
					try
					{
						// If the user may not handle this order, the exception is caught below and
						// the order is reported as an error.
						service.AssertUserCanHandlePurchaseOrder(message.Sender.UserId.Value, purchaseOrder.Id);
						// Orders that are not drafts are not confirmed again, but they can still
						// be emailed below.
						if (purchaseOrder.Status == PurchaseOrderStatus.Draft)
						{
							Confirm(message, purchaseOrder);
						}
						
						// Emailing does not depend on the order's status, only on the request
						// flag.
						if (message.SendEmail)
						{
							SendEmail(message, purchaseOrder);
						}
					}
					catch (Exception e)
					{
						// The message is logged as a warning and also returned to the client
						// together with the order's serial number.
						logger.WarnFormat($"No se ha podido confirmar el pedido {purchaseOrder.SerialNumber}: {e.Message}");
						errors.Add(new PurchaseDocumentErrorDTO { SerialNumber = $"{purchaseOrder.SerialNumber}", Error = e.Message });
					}
				});

				// A single failed order rolls back the confirmations of all the others in the
				// batch.
				if (errors.Any())
				{
					tx.Rollback();
				}
				else
				{
					tx.Commit();
				}

				// The returned array is empty when every order succeeded and the changes were
				// committed.
				return new ConfirmAllPurchaseOrderResponse { Errors = errors.ToArray() };
			}
		}
	}
}
