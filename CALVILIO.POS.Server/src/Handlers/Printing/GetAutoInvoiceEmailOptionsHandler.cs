using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Printing;

/// <summary>
/// Builds the e-mail draft offering a link to the standard invoice for a simplified sale invoice;
/// the address is left empty for the user to fill in.
/// </summary>
public class GetAutoInvoiceEmailOptionsHandler(
    IInvoiceRepository invoiceRepository,
    IWorkplaceEmailSettingsRepository emailSettingsRepository,
    IQrPrintDataFactory qrPrintDataFactory) : AutoCommitMessageHandler<GetAutoInvoiceEmailOptionsRequest>
{
    private readonly IInvoiceRepository invoiceRepository = invoiceRepository;
    private readonly IWorkplaceEmailSettingsRepository emailSettingsRepository = emailSettingsRepository;
    private readonly IQrPrintDataFactory qrPrintDataFactory = qrPrintDataFactory;

    protected override AbstractMessage Process(GetAutoInvoiceEmailOptionsRequest request)
    {
        // cargo la factura
        var invoice = invoiceRepository.FindById(request.InvoiceId);

        // obtengo la configuración de correo
        var settings = emailSettingsRepository.FindByWorkplace(invoice.Pos.Group.Workplace);

        // genero el link a la autofactura
        var link = GetAutoInvoiceLink(invoice);

        // When the template has no QR link the body still names the invoice, with an empty link,
        // and HasAutoInvoice is false so the client can tell.
        return new GetAutoInvoiceEmailOptionsResponse
        {
            Options = new AutoInvoiceEmailOptionsDTO
            {
                InvoiceId = invoice.Id,
                Email = "",

                // genero el cuerpo y asunto del mensaje
                Body = Localize.Text(Res.Msg.MSG_AUTO_INVOICE_EMAIL_BODY, invoice.SerialNumber, link)
                    + "\n\n" + settings.Footer,
                Subject = Localize.Text(Res.Msg.MSG_AUTO_INVOICE_EMAIL_SUBJECT, invoice.SerialNumber),

                // indico si el lugar tiene cuenta de correo
                HasEmailAccount = invoice.Pos.Workplace.EmailAccount.Id > 0,

                // indico si se creó la autofactura
                HasAutoInvoice = !string.IsNullOrEmpty(link)
            }
        };
    }

    /// <summary>
    /// Fails through Check.Ensure for any document that is not a sale invoice, so this request
    /// rejects other document types instead of returning an empty link.
    /// </summary>
    private string GetAutoInvoiceLink(Domain.Documents.Invoice invoice)
    {
        // compruebo que la factura emitida sea del tipo adecuado
        Check.Ensure(invoice.Type == DocumentType.StandardInvoice,
            "Sólo se pueden emitir autofacturas de facturas simplificadas de venta.");

        var parameters = invoice.Pos.BasicInvoiceOptions.PrintTemplate.Parameters;

        // compruebo si el qr debe tener el link a la autofactura
        if (!parameters.ShowCreateStandardInvoiceQR)
        {
            // An empty string here is what later sets HasAutoInvoice to false.
            return string.Empty;
        }

        // devuelvo el link en la factura de las autofacturas
        return qrPrintDataFactory.CreateStandardInvoiceUrl(invoice, parameters.CreateStandardInvoiceDigitalMenuGlobaId);
    }
}
