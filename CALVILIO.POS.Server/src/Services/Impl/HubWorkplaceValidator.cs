/*
 * Checks a workplace edit request and returns a Notification holding one message per problem,
 * keyed by the form's property name. Validate loads every other stored workplace once and hands
 * that list to the checks that need it, which look for clashes of name, connection token and
 * document series with those workplaces and with the request's own selections. A failing check
 * never stops the later ones, so one call can report many problems. Shared rules such as tips,
 * service charge and fiscal settings go to the static WorkplaceValidator helpers.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

#endregion

namespace CALVILIO.POS.Server.Services.Impl
{
   /// <summary>
   /// Uses the workplace repository for clash checks and passes the smart menu payment validator
   /// and print template repository through to the shared helpers.
   /// </summary>
   public class HubWorkplaceValidator : IWorkplaceValidator
   {
      private readonly IWorkplaceRepository workplaceRepository;
      private readonly ISmartMenuPaymentSettingsWorkplaceValidator smartMenuPaymentSettingsWorkplaceValidator;
      private readonly IPrintTemplateRepository printTemplateRepository;

      public HubWorkplaceValidator(IWorkplaceRepository workplaceRepository, ISmartMenuPaymentSettingsWorkplaceValidator smartMenuPaymentSettingsWorkplaceValidator, IPrintTemplateRepository printTemplateRepository)
      {
         this.workplaceRepository = workplaceRepository;
         this.smartMenuPaymentSettingsWorkplaceValidator = smartMenuPaymentSettingsWorkplaceValidator;
         this.printTemplateRepository = printTemplateRepository;
      }

      public Notification Validate(WorkplaceForEditionDTO data)
      {
         var notification = new Notification();
         // Excludes the record with the same Id, so an edited workplace is not reported as
         // clashing with its own stored name, token or series.
         var otherWorkplaces = workplaceRepository.FindAll().Where(x => x.Id != data.Id).ToArray();

         // The duplicate check runs only when a name is present, so Name gets at most one message
         // from this pair.
         if (data.Name.IsNullOrEmpty())
            notification.AddMessage("Name", Localize.Text(Msg.MSG_WORKPLACE_NAME_CANNOT_BE_EMPTY));
         else if (NameIsDuplicated(data, otherWorkplaces))
            notification.AddMessage("Name", Localize.Text(Msg.MSG_WORKPLACE_NAME_CANNOT_BE_DUPLICATED));

         // Same pattern as the name: an empty token gets the empty message, and only a non-empty
         // token is compared with other workplaces.
         if (data.ConnectionToken.IsNullOrEmpty())
            notification.AddMessage("ConnectionToken", Localize.Text(Msg.MSG_WORKPLACE_CONNECTION_TOKEN_CANNOT_BE_EMPTY));
         else if (TokenIsDuplicated(data, otherWorkplaces))
            notification.AddMessage("ConnectionToken", Localize.Text(Msg.MSG_WORKPLACE_CONNECTION_TOKEN_MUST_BE_UNIQUE));

         WorkplaceValidator.ValidateTipSettings(notification, data);

         // A template that is missing or has Id 0 counts as not selected.
         if (data.KitchenPrintTemplate == null || data.KitchenPrintTemplate.Id == 0)
            notification.AddMessage("KitchenPrintTemplate", Localize.Text(Msg.MSG_WORKPLACE_KITCHEN_PRINT_TEMPLATE_MUS_BE_SELECTED));
               
         // When new POS series are to be created, the six existing-series selections are neither
         // required nor checked for clashes.
         if (data.CreateNewPosSeries == false)
         {
            ValidateSerie(notification, "SelectedBasicInvoiceSerie", DocumentType.BasicInvoice, data.SelectedBasicInvoiceSerie, otherWorkplaces, w => w.GetAllSeries());            
            ValidateSerie(notification, "SelectedStandardInvoiceSerie", DocumentType.StandardInvoice, data.SelectedStandardInvoiceSerie, otherWorkplaces, w => w.GetAllSeries());            
            ValidateSerie(notification, "SelectedDeliveryNoteSerie", DocumentType.DeliveryNote, data.SelectedDeliveryNoteSerie, otherWorkplaces, w => w.GetAllSeries());            
            ValidateSerie(notification, "SelectedSalesOrderSerie", DocumentType.SalesOrder, data.SelectedSalesOrderSerie, otherWorkplaces, w => w.GetAllSeries());            
            ValidateSerie(notification, "SelectedBasicRefundSerie", DocumentType.BasicRefund, data.SelectedBasicRefundSerie, otherWorkplaces, w => w.GetAllSeries());            
            ValidateSerie(notification, "SelectedStandardRefundSerie", DocumentType.StandardRefund, data.SelectedStandardRefundSerie, otherWorkplaces, w => w.GetAllSeries());            
         }

         // Checked only if web admin documents are enabled and existing series are being chosen;
         // each other workplace's web admin provider series are removed before comparing, so only
         // its remaining series count as a clash.
         if (data.CreateNewWebAdminSeries == false && data.CanCreateDocumentsInWebAdmin)
         {
            ValidateSerie(notification, "WebBasicInvoiceSerie", DocumentType.BasicInvoice, data.WebBasicInvoiceSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
            ValidateSerie(notification, "WebStandardInvoiceSerie", DocumentType.StandardInvoice, data.WebStandardInvoiceSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
            ValidateSerie(notification, "WebDeliveryNoteSerie", DocumentType.DeliveryNote, data.WebDeliveryNoteSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
            ValidateSerie(notification, "WebSalesOrderSerie", DocumentType.SalesOrder, data.WebSalesOrderSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
            ValidateSerie(notification, "WebBasicRefundSerie", DocumentType.BasicRefund, data.WebBasicRefundSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
            ValidateSerie(notification, "WebStandardRefundSerie", DocumentType.StandardRefund, data.WebStandardRefundSerie, otherWorkplaces, w => w.GetAllSeries().Except(w.GetWebAdminSerieProvider().GetAll()));
         }

         // Compares the POS and web selections of this same request, adding messages next to the
         // per-field ones.
         ValidatePosAndWebSeries(notification, data);
         ValidateAdditionalSeries(notification, data, otherWorkplaces);
         WorkplaceValidator.ValidateGStock(notification, data);
         WorkplaceValidator.ValidateTablePayment(notification, data);
         WorkplaceValidator.ValidateServiceCharge(notification, data);
         WorkplaceValidator.ValidateSmartMenuPaymentSettings(notification, data, smartMenuPaymentSettingsWorkplaceValidator);
         WorkplaceValidator.ValidateTicketBAISettings(notification, data, printTemplateRepository);
         WorkplaceValidator.ValidateVerifactuSettings(notification, data, printTemplateRepository);

         WorkplaceValidator.ValidateMyAgoraSettings(notification, data);

         return notification;
      }

      private bool TokenIsDuplicated(WorkplaceForEditionDTO data, IEnumerable<Workplace> otherWorkplaces)
      {
         // Trimmed, case-insensitive match, so " abc " equals "ABC"; a token of only spaces trims
         // to empty and never counts as duplicated.
         return otherWorkplaces.Any(x => !string.IsNullOrEmpty(data.ConnectionToken.Trim())
                                         && string.Equals(x.ConnectionToken.Trim(), data.ConnectionToken.Trim(), StringComparison.InvariantCultureIgnoreCase));
      }

      private bool NameIsDuplicated(WorkplaceForEditionDTO data, IEnumerable<Workplace> otherWorkplaces)
      {
         // Also trimmed and case-insensitive, so "Bar " clashes with "bar".
         return otherWorkplaces.Any(x => string.Equals(x.Name.Trim(), data.Name.Trim(), StringComparison.InvariantCultureIgnoreCase));
      }

      /// <summary>
      /// Shared by the POS and web checks; getSeries decides which series of each other workplace
      /// count as taken.
      /// </summary>
      private static void ValidateSerie(Notification notification, string propertyName, DocumentType type, SerieInListDTO selectedSerie, IEnumerable<Workplace> otherWorkplaces, Func<Workplace, IEnumerable<Serie>> getSeries)
      {
         // A null selection or Id 0 means nothing was chosen; the message names the document type
         // and the clash search is skipped.
         if (selectedSerie == null || selectedSerie.Id == 0)
         {
            notification.AddMessage(propertyName, Localize.Text(Msg.MSG_MUST_SELECT_SERIE, type.GetDescription()));
            return;
         }

         // Null series are skipped and matching is by Id only.
         var workplaces = otherWorkplaces.Where(w => getSeries(w).Where(x => x != null).Select(x => x.Id).Contains(selectedSerie.Id)).ToArray();

         // One message per workplace holding the serie, so a serie used by two other workplaces
         // yields two messages on the same property.
         if (workplaces.Any())
            workplaces.ToList().ForEach(workplace => notification.AddMessage(propertyName, Localize.Text(Msg.MSG_SERIE_ALREADY_ASSIGNED_BY_WORKPLACE, type.GetDescription(), workplace.Name)));
      }

      private static void ValidatePosAndWebSeries(Notification notification, WorkplaceForEditionDTO data)
      {
         // Together these guards limit the comparison to requests that choose existing series on
         // both sides with web documents enabled.
         if (data.CreateNewPosSeries || data.CreateNewWebAdminSeries)
            return;

         if (!data.CanCreateDocumentsInWebAdmin)
            return;

         // Each of the six document types repeats this rule: equal Ids on the POS and web
         // selection add the same message to both properties so the form flags both fields, and a
         // null on either side skips the pair.
         if (data.SelectedBasicInvoiceSerie != null && data.WebBasicInvoiceSerie != null && data.SelectedBasicInvoiceSerie.Id == data.WebBasicInvoiceSerie.Id)
         {
            notification.AddMessage("SelectedBasicInvoiceSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebBasicInvoiceSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }

         if (data.SelectedBasicRefundSerie != null && data.WebBasicRefundSerie != null && data.SelectedBasicRefundSerie.Id == data.WebBasicRefundSerie.Id)
         {
            notification.AddMessage("SelectedBasicRefundSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebBasicRefundSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }

         if (data.SelectedDeliveryNoteSerie != null && data.WebDeliveryNoteSerie != null && data.SelectedDeliveryNoteSerie.Id == data.WebDeliveryNoteSerie.Id)
         {
            notification.AddMessage("SelectedDeliveryNoteSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebDeliveryNoteSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }

         if (data.SelectedStandardInvoiceSerie != null && data.WebStandardInvoiceSerie != null && data.SelectedStandardInvoiceSerie.Id == data.WebStandardInvoiceSerie.Id)
         {
            notification.AddMessage("SelectedStandardInvoiceSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebStandardInvoiceSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }

         if (data.SelectedStandardRefundSerie != null && data.WebStandardRefundSerie != null && data.SelectedStandardRefundSerie.Id == data.WebStandardRefundSerie.Id)
         {
            notification.AddMessage("SelectedStandardRefundSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebStandardRefundSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }

         if (data.SelectedSalesOrderSerie != null && data.WebSalesOrderSerie != null && data.SelectedSalesOrderSerie.Id == data.WebSalesOrderSerie.Id)
         {
            notification.AddMessage("SelectedSalesOrderSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
            notification.AddMessage("WebSalesOrderSerie", Localize.Text(Msg.MSG_MUST_SELECT_DIFFERENT_POS_AND_WEB_SERIE));
         }
      }

      private void ValidateAdditionalSeries(Notification notification, WorkplaceForEditionDTO data, IEnumerable<Workplace> otherWorkplaces)
      {
         // Reflection gathers every public property of the request's runtime type whose type is
         // SerieInListDTO or derived from it, covering POS and web selections whether or not new
         // series are being created; unset ones (null or Id 0) are dropped.
         var ownSeries = data.GetType().GetProperties().Where(x => typeof(SerieInListDTO).IsAssignableFrom(x.PropertyType)).Select(x => x.GetValue(data, null)).Cast<SerieInListDTO>().Where(x => x != null && x.Id != 0).ToArray();
         // An additional serie whose Id matches one of those selections is reported as already
         // used by this workplace, once per matching entry.
         var ownDuplicatedSeries = data.AdditionalSeries.Where(serie => ownSeries.Select(x => x.Id).Contains(serie.Id)).ToArray();
         if (ownDuplicatedSeries.Any())
         {
            ownDuplicatedSeries.ToList().ForEach(serie => notification.AddMessage("AdditionalSeries", Localize.Text(Msg.MSG_SERIE_ALREADY_ASSIGNED_IN_THIS_WORKPLACE, serie.Name)));
         }

         // Each other workplace's full series set is compared by Id, giving one message per
         // clashing additional serie per workplace.
         otherWorkplaces.ToList().ForEach(workplace =>
         {
	         var workplaceSeries = workplace.GetAllSeries();
	         var duplicatedSeries = data.AdditionalSeries.Where(serie => workplaceSeries.Select(x => x.Id).Contains(serie.Id)).ToArray();
	         if (duplicatedSeries.Any())
		         duplicatedSeries.ToList().ForEach(serie => notification.AddMessage("AdditionalSeries", Localize.Text(Msg.MSG_SERIE_ALREADY_ASSIGNED_BY_WORKPLACE, serie.Name, workplace.Name)));
         });
      }
   }
}
