/*
 * Checks a workplace edit form and collects every problem into one Notification, keyed by property
 * path, instead of stopping at the first failure. Validate creates the notification and runs each
 * check in a fixed sequence, and each check adds messages for the fields it covers. The instance
 * holds two collaborators: a smart menu payment settings validator whose messages are copied
 * across, and a print template repository used to load the chosen download template and search its
 * text for QR placeholders. The checks are static and take these collaborators as parameters, so
 * they can also run without an instance.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Services.Impl;

public class WorkplaceValidator : IWorkplaceValidator
{
    /// <summary>
    /// Passed by Validate into ValidateSmartMenuPaymentSettings.
    /// </summary>
    private readonly ISmartMenuPaymentSettingsWorkplaceValidator smartmenuPaymentSettinsWorkplaceValidator;
    /// <summary>
    /// Used by both the TicketBAI check and the Verifactu check to load the smart menu download
    /// template by Id.
    /// </summary>
    private readonly IPrintTemplateRepository printTemplateRepository;

    public WorkplaceValidator(ISmartMenuPaymentSettingsWorkplaceValidator smartmenuPaymentSettinsWorkplaceValidator,
        IPrintTemplateRepository printTemplateRepository)
    {
        this.smartmenuPaymentSettinsWorkplaceValidator = smartmenuPaymentSettinsWorkplaceValidator;
        this.printTemplateRepository = printTemplateRepository;
    }

    /// <summary>
    /// The reference is trimmed before testing, so a reference of only spaces such as "  " counts
    /// as missing. A null reference also counts as missing, because ?. yields null. The reference
    /// is only required while GStock is enabled.
    /// </summary>
    public static void ValidateGStock(Notification notification, WorkplaceForEditionDTO data)
    {
        if (data.EnableGStock && string.IsNullOrEmpty(data.GStockReference?.Trim()))
        {
            notification.AddMessage("GStockReference", Msg.MSG_VALUE_REQUIRED.Text());
        }
    }

    public static void ValidateTablePayment(Notification notification, WorkplaceForEditionDTO data)
    {
        if (data.EnableTablePayment)
        {
            // A missing file object and an Id of 0 are both treated as no file chosen.
            if (data.TablePaymentSettingsFile == null || data.TablePaymentSettingsFile.Id == 0)
            {
                notification.AddMessage("TablePaymentSettingsFile", Msg.MSG_TABLE_PAYMENT_SETTINGS_FILE_CANNOT_BE_NULL.Text());
            }
        }
    }

    /// <summary>
    /// A percentage of zero passes and only negative values are rejected. The VAT is required
    /// whether or not a percentage is set, and a default Id means none was selected.
    /// </summary>
    public static void ValidateServiceCharge(Notification notification, WorkplaceForEditionDTO data)
    {
        if (data.ServiceChargePercentage < 0)
        {
            notification.AddMessage("ServiceChargePercentage", Msg.MSG_QUANTITY_MUST_BE_GREATER_OR_EQUAL_TO_ZERO.Text());
        }

        if (data.ServiceChargeVat.Id == default)
        {
            notification.AddMessage("ServiceChargeVat", Msg.MSG_VALUE_REQUIRED.Text());
        }
    }

    /// <summary>
    /// Runs the injected validator and copies each of its messages with the same property name, so
    /// they appear next to this class's messages.
    /// </summary>
    public static void ValidateSmartMenuPaymentSettings(Notification notification, WorkplaceForEditionDTO data, ISmartMenuPaymentSettingsWorkplaceValidator smartmenuPaymentSettinsWorkplaceValidator)
    {
        smartmenuPaymentSettinsWorkplaceValidator.Validate(data).GetAllMessages().Each(m =>
        {
            notification.AddMessage(m.PropertyName, m.MessageText);
        });
    }

    /// <summary>
    /// Returns at once when TicketBAI is off, so none of the TicketBAI fields are checked. The
    /// conflict with Verifactu is also reported in the Verifactu check under EnableVerifactu, so
    /// enabling both gives one message on each flag.
    /// </summary>
    public static void ValidateTicketBAISettings(Notification notification, WorkplaceForEditionDTO data, IPrintTemplateRepository printTemplateRepository)
    {
        if (!data.EnableTicketBAI)
        {
            return;
        }

        if (data.EnableVerifactu)
        {
            notification.AddMessage("EnableTicketBAI", Msg.MSG_TICKET_BAI_CANNOT_BE_ENABLED_WITH_VERIFACTU.Text());
        }

        var settings = data.TicketBAISettings;

        if (string.IsNullOrEmpty(settings.FiscalName))
        {
            notification.AddMessage("TicketBAISettings.FiscalName", Msg.MSG_TICKET_BAI_FISCAL_NAME_CANNOT_BE_EMPTY.Text());
        }

        // An empty CIF fails before the Spanish ID check runs, so the validator only ever receives
        // a non-empty value.
        if (string.IsNullOrEmpty(settings.Cif) || !SpanishIdValidator.IsValidSpanishId(settings.Cif))
        {
            notification.AddMessage("TicketBAISettings.Cif", Msg.MSG_TICKET_BAI_INVALID_CIF.Text());
        }

        // A certificate needs both a file name and non-empty data. Both failures are reported on
        // the file name field.
        if (string.IsNullOrEmpty(settings.CertFile.FileName) || settings.CertFile.Data.Length == 0)
        {
            notification.AddMessage("TicketBAISettings.CertFile.FileName", Msg.MSG_TICKET_BAI_CERT_FILE_CANNOT_BE_EMPTY.Text());
        }

        // The main epigraph is only required while CertType has its default value.
        if (string.IsNullOrEmpty(settings.Epigraph) && settings.CertType == default)
        {
            notification.AddMessage("TicketBAISettings.Epigraph", Msg.MSG_TICKET_BAI_EPIGRAPH_CANNOT_BE_EMPTY.Text());
        }                

        // Under the General tax regime a surcharge category must be selected.
        if (settings.TaxRegime == Common.Restaurant.TicketBAITaxRegime.General && settings.SurchargeCategory.Id == default)
        {
            notification.AddMessage("TicketBAISettings.SurchargeCategory", Msg.MSG_TICKET_BAI_SURCHARGE_CATEGORY_CANNOT_BE_EMPTY.Text());
        }

        // These epigraph rules apply only to the Vizcaya region with the default certificate type.
        // All their messages are attached to the Epigraph field.
        if (settings.FiscalRegion == Common.Restaurant.TicketBAIFiscalRegion.Vizcaya && settings.CertType == default)
        {
            // The main epigraph may not appear again among the additional ones.
            if (settings.AdditionalEpigraphs.Any(x => object.Equals(x.Epigraph, settings.Epigraph)))
            {
                notification.AddMessage("TicketBAISettings.Epigraph", Msg.MSG_TBAI_DUPLICATED_DEFAULT_EPIGRAPH.Text(settings.Epigraph));
            }

            // More than 9 additional epigraphs is rejected, so up to 9 is allowed.
            if (settings.AdditionalEpigraphs.Length > 9)
            {
                notification.AddMessage("TicketBAISettings.Epigraph", Msg.MSG_TBAI_MAX_EPIGRAPHS.Text());
            }

            // Finds additional epigraphs that appear more than once. For example ["A","B","A"]
            // gives the group A with a count of 2, and the message lists "A".
            var duplicatedEpigraphs = settings.AdditionalEpigraphs
                                            .GroupBy(x => x.Epigraph)
                                            .Where(x => x.Count() > 1)
                                            .Select(x => x.Key)
                                            .ToArray();

            if (duplicatedEpigraphs.Any())
            {
                notification.AddMessage("TicketBAISettings.Epigraph", Msg.MSG_TBAI_DUPLICATED_EPIGRAPHS.Text(String.Join(",", duplicatedEpigraphs)));
            }
            
            // Runs the same duplicate check on category names, so two additional epigraphs may not
            // share a category.
            var duplicatedEpigraphsCategories = settings.AdditionalEpigraphs
                                            .GroupBy(x => x.Category.Name)
                                            .Where(x => x.Count() > 1)
                                            .Select(x => x.Key)
                                            .ToArray();

            if (duplicatedEpigraphsCategories.Any())
            {
                notification.AddMessage("TicketBAISettings.Epigraph", Msg.MSG_TBAI_DUPLICATED_EPIGRAPH_CATEGORIES.Text(String.Join(",", duplicatedEpigraphsCategories)));
            }
        }

        // When no download template is selected the template check is skipped, and any messages
        // already added stay in place.
        if (data.SmartMenuPaymentSettings.DownloadTemplate.Id == default)
        {
            return;
        }

        var template = printTemplateRepository.FindById<RdlTemplate>(data.SmartMenuPaymentSettings.DownloadTemplate.Id);

        // && binds tighter than ||, so the template passes only if the header alone, or the footer
        // alone, holds both QrTicketBAI and IdTicketBAI. With one placeholder in the header and
        // the other in the footer, the check fails. A template that cannot be found also fails.
        if (template is null || !(template.Header.Content.Contains("QrTicketBAI") && template.Header.Content.Contains("IdTicketBAI")
                                     || template.Footer.Content.Contains("QrTicketBAI") && template.Footer.Content.Contains("IdTicketBAI")))
        {
            notification.AddMessage("SmartMenuPaymentSettings.DownloadTemplate", Msg.MSG_SMARTMENU_SETTINGS_DOWNLOAD_TEMPLATE_MUST_HAVE_QR_TICKET_BAI.Text());
        }
    }

    public static void ValidateVerifactuSettings(Notification notification, WorkplaceForEditionDTO data, IPrintTemplateRepository printTemplateRepository)
    {
        if (!data.EnableVerifactu)
        {
            return;
        }

        if (data.EnableTicketBAI)
        {
            notification.AddMessage("EnableVerifactu", Msg.MSG_VERIFACTU_CANNOT_BE_ENABLED_WITH_TICKET_BAI.Text());
        }

        // Only a null SifSettings is rejected. Its contents are not inspected here.
        if (data.SifSettings == null)
        {
            notification.AddMessage("SifSettings", Msg.MSG_VERIFACTU_SIF_SETTINGS_CANNOT_BE_EMPTY.Text());
        }

        // With no download template selected, the QR check below does not apply.
        if (data.SmartMenuPaymentSettings.DownloadTemplate.Id == default)
        {
            return;
        }

        var template = printTemplateRepository.FindById<RdlTemplate>(data.SmartMenuPaymentSettings.DownloadTemplate.Id);

        // Unlike the TicketBAI check, a template that cannot be found adds no message. A message
        // is added only when a found template has no QrVerifactu in either its header or its
        // footer.
        if (template is not null && !template.Footer.Content.Contains("QrVerifactu") && !template.Header.Content.Contains("QrVerifactu"))
        {
            // The same problem is reported on both the flag and the template field, so both fields
            // show it.
            notification.AddMessage("EnableVerifactu", Msg.MSG_VERIFACTU_MUST_HAVE_SMARTMENU_DOWNLOAD_TEMPLATE_WITH_QR.Text());
            notification.AddMessage("SmartMenuPaymentSettings.DownloadTemplate", Msg.MSG_SMARTMENU_SETTINGS_DOWNLOAD_TEMPLATE_MUST_HAVE_QR_VERIFACTU.Text());
        }
    }

    public static void ValidateTipSettings(Notification notification, WorkplaceForEditionDTO data)
    {
        // Fixed mode needs a percentage strictly above zero.
        if (data.TipSettingsMode == Common.Restaurant.TipSettingsMode.Fixed && data.FixedTipSettings.TipPercentage <= 0)
        {
            notification.AddMessage("FixedTipSettings.TipPercentage", Msg.MSG_FIXED_TIP_RATE_MUST_BE_GREATER_THAN_ZERO.Text());
        }

        // Suggested mode passes if any one of the five rates is positive. For example rates 0, 0,
        // 5, 0, 0 pass. The message is attached to the first rate field whichever rate is at
        // fault.
        if (data.TipSettingsMode == Common.Restaurant.TipSettingsMode.Suggested
            && data.SuggestedTipSettings.Tip1Percentage <= 0
            && data.SuggestedTipSettings.Tip2Percentage <= 0
            && data.SuggestedTipSettings.Tip3Percentage <= 0
            && data.SuggestedTipSettings.Tip4Percentage <= 0
            && data.SuggestedTipSettings.Tip5Percentage <= 0)
        {
            notification.AddMessage("SuggestedTipSettings.TipRate1", Msg.MSG_AT_LEAST_ONE_SUGGESTED_TIP_RATE_MUST_BE_CONFIGURED.Text());
        }
    }

    public static void ValidateMyAgoraSettings(Notification notification, WorkplaceForEditionDTO data)
    {
        // An enabled integration needs at least one selected account. This message is a literal
        // string rather than a localized resource.
        if (data.MyAgoraEnabled && data.SelectedMyAgoraAccounts.Length == 0)
        {
            notification.AddMessage("SelectedMyAgoraAccounts", "Debe seleccionar al menos una cuenta.");
        }
    }

    /// <summary>
    /// Starts from a fresh notification on every call and returns it even when no message was
    /// added, so callers must inspect its messages. The POS series are always required, but the web
    /// admin series are only required when documents can be created in web admin.
    /// </summary>
    public Notification Validate(WorkplaceForEditionDTO data)
    {
        var notification = new Notification();

        ValidateTipSettings(notification, data);

        ValidateSerie(notification, "SelectedBasicInvoiceSerie", DocumentType.BasicInvoice, data.SelectedBasicInvoiceSerie);
        ValidateSerie(notification, "SelectedStandardInvoiceSerie", DocumentType.StandardInvoice, data.SelectedStandardInvoiceSerie);
        ValidateSerie(notification, "SelectedDeliveryNoteSerie", DocumentType.DeliveryNote, data.SelectedDeliveryNoteSerie);
        ValidateSerie(notification, "SelectedSalesOrderSerie", DocumentType.SalesOrder, data.SelectedSalesOrderSerie);
        ValidateSerie(notification, "SelectedBasicRefundSerie", DocumentType.BasicRefund, data.SelectedBasicRefundSerie);
        ValidateSerie(notification, "SelectedStandardRefundSerie", DocumentType.StandardRefund, data.SelectedStandardRefundSerie);

        if (data.CanCreateDocumentsInWebAdmin)
        {
            ValidateSerie(notification, "WebBasicInvoiceSerie", DocumentType.BasicInvoice, data.WebBasicInvoiceSerie);
            ValidateSerie(notification, "WebStandardInvoiceSerie", DocumentType.StandardInvoice, data.WebStandardInvoiceSerie);
            ValidateSerie(notification, "WebDeliveryNoteSerie", DocumentType.DeliveryNote, data.WebDeliveryNoteSerie);
            ValidateSerie(notification, "WebBasicRefundSerie", DocumentType.BasicRefund, data.WebBasicRefundSerie);
            ValidateSerie(notification, "WebStandardRefundSerie", DocumentType.StandardRefund, data.WebStandardRefundSerie);
            ValidateSerie(notification, "WebSalesOrderSerie", DocumentType.SalesOrder, data.WebSalesOrderSerie);
        }

        // Runs after the single series checks, so an unselected pair can carry both a "must
        // select" message and a "must differ" message.
        ValidatePosAndWebSeries(notification, data);
        ValidateGStock(notification, data);
        ValidateTablePayment(notification, data);
        ValidateSmartMenuPaymentSettings(notification, data, smartmenuPaymentSettinsWorkplaceValidator);
        ValidateServiceCharge(notification, data);
        ValidateTicketBAISettings(notification, data, printTemplateRepository);
        ValidateVerifactuSettings(notification, data, printTemplateRepository);
        ValidateMyAgoraSettings(notification, data);

        return notification;
    }

    /// <summary>
    /// A null series and a series with a default Id both count as not selected. The message
    /// includes the document type's description.
    /// </summary>
    private static void ValidateSerie(Notification notification, string property, DocumentType type, SerieInListDTO selectedSerie)
    {
        if (selectedSerie == null || selectedSerie.Id == default)
        {
            notification.AddMessage(property, Msg.MSG_MUST_SELECT_SERIE.Text(type.GetDescription()));
        }
    }

    /// <summary>
    /// Requires each POS series to differ from its web admin counterpart. The check is skipped when
    /// either create-new-series flag is set, or when web admin cannot create documents.
    /// </summary>
    private static void ValidatePosAndWebSeries(Notification notification, WorkplaceForEditionDTO data)
    {
        if (data.CreateNewPosSeries || data.CreateNewWebAdminSeries)
        {
            return;
        }

        if (!data.CanCreateDocumentsInWebAdmin)
        {
            return;
        }

        // Ids are compared through ?., so two unselected series (null == null) also count as
        // equal. If POS and web both use Id 7, both fields get the message.
        if (data.SelectedBasicInvoiceSerie?.Id == data.WebBasicInvoiceSerie?.Id)
        {
            notification.AddMessage("SelectedBasicInvoiceSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebBasicInvoiceSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }

        if (data.SelectedBasicRefundSerie?.Id == data.WebBasicRefundSerie?.Id)
        {
            notification.AddMessage("SelectedBasicRefundSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebBasicRefundSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }

        if (data.SelectedDeliveryNoteSerie?.Id == data.WebDeliveryNoteSerie?.Id)
        {
            notification.AddMessage("SelectedDeliveryNoteSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebDeliveryNoteSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }

        if (data.SelectedStandardInvoiceSerie?.Id == data.WebStandardInvoiceSerie?.Id)
        {
            notification.AddMessage("SelectedStandardInvoiceSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebStandardInvoiceSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }

        if (data.SelectedStandardRefundSerie?.Id == data.WebStandardRefundSerie?.Id)
        {
            notification.AddMessage("SelectedStandardRefundSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebStandardRefundSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }

        // Sales orders follow the same rule, and a matching pair marks both fields.
        if (data.SelectedSalesOrderSerie?.Id == data.WebSalesOrderSerie?.Id)
        {
            notification.AddMessage("SelectedSalesOrderSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
            notification.AddMessage("WebSalesOrderSerie", Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE.Text());
        }
    }
}
