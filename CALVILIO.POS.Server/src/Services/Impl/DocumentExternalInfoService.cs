/*
 * Sends the creation, deletion or cancellation of invoices, delivery notes and sales orders to an
 * external API, but only for document types that the server settings enable. Every public method
 * goes through Submit, which checks ShouldSubmit, calls the API and then hands a non-empty result
 * back to the document.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class DocumentExternalInfoService : IDocumentExternalInfoService
	{
		private readonly ILog log;
		private readonly IDocumentExternalInfoAPI api;
		private readonly IObjectPersister<ServerSettings> settingsStore;

		public DocumentExternalInfoService(IDocumentExternalInfoAPI api, ILog log,
			IObjectPersister<ServerSettings> settingsStore)
		{
			this.api = api;
			this.log = log;
			this.settingsStore = settingsStore;
		}

		public void SubmitCreation(Invoice invoice)
		{
			Submit(DocumentExternalInfoAction.Create, invoice);
		}

		public void SubmitCreation(DeliveryNote deliveryNote)
		{
			Submit(DocumentExternalInfoAction.Create, deliveryNote);
		}

		public void SubmitDeletion(DeliveryNote deliveryNote)
		{
			Submit(DocumentExternalInfoAction.Delete, deliveryNote);
		}

		public void SubmitCreation(SalesOrder salesOrder)
		{
			Submit(DocumentExternalInfoAction.Create, salesOrder);
		}

		public void SubmitDeletion(SalesOrder salesOrder)
		{
			Submit(DocumentExternalInfoAction.Delete, salesOrder);
		}

		public void SubmitCancellation(SalesOrder salesOrder)
		{
			Submit(DocumentExternalInfoAction.Cancel, salesOrder);
		}

		/// <summary>
		/// A skipped type is only logged at debug level. The caller gets no signal, and the
		/// document is left unchanged.
		/// </summary>
		private void Submit(DocumentExternalInfoAction action, IHaveExternalInfo document)
		{
			if (!ShouldSubmit(document))
			{
				log.DebugFormat("Descartando subida de {0}/{1} a sistema externo porque no está habilitada la subida de ese tipo de documentos.", action, document.DocumentType.GetDescription());
				return;
			}

			DocumentExternalInfoInvoiceSubmitResult result = api.Submit(action, document);
			// An empty result leaves the document's current external info alone. Otherwise the
			// result's additional data and print data are passed to SetExternalInfo.
			if (!result.IsEmpty)
			{
				document.SetExternalInfo(new DocumentExternalInfo(result.AdditionalData, result.PrintData));
			}
		}

		private bool ShouldSubmit(IHaveExternalInfo document)
		{
			// The settings are loaded on every check instead of being kept in a field, so each
			// submission reads the flags as they are now.
			ServerSettings settings = settingsStore.Load();

			if (document.DocumentType == DocumentType.SalesOrder && settings.DocumentExternalInfoSubmitSalesOrders)
			{
				return true;
			}
			// Invoices are matched through IsInvoice, so every type that extension accepts uses
			// the single invoice flag.
			if (document.DocumentType.IsInvoice() &&
				settings.DocumentExternalInfoSubmitInvoices)
			{
				return true;
			}
			if (document.DocumentType == DocumentType.DeliveryNote &&
				settings.DocumentExternalInfoSubmitDeliveryNotes)
			{
				return true;
			}

			return false;
		}
	}
}
