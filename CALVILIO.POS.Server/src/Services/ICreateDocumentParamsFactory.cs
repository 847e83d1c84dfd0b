/*
 * Turns requests from the pos, the admin, smart menu, scan and pay, table payments, take-out,
 * internal purchases and integration services into parameter objects. These objects are used to
 * create invoices, refunds, delivery notes and sales orders, to convert invoices to standard ones,
 * and to reopen documents. Many overloads take an origin pos id and a user id alongside the source
 * DTO, but several do not.
 */
using System;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.Server.Services
{
    public interface ICreateDocumentParamsFactory
    {
        // invoices & refunds
        CreateInvoiceParams InvoiceParamsFromSmartMenuOrder(InvoiceParamsFromSmartMenuOrderDTO @params, int originPosId, int userId);
        /// <summary>
        /// Takes its DTO plus a single int named value, with no separate origin pos id.
        /// </summary>
        CreateInvoiceParams InvoiceParamsFromAdmin(InvoiceParamsFromAdminDTO @params, int value);
        CreateInvoiceParams InvoiceParamsFromPos(InvoiceParamsFromPosDTO @params, int originPosId, int userId);
        /// <summary>
        /// Built from one PaymentDTO rather than a params DTO.
        /// </summary>
        CreateInvoiceParams InvoiceParamsFromTablePayment(PaymentDTO payment, int originPosId, int userId);
        /// <summary>
        /// Takes only the smart menu DTO, with no origin pos id or user id.
        /// </summary>
        CreateInvoiceParams InvoiceParamsFromScanAndPay(InvoiceParamsFromSmartMenuDTO @params);
        CreateInvoiceParams InvoiceParamsFromIntegrationServices(InvoiceParamsFromIntegrationServicesDTO @params, int originPosId, int userId);
        /// <summary>
        /// Ticket variant of the integration services invoice, with its own ticket DTO.
        /// </summary>
        CreateInvoiceParams InvoiceParamsFromIntegrationServicesTicket(InvoiceParamsFromIntegrationServicesTicketDTO @params, int originPosId, int userId);
        /// <summary>
        /// Pos refunds reuse the pos invoice DTO and also carry a RefundSource, passed as
        /// refundSoruce.
        /// </summary>
        CreateRefundParams RefundParamsFromPos(InvoiceParamsFromPosDTO @params, int originPosId, int userId, RefundSource refundSoruce);
        CreateRefundParams RefundParamsFromAdmin(InvoiceParamsFromAdminDTO @params, int userId);
        CreateRefundParams RefundParamsFromIntegrationServices(InvoiceParamsFromIntegrationServicesDTO @params, int originPosId, int userId);

        // delivery notes
        CreateDeliveryNoteParams DeliveryNoteParamsFromPos(DeliveryNoteParamsFromPosDTO @params, int originPosId, int userId);
        /// <summary>
        /// CreateDeliveryNoteParams built here and just above is the type
        /// IDeliveryNoteService.Create takes along with a ticket id. The two cancel builders below
        /// produce the same type for its Cancel.
        /// </summary>
        CreateDeliveryNoteParams DeliveryNoteParamsFromIntegrationServices(DeliveryNoteParamsFromIntegrationServicesDTO @params, int originPosId, int userId);
        CreateDeliveryNoteParams DeliveryNoteParamsFromIntegrationServicesTicket(DeliveryNoteParamsFromIntegrationServicesTicketDTO @params, int originPosId, int userId);
        /// <summary>
        /// Cancelling from the pos needs no DTO, only a print flag with the pos and user ids.
        /// </summary>
        CreateDeliveryNoteParams DeliveryNoteCancelParamsFromPos(bool shouldPrint, int originPosId, int userId);
        /// <summary>
        /// The admin cancel takes a business day in place of the pos's print flag.
        /// </summary>
        CreateDeliveryNoteParams DeliveryNoteCancelParamsFromAdmin(DateTime businessDay, int originPosId, int userId);
        /// <summary>
        /// Returns CreateDeliveryNoteFromSalesOrderParams, the type taken by IDeliveryNoteService's
        /// Create overload that has no ticket id.
        /// </summary>
        CreateDeliveryNoteFromSalesOrderParams DeliveryNoteParamsFromSalesOrdersFromPos(CreateDeliveryNoteFromSalesOrderParamsFromPosDTO @params, int originPosId, int userId);
        CreateDeliveryNoteFromSalesOrderParams DeliveryNoteParamsFromSalesOrdersFromAdmin(CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO @params, int userId);


        //sales orders
        CreateSalesOrderParams SalesOrderParamsFromPos(SalesOrderParamsFromPosDTO @params, int originPosId, int userId);
        /// <summary>
        /// Internal purchases carry an internal supplier, an internal customer and a business day
        /// instead of pos and user ids.
        /// </summary>
        CreateSalesOrderParams SalesOrderParamsFromInternalPurchase(SalesOrderParamsPurchaseOrderDTO @params, InternalSupplier internalSupplier, InternalCustomer internalCustomer, DateTime businessDay);
        CreateSalesOrderParams SalesOrderParamsFromTakeOut(SalesOrderParamsFromTakeOutDTO @params, int originPosId, int userId);
        /// <summary>
        /// Needs only the smart menu DTO.
        /// </summary>
        CreateSalesOrderParams SalesOrderParamsFromSmartMenu(SalesOrderParamsFromSmartMenuDTO @params);
        CreateSalesOrderParams SalesOrderParamsFromIntegrationServices(SalesOrderParamsFromIntegrationServicesDTO @params, int originPosId, int userId);

        // convertion to standard invoice
        ConvertToStandardParams ConvertToStandardParamsFromPos(ConvertToStandardInvoiceParamsFromPosDTO @params, int originPosId, int userId);
        /// <summary>
        /// Admin conversion takes only a user id, with no origin pos.
        /// </summary>
        ConvertToStandardParams ConvertToStandardParamsFromAdmin(ConvertToStandardInvoiceParamsFromAdminDTO @params, int userId);
        /// <summary>
        /// Smartmenu conversion starts from an existing Invoice and a BuyerCustomer rather than a
        /// DTO.
        /// </summary>
        ConvertToStandardParams ConvertToStandardParamsFromSmartmenu(Invoice invoice, BuyerCustomer customer);

        //reopen
        ReopenDeliveryNoteParams ReopenDeliveryNoteParamsFromPos(ReopenDeliveryNoteParamsFromPosDTO @params, int originPosId, int userId);
        /// <summary>
        /// Each document type has its own reopen params type. The delivery note one just above is
        /// what IDeliveryNoteService.Reopen takes.
        /// </summary>
        ReopenSalesOrderParams ReopenSalesOrderParamsFromPos(ReopenSalesOrderParamsFromPosDTO @params, int originPosId, int userId);
        ReopenSalesOrderParams ReopenSalesOrderParamsFromSmartMenu(ReopenSalesOrderParamsFromSmartMenuDTO @params, int originPosId, int userId);
        ReopenInvoiceParams ReopenInvoiceParamsFromPos(ReopenInvoiceParamsFromPosDTO @params, int originPosId, int userId);
    }
}
