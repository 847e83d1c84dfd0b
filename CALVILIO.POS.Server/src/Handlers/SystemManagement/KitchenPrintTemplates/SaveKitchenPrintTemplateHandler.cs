/*
 * Creates or updates a kitchen print template from an edit DTO inside an explicit transaction.
 * Handle builds the entity with GetPrintTemplate, saves it, registers a KitchenPrintTemplate_Save
 * audit event with the template details, and commits. The response is created only after the using
 * block ends. No checks are made here; the name and margin rules are in
 * ValidateKitchenPrintTemplateHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class SaveKitchenPrintTemplateHandler : AbstractMessageHandler<SaveKitchenPrintTemplateRequest>
    {
        #region Private Fields

        private readonly IAuditEventDAO auditory;
        private readonly ILanguageNameConverter converter;
        private readonly IKitchenPrintTemplateRepository repository;

        #endregion

        #region Public Methods & Operators

        public SaveKitchenPrintTemplateHandler(IKitchenPrintTemplateRepository repository, IAuditEventDAO auditory, ILanguageNameConverter converter)
        {
            this.repository = repository;
            this.converter = converter;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SaveKitchenPrintTemplateRequest message)
        {
            // Save and audit share this transaction, and Commit is the last step, so an exception
            // from either leaves Commit uncalled.
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                KitchenPrintTemplate printTemplate = GetPrintTemplate(message.Data);
                repository.Save(printTemplate);

                auditory.Register(Services.Audit.Event(AuditEventType.KitchenPrintTemplate_Save, message)
                    .Text(Res.Msg.MSG_KITCHEN_PRINT_TEMPLATE_PARAMS_UPDATED)
                    .Details(Services.Audit.Details(printTemplate)));

                tx.Commit();
            }

            return new SaveKitchenPrintTemplateResponse();
        }

        private KitchenPrintTemplate GetPrintTemplate(KitchenPrintTemplateForEditionDTO data)
        {
            // Id 0 builds a new template; otherwise the stored one is loaded and every field below
            // is overwritten with the DTO's value, the name included exactly as sent.
            var printTemplate = data.Id == 0
                ? new KitchenPrintTemplate()
                : repository.FindById(data.Id);

            printTemplate.Name = data.Name;
            printTemplate.ShowOrderId = data.ShowOrderId;
            printTemplate.ShowPLUCodes = data.ShowPLUCodes;
            printTemplate.SortProductsByFamily = data.SortProductsByFamily;
            // The DTO carries a language value that the converter turns into the code stored on
            // the template.
            printTemplate.LanguageCode = converter.GetCode(data.Language);
            printTemplate.LineMode = data.LineMode;
            printTemplate.Width = data.Width;
            printTemplate.FontSize = data.FontSize;
            printTemplate.SplitMode = data.SplitMode;
            printTemplate.TopMargin = data.TopMargin;
            printTemplate.BottomMargin = data.BottomMargin;
            return printTemplate;
        }

        #endregion
    }
}
