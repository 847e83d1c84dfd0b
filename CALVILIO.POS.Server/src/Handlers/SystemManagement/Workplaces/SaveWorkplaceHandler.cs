/*
 * Creates or updates a workplace from an edition DTO and reports success with an empty response.
 * The handler loads the stored workplace or starts a new one, copies the settings across, resolves
 * each referenced entity by id, saves the workplace and records an audit event. Document series
 * are assigned before the save. Series created in this request are renamed after the save, using
 * the workplace id, with session flushes between the steps. A new workplace also gets training
 * series and its hub, hub-client and update records. Last, an empty linked machine id in the
 * request unlinks the workplace from its machine and audits that.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

using AuditEvent = CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces {
    using Vat = CALVILIO.POS.Domain.Accounting.Vat;
    using Address = CALVILIO.POS.Common.Restaurant.Address;

    /// <summary>
    /// Each request is processed through Process. The repositories are used only to resolve ids
    /// from the DTO and to add companion records, and the workplace itself is written through
    /// workplaceRepository.
    /// </summary>
    public class SaveWorkplaceHandler : AutoCommitMessageHandler<SaveWorkplaceRequest> {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISerieRepository serieRepository;
        private readonly IVatRepository vatRepository;
        private readonly IKitchenPrintTemplateRepository kitchenTemplateRepository;
        private readonly IHubCommsRepository hubCommsRepository;
        private readonly IMapper<AddressDTO, Address> addressMapper;
        /// <summary>
        /// Audit sink. It receives one event for every save, plus a second event whenever a machine
        /// is unlinked.
        /// </summary>
        private readonly IAuditEventDAO auditory;
        private readonly IHubClientCommsRepository hubClientCommsRepository;
        private readonly IWorkplaceUpdateRepository updateRepository;
        private readonly IWorkplaceEmailSettingsRepository workplaceEmailSettingsRepository;
        private readonly ISettingsFileRepository settingsFileRepository;
        private readonly IEmailAccountRepository accountRepository;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly CALVILIO.POS.Common.Localization.ILanguageNameConverter converter;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly ISifSettingsRepository sifSettingsRepository;
        private readonly IVerifactuDataRepository verifactuDataRepository;
        private readonly IMyAgoraAccountRepository myAgoraAccountRepository;

        public SaveWorkplaceHandler(IWorkplaceRepository workplaceRepository,
                                    IAuditEventDAO auditory,
                                    ISerieRepository serieRepository,
                                    IVatRepository vatRepository,
                                    IMapper<AddressDTO, Address> addressMapper,
                                    IKitchenPrintTemplateRepository kitchenTemplateRepository,
                                    IHubCommsRepository hubCommsRepository,
                                    IHubClientCommsRepository hubClientCommsRepository,
                                    IWorkplaceUpdateRepository updateRepository,
                                    IWorkplaceEmailSettingsRepository workplaceEmailSettingsRepository,
                                    ISettingsFileRepository settingsFileRepository,
                                    IEmailAccountRepository accountRepository,
                                    IPosGroupRepository posGroupRepository,
                                    ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository,
                                    ICategoryRepository categoryRepository,
                                    ILanguageNameConverter converter,
                                    IPrintTemplateRepository templateRepository,
                                    ISifSettingsRepository sifSettingsRepository,
                                    IVerifactuDataRepository verifactuDataRepository,
                                    IMyAgoraAccountRepository myAgoraAccountRepository) {
            this.workplaceRepository = workplaceRepository;
            this.auditory = auditory;
            this.serieRepository = serieRepository;
            this.vatRepository = vatRepository;
            this.addressMapper = addressMapper;
            this.kitchenTemplateRepository = kitchenTemplateRepository;
            this.hubCommsRepository = hubCommsRepository;
            this.updateRepository = updateRepository;
            this.workplaceEmailSettingsRepository = workplaceEmailSettingsRepository;
            this.settingsFileRepository = settingsFileRepository;
            this.accountRepository = accountRepository;
            this.posGroupRepository = posGroupRepository;
            this.smartMenuOrderSettingsRepository = smartMenuOrderSettingsRepository;
            this.categoryRepository = categoryRepository;
            this.converter = converter;
            this.templateRepository = templateRepository;
            this.sifSettingsRepository = sifSettingsRepository;
            this.verifactuDataRepository = verifactuDataRepository;
            this.myAgoraAccountRepository = myAgoraAccountRepository;
            this.hubClientCommsRepository = hubClientCommsRepository;
        }

        /// <summary>
        /// Saves first so that the audit text and details describe the workplace as it now stands.
        /// The machine unlink check runs after the save, so it reads the hub record of an existing
        /// workplace or of the one just created.
        /// </summary>
        protected override AbstractMessage Process(SaveWorkplaceRequest request) {
            var workplace = SaveWorkplace(request.Data);

            auditory.Register(AuditEvent.Event(AuditEventType.Workplace_Save, request)
                .Text(Msg.MSG_WORKPLACE_UPDATED, AuditEvent.String(workplace))
                .Details(AuditEvent.Details(workplace)));

            // Only the exact empty string in the request means "unlink". A null or non-empty value
            // leaves the link as it is.
            ResetLinkedMachineIdIfNeeded(request, workplace, request.Data.LinkedMachineId);

            return new SaveWorkplaceResponse();
        }

        /// <summary>
        /// Example: the request carries "" and the stored hub record holds a machine id. The record
        /// is unlinked and the old id goes into the audit text. A request carrying any non-empty id
        /// returns at once.
        /// </summary>
        private void ResetLinkedMachineIdIfNeeded(SaveWorkplaceRequest request, Workplace workplace,
            string linkedMachineId) {
            if (linkedMachineId != string.Empty) {
                return;
            }

            var hubComms = hubCommsRepository.FindByWorkplace(workplace);

            if (hubComms.LinkedMachineId != string.Empty) {
                // The id is captured before Unlink so that the audit message can still name the
                // machine that was detached.
                var previouslyLinkedMachineId = hubComms.LinkedMachineId;
                hubComms.Unlink();

                auditory.Register(
                    AuditEvent.Event(AuditEventType.Workplace_UnlinkFromMachine, request).Text(
                        Msg.MSG_WORKPLACE_UNLINKED_FROM_MACHINE_ID, AuditEvent.String(workplace),
                        previouslyLinkedMachineId));
            }
        }

        private Workplace SaveWorkplace(WorkplaceForEditionDTO data) {
            // An id that is not found yields a fresh Workplace. The isNewWorkplace check below
            // treats it as new only while its Id is 0, and that flag drives the creation of
            // training series and companion records.
            var workplace = workplaceRepository.FindById(data.Id) ?? new Workplace();
            // A missing VAT reference or an id of 0 means "no tip tax", and no lookup is made.
            // FixedTipSettings itself is dereferenced, so it must be present in the DTO.
            var tipTax = data.FixedTipSettings.TipTax == null || data.FixedTipSettings.TipTax.Id == 0
                ? null : vatRepository.FindById(data.FixedTipSettings.TipTax.Id);
            var serviceChargeVat = data.ServiceChargeVat == null || data.ServiceChargeVat.Id == 0
                ? null : vatRepository.FindById(data.ServiceChargeVat.Id);
            var isNewWorkplace = workplace.Id == 0;

            // Loads every series and filters in memory by the ids in the request. Ids with no
            // stored series are dropped silently, and an id repeated in the request still matches
            // its series only once.
            var additionalSeries = serieRepository.FindAll()
                                                  .Where(
                                                      x =>
                                                      x.Id.IsIn(
                                                          data.AdditionalSeries.Select(s => s.Id)
                                                              .ToArray())).ToArray();

            // Same in-memory filter, applied to print templates. An empty list in the request
            // leaves the workplace with no additional templates.
            var additionalPrintTemplates = templateRepository
                .FindAll().Where(
                    x =>
                    x.Id.IsIn(
                        data.AdditionalPrintTemplates.Select(p => p.Id)
                            .ToArray())).ToArray();

            workplace.Name = data.Name;
            workplace.Manager = data.Manager;
            workplace.Address = addressMapper.Map(data.Address);
            workplace.ConnectionToken = data.ConnectionToken;
            workplace.Web = data.Web;
            workplace.Telephone = data.Telephone;
            workplace.Email = data.Email;
            workplace.IncludeFamilySalesInSystemCloseOut = data.IncludeFamilySalesInSystemCloseOut;
            workplace.IncludeProductSalesInSystemCloseOut = data.IncludeProductSalesInSystemCloseOut;
            workplace.IncludeUserSalesInSystemCloseOut = data.IncludeUserSalesInSystemCloseOut;
            workplace.IncludeTableCompanionsSummaryInSystemCloseOut = data.IncludeTableCompanionsSummary;
            workplace.IncludeInvitationsByUserInSystemCloseOut = data.IncludeInvitationsByUserInSystemCloseOut;
            workplace.IncludeSalesBySaleCenterInSystemCloseOut = data.IncludeSalesBySaleCenterInSystemCloseOut;
            workplace.IncludeCancellationsByUserInSystemCloseOut = data.IncludeCancellationsByUserInSystemCloseOut;
            workplace.IncludeProductReturnsInSystemCloseOut = data.IncludeProductReturnsInSystemCloseOut;
            workplace.IncludeUserPaymentsInSystemCloseOut = data.IncludeUserPaymentsInSystemCloseOut;
            workplace.IncludePendingOperationsInSystemCloseOut = data.IncludePendingOperationsInSystemCloseOut;
            workplace.IncludeTipsByPaymentMethodInSystemCloseOut = data.IncludeTipsByPaymentMethodInSystemCloseOut;
            workplace.IncludeDeliveryPersonsStatusInSystemCloseOut = data.IncludeDeliveryPersonsStatusInSystemCloseOut;
            workplace.IncludeDiscrepancyAmountInSystemCloseOut = data.IncludeDiscrepancyAmountInSystemCloseOut;
            workplace.PrintSystemCloseOut = data.PrintSystemCloseOut;
            workplace.EnableCommunications = data.EnableCommunications;
            workplace.UseDeliveryNoteData = data.UseDeliveryNoteData;
            // An unknown email account id falls back to EmailAccount.Null, so the property is
            // never left null. The DTO's EmailAccount must still be non-null.
            workplace.EmailAccount = accountRepository.FindById(data.EmailAccount.Id) ?? EmailAccount.Null;
            workplace.EnableGStock = data.EnableGStock;
            workplace.GStockReference = data.GStockReference;
            workplace.EnableTablePayment = data.EnableTablePayment;

            // The settings file is linked only when table payment is on and a real id (above 0) is
            // given. Any other combination clears the link, so turning table payment off also
            // drops the file.
            if (data.EnableTablePayment && data.TablePaymentSettingsFile.Id > 0) {
                workplace.TablePaymentSettingsFile =
                    settingsFileRepository.FindById(data.TablePaymentSettingsFile.Id);
            }
            else {
                workplace.TablePaymentSettingsFile = null;
            }

            workplace.AskForLineCancellationReason = data.AskForLineCancellationReason;
            workplace.WarnOnLowStock = data.WarnOnLowStock;
            workplace.CompactLinesOnSale = data.CompactLinesOnSale;
            workplace.CompletePendingPreparationsInSystemCloseOut = data.CompletePendingPreparationsInSystemCloseOut;
            workplace.AllowDownloadFromOtherVersion = data.AllowDownloadFromOtherVersion;
            workplace.CanCreateDocumentsInWebAdmin = data.CanCreateDocumentsInWebAdmin;
            // Only the time of day is kept and the date part is discarded. For example, 23:30 on
            // any date becomes a span of 23 h 30 min. A null value means auto close is off.
            workplace.AutoCloseTime = !data.EnableAutoClose ? null : new TimeSpan?(data.AutoCloseTime.TimeOfDay);

            // Tip settings depend on the selected mode. They are covered in SetTipSeetings.
            SetTipSeetings(data, workplace, tipTax);

            // The service charge settings object is rebuilt on every save. Dividing by 100 turns
            // the entered percentage into a rate, so 10 is passed as 10 / 100.
            workplace.ServiceChargeSettings = new ServiceChargeSettings(
                data.ServiceChargePercentage / 100, serviceChargeVat, data.ServiceChargeType,
                data.ServiceChargeIngoreTicketDiscounts);

            // The lookup result is assigned as it is, with no fallback for an unknown id.
            workplace.KitchenPrintTemplate =
                kitchenTemplateRepository.FindById(data.KitchenPrintTemplate.Id);

            workplace.MaxAllowedBasicInvoicePaymentAmount = data.MaxAllowedBasicInvoicePaymentAmount;

            workplace.SetAdditionalSeries(additionalSeries);
            workplace.SetAdditionalPrintTemplates(additionalPrintTemplates);
            // The language from the DTO is stored as its code through the converter, not as the
            // name received.
            workplace.DBLanguageCode = converter.GetCode(data.DBLanguage);

            // The series are assigned before the save so that the workplace is persisted already
            // pointing at them. Series created here carry placeholder names until the Rename calls
            // after the save.
            AssignPosSeriesToWorkplace(data, workplace);
            AssignWebAdminSeriesToWorkplace(data, workplace);
            AssignTrainingSeriesToWorkplace(workplace, isNewWorkplace);

            // EnableVerifactu and SifSettings are set here before the save, and they are set again
            // further down from the same data.
            UpdateVerifactuActivationSchedules(workplace, data);

            // This call must come before the Rename methods. Those methods build the series names
            // from workplace.Id, and for a new workplace that id is read only after this save and
            // a flush.
            workplaceRepository.Save(workplace);

            // Each Rename call is guarded by the same flag as the matching Assign call. Only
            // series created in this request are renamed, and series picked from existing ones
            // keep their names.
            RenamePosSeries(data, workplace);
            RenameWebAdminSeries(data, workplace);
            RenameTrainingSeries(workplace, isNewWorkplace);

            // The companion hub, hub-client and update records are added once, when the workplace
            // is created. Saving an existing workplace never adds them again.
            if (isNewWorkplace) {
                hubCommsRepository.Add(new HubComms(workplace));
                hubClientCommsRepository.Add(new HubClientComms(workplace));
                updateRepository.Add(new WorkplaceUpdate(workplace));
            }

            // Like the auto close time, these two times keep only the time of day of the DTO
            // value. They are null when their feature is disabled.
            workplace.AutoClockOutMaxHours = !data.EnableAutoClockOutMaxHours
                ? null : new TimeSpan?(data.AutoClockOutMaxHours.TimeOfDay);
            workplace.EnableSchedulePreparation = data.EnableScedulePreparation;
            workplace.SchedulePreparationTime = !data.EnableScedulePreparation
                ? null : new TimeSpan?(data.SchedulePreparationTime.TimeOfDay);

            UpdateEmailSettings(workplace, data);
            UpdateSmartMenuPaymentSettings(workplace, data.SmartMenuPaymentSettings);
            UpdateTicketBAISettings(workplace, data);
            UpdateVerifactuActivationSchedules(workplace, data);
            UpdateNewPosCustomerPosGroups(data, workplace);
            workplace.UseScalePrice = data.UseScalePrice;

            // The three send flags are ANDed with Enabled. For example, with MyAgora disabled and
            // SendPosCloseOut ticked in the request, SendPosCloseOut is stored as false.
            workplace.MyAgoraConfiguration.Enabled = data.MyAgoraEnabled;
            workplace.MyAgoraConfiguration.SendPosCloseOut = data.MyAgoraEnabled && data.MyAgoraSendPosCloseOut;
            workplace.MyAgoraConfiguration.SendSystemCloseOut = data.MyAgoraEnabled && data.MyAgoraSendSystemCloseOut;
            workplace.MyAgoraConfiguration.SendTicketPreview = data.MyAgoraEnabled && data.MyAgoraSendTicketPreview;
            UpdateMyAgoraAccounts(workplace, data.SelectedMyAgoraAccounts);

            return workplace;
        }

        /// <summary>
        /// Replaces the whole account list with the stored accounts whose ids were selected.
        /// Unknown ids are dropped, and an empty selection clears the list.
        /// </summary>
        private void UpdateMyAgoraAccounts(Workplace workplace, MyAgoraAccountInListDTO[] dto) {
            var myAgoraAccountIds = dto.Select(a => a.Id).ToArray();

            workplace.MyAgoraConfiguration.MyAgoraAccounts = myAgoraAccountRepository.FindAll()
                .Where(a => a.Id.IsIn(myAgoraAccountIds))
                .ToArray();
        }

        /// <summary>
        /// SifSettings are looked up only when Verifactu is enabled. Disabling it sets them to
        /// null. Running the method twice with the same data gives the same values.
        /// </summary>
        private void UpdateVerifactuActivationSchedules(Workplace workplace, WorkplaceForEditionDTO data) {
            workplace.EnableVerifactu = data.EnableVerifactu;
            workplace.SifSettings = data.EnableVerifactu ? sifSettingsRepository.FindById(data.SifSettings.Id) : null;
        }

        /// <summary>
        /// The modes are tested one after another. Fixed and Suggested replace the tip settings
        /// through the workplace's own setters, and None clears them. Any other mode value leaves
        /// the current tip settings untouched.
        /// </summary>
        private static void SetTipSeetings(WorkplaceForEditionDTO data, Workplace workplace, Vat tipVat) {
            if (data.TipSettingsMode == TipSettingsMode.Fixed) {
                // The percentage is turned into a rate by dividing by 100, in the same way as the
                // service charge. The tip VAT resolved earlier may be null.
                workplace.SetFixedTipSettings(
                    new FixedTipSettings(data.FixedTipSettings.TipPercentage / 100, tipVat,
                                         data.FixedTipSettings.TipType,
                                         data.FixedTipSettings.TipIgnoreTicketDiscounts));
            }
            if (data.TipSettingsMode == TipSettingsMode.Suggested) {
                // All five suggested rates are divided by 100. For example, entries of 5, 10, 15,
                // 20 and 25 are passed as those values over 100.
                workplace.SetSuggestedTipsSettings(new SuggestedTipsSettings {
                    TipRate1 = data.SuggestedTipSettings.Tip1Percentage / 100,
                    TipRate2 = data.SuggestedTipSettings.Tip2Percentage / 100,
                    TipRate3 = data.SuggestedTipSettings.Tip3Percentage / 100,
                    TipRate4 = data.SuggestedTipSettings.Tip4Percentage / 100,
                    TipRate5 = data.SuggestedTipSettings.Tip5Percentage / 100
                });
            }
            if (data.TipSettingsMode == TipSettingsMode.None) {
                workplace.ClearTipSettings();
            }
        }

        /// <summary>
        /// One lookup is made per selected group. Ids that are not found are filtered out, while an
        /// id repeated in the request produces a repeated entry. The "valid for all groups" flag is
        /// stored separately from the chosen list.
        /// </summary>
        private void UpdateNewPosCustomerPosGroups(WorkplaceForEditionDTO data, Workplace workplace) {
            var chosenPosGroups = data.NewPosCustomerValidPosGroups
                                      .Select(x => posGroupRepository.FindById(x.Id))
                                      .Where(x => x != null)
                                      .ToArray();

            workplace.NewPosCustomerValidForAllPosGroups = data.NewPosCustomerValidForAllPosGroups;
            workplace.SetNewPosCustomerValidPosGroups(chosenPosGroups);
        }

        /// <summary>
        /// When TicketBAI is disabled, an empty settings object replaces the old one, so stored
        /// certificate data and fiscal details are cleared.
        /// </summary>
        private void UpdateTicketBAISettings(Workplace workplace, WorkplaceForEditionDTO data) {
            workplace.EnableTicketBAI = data.EnableTicketBAI;
            workplace.EnableTicketBAICommunications = data.EnableTicketBAICommunications;
            
            var tbaiSettings = data.TicketBAISettings;
            // A category id of 0 means "no surcharge category", and the settings receive null.
            int? surchargeCategory = tbaiSettings.SurchargeCategory.Id != 0 ? tbaiSettings.SurchargeCategory.Id : (int?)null;
            
            workplace.TicketBAISettings = data.EnableTicketBAI
                ? new TicketBAISettings(tbaiSettings.Cif, tbaiSettings.FiscalName, tbaiSettings.CertFile.FileName,
                    tbaiSettings.CertPassword, tbaiSettings.CertFile.Data, tbaiSettings.FiscalRegion,
                    tbaiSettings.CertType, tbaiSettings.Epigraph, tbaiSettings.TaxRegime, surchargeCategory, tbaiSettings.SkipCertValidation, tbaiSettings.AcceptPaymentCriteria)

                : new TicketBAISettings();

            // Additional epigraphs are built only for the Vizcaya fiscal region, and this test
            // ignores EnableTicketBAI. Each entry pairs the category looked up by id with its
            // epigraph text. Any other region yields an empty array.
            var additionalEpigraphs = data.TicketBAISettings.FiscalRegion == TicketBAIFiscalRegion.Vizcaya
                ? data.TicketBAISettings.AdditionalEpigraphs.Select(
                    x => new AdditionalEpigraph(categoryRepository.FindById(x.Category.Id),
                        x.Epigraph)).ToArray()
                : new AdditionalEpigraph[0];

            // The epigraphs are added to whichever settings object was just built above, the full
            // one or the empty one.
            workplace.TicketBAISettings.AddAditionalEpigraph(additionalEpigraphs);
        }

        /// <summary>
        /// Each of the four order types is looked up by its own id and concrete type, and any of
        /// them may come back null. The whole settings object is rebuilt on every save.
        /// </summary>
        private void UpdateSmartMenuPaymentSettings(Workplace workplace, SmartMenuPaymentSettingsDTO settings) {
            var scanAndPaySettings =
                smartMenuOrderSettingsRepository.FindById<ScanAndPaySettings>(settings.ScanAndPaySettings.Id);
            var deliveryAndPaySettings =
                smartMenuOrderSettingsRepository.FindById<DeliverySettings>(settings.DeliverySettings.Id);
            var takeAwaySettings =
                smartMenuOrderSettingsRepository.FindById<TakeAwaySettings>(settings.TakeAwaySettings.Id);
            var tableOrderSettings =
                smartMenuOrderSettingsRepository.FindById<TableOrderSettings>(settings.TableOrderSettings.Id);
            var paymentPlatformSettings = GetPlatformSettings(settings);
            // A download template is kept only if scan-and-pay or table-order settings were found.
            // For example, if only delivery settings exist, the template id is stored as null even
            // when the request carries one.
            var downloadTemplateNeeded = scanAndPaySettings != null || tableOrderSettings != null;

            workplace.SmartMenuPaymentSettings = new SmartMenuPaymentSettings(
                paymentPlatformSettings, scanAndPaySettings, tableOrderSettings, deliveryAndPaySettings,
                takeAwaySettings, !downloadTemplateNeeded ? null : new int?(settings.DownloadTemplate.Id));
        }

        /// <summary>
        /// Returns the one configured payment platform, or null when neither is filled in.
        /// </summary>
        private IPaymentPlatformSettings GetPlatformSettings(SmartMenuPaymentSettingsDTO settings) {
            var adyenSettings = settings.AdyenSettings;
            var uPaySettings = settings.UPaySettings;

            // The contract check fails when both the Adyen and the UPay settings are non-empty. At
            // most one platform may be configured.
            Check.Require(adyenSettings.IsEmpty() || uPaySettings.IsEmpty(),
                          "No podemos tener dos plataformas de pago configuradas a la vez");

            // Adyen is tested first. After the check above, at most one of the two branches can
            // match.
            if (!adyenSettings.IsEmpty()) {
                return new AdyenSettings(adyenSettings.MerchantAccount, adyenSettings.Store, adyenSettings.ApiKey,
                                         adyenSettings.ClientKey, adyenSettings.GoogleMerchantId,
                                         adyenSettings.ExternalApiBaseUrl, adyenSettings.ExternalWebhookHmac);
            }
            if (!uPaySettings.IsEmpty()) {
                return new UPaySettings(uPaySettings.Merchant, uPaySettings.Key);
            }
            return null;
        }

        /// <summary>
        /// An email settings record is created and added on the first save of a workplace that has
        /// none. Only the footer is copied from the request, and any other stored email settings
        /// stay as they are.
        /// </summary>
        private void UpdateEmailSettings(Workplace workplace, WorkplaceForEditionDTO data) {
            var emailSettings = workplaceEmailSettingsRepository.FindByWorkplace(workplace);

            if (emailSettings == null) {
                emailSettings = new WorkplaceEmailSettings(workplace);
                workplaceEmailSettingsRepository.Add(emailSettings);
            }

            emailSettings.Footer = data.EmailSettings.Footer;
        }

        /// <summary>
        /// Either six fresh series are created, one for each document type, or the six selected ids
        /// are resolved. Unknown ids assign whatever FindById returns.
        /// </summary>
        private void AssignPosSeriesToWorkplace(WorkplaceForEditionDTO data, Workplace workplace) {
            if (data.CreateNewPosSeries) {
                // The names set here are placeholders. RenamePosSeries overwrites them after the
                // workplace is saved, once its id can be used.
                var basicInvoiceSerie = new Serie(DocumentType.BasicInvoice, "Txx");
                var standardInvoiceSerie = new Serie(DocumentType.StandardInvoice, "Fxx");
                var deliveryNoteSerie = new Serie(DocumentType.DeliveryNote, "Axx");
                var basicRefundSerie = new Serie(DocumentType.BasicRefund, "TDxx");
                var standardRefundSerie = new Serie(DocumentType.StandardRefund, "FDxx");
                var salesOrderSerie = new Serie(DocumentType.SalesOrder, "Pxx");
                
                serieRepository.Add(basicInvoiceSerie);
                serieRepository.Add(standardInvoiceSerie);
                serieRepository.Add(deliveryNoteSerie);
                serieRepository.Add(basicRefundSerie);
                serieRepository.Add(standardRefundSerie);
                serieRepository.Add(salesOrderSerie);
                
                // Flushing here pushes the new series out before the workplace is pointed at them
                // and saved.
                UnitOfWork.CurrentSession.Flush();

                workplace.BasicInvoiceSerie = basicInvoiceSerie;
                workplace.DeliveryNoteSerie = deliveryNoteSerie;
                workplace.SalesOrderSerie = salesOrderSerie;
                workplace.StandardInvoiceSerie = standardInvoiceSerie;
                workplace.BasicRefundSerie = basicRefundSerie;
                workplace.StandardRefundSerie = standardRefundSerie;
                return;
            }

            workplace.BasicInvoiceSerie = serieRepository.FindById(data.SelectedBasicInvoiceSerie.Id);
            workplace.DeliveryNoteSerie = serieRepository.FindById(data.SelectedDeliveryNoteSerie.Id);
            workplace.SalesOrderSerie = serieRepository.FindById(data.SelectedSalesOrderSerie.Id);
            workplace.StandardInvoiceSerie = serieRepository.FindById(data.SelectedStandardInvoiceSerie.Id);
            workplace.BasicRefundSerie = serieRepository.FindById(data.SelectedBasicRefundSerie.Id);
            workplace.StandardRefundSerie = serieRepository.FindById(data.SelectedStandardRefundSerie.Id);
        }

        /// <summary>
        /// When web admin document creation is off, this returns early and leaves the current web
        /// series as they are.
        /// </summary>
        private void AssignWebAdminSeriesToWorkplace(WorkplaceForEditionDTO data, Workplace workplace) {
            if (!data.CanCreateDocumentsInWebAdmin)
                return;

            // The web series follow the same create-or-select pattern as the POS series, with
            // their own placeholder names.
            if (data.CreateNewWebAdminSeries) {
                var webBasicInvoiceSerie = new Serie(DocumentType.BasicInvoice, "TWxx");
                var webStandardInvoiceSerie = new Serie(DocumentType.StandardInvoice, "FWxx");
                var webDeliveryNoteSerie = new Serie(DocumentType.DeliveryNote, "AWxx");
                var webBasicRefundSerie = new Serie(DocumentType.BasicRefund, "TDWxx");
                var webStandardRefundSerie = new Serie(DocumentType.StandardRefund, "FDWxx");
                var webSalesOrderSerie = new Serie(DocumentType.SalesOrder, "PWxx");

                serieRepository.Add(webBasicInvoiceSerie);
                serieRepository.Add(webStandardInvoiceSerie);
                serieRepository.Add(webDeliveryNoteSerie);
                serieRepository.Add(webBasicRefundSerie);
                serieRepository.Add(webStandardRefundSerie);
                serieRepository.Add(webSalesOrderSerie);

                // Flushes before the workplace is pointed at the new web series, as is done for
                // the POS series.
                UnitOfWork.CurrentSession.Flush();

                workplace.WebBasicInvoiceSerie = webBasicInvoiceSerie;
                workplace.WebDeliveryNoteSerie = webDeliveryNoteSerie;
                workplace.WebSalesOrderSerie = webSalesOrderSerie;
                workplace.WebStandardInvoiceSerie = webStandardInvoiceSerie;
                workplace.WebBasicRefundSerie = webBasicRefundSerie;
                workplace.WebStandardRefundSerie = webStandardRefundSerie;
                return;
            }

            workplace.WebBasicInvoiceSerie = serieRepository.FindById(data.WebBasicInvoiceSerie.Id);
            workplace.WebDeliveryNoteSerie = serieRepository.FindById(data.WebDeliveryNoteSerie.Id);
            workplace.WebStandardInvoiceSerie = serieRepository.FindById(data.WebStandardInvoiceSerie.Id);
            workplace.WebBasicRefundSerie = serieRepository.FindById(data.WebBasicRefundSerie.Id);
            workplace.WebStandardRefundSerie = serieRepository.FindById(data.WebStandardRefundSerie.Id);
            workplace.WebSalesOrderSerie = serieRepository.FindById(data.WebSalesOrderSerie.Id);
        }

        /// <summary>
        /// Training series are created only for a new workplace and are never reselected. Each of
        /// them is marked IsForTraining.
        /// </summary>
        private void AssignTrainingSeriesToWorkplace(Workplace workplace, bool isNewWorkplace) {
            if (!isNewWorkplace)
                return;

            var trainingBasicInvoiceSerie = new Serie(DocumentType.BasicInvoice, "LTxx") {IsForTraining = true};
            var trainingStandardInvoiceSerie = new Serie(DocumentType.StandardInvoice, "LFxx") {IsForTraining = true};
            var trainingDeliveryNoteSerie = new Serie(DocumentType.DeliveryNote, "LAxx") {IsForTraining = true};
            var trainingBasicRefundSerie = new Serie(DocumentType.BasicRefund, "LTDxx") {IsForTraining = true};
            var trainingStandardRefundSerie = new Serie(DocumentType.StandardRefund, "LFDxx") {IsForTraining = true};
            var trainingSalesOrderSerie = new Serie(DocumentType.SalesOrder, "LPxx") {IsForTraining = true};

            serieRepository.Add(trainingBasicInvoiceSerie);
            serieRepository.Add(trainingStandardInvoiceSerie);
            serieRepository.Add(trainingDeliveryNoteSerie);
            serieRepository.Add(trainingBasicRefundSerie);
            serieRepository.Add(trainingStandardRefundSerie);
            serieRepository.Add(trainingSalesOrderSerie);

            // The training series are flushed before being assigned, in the same way as the POS
            // and web series.
            UnitOfWork.CurrentSession.Flush();

            workplace.TrainingBasicInvoiceSerie = trainingBasicInvoiceSerie;
            workplace.TrainingStandardInvoiceSerie = trainingStandardInvoiceSerie;
            workplace.TrainingDeliveryNoteSerie = trainingDeliveryNoteSerie;
            workplace.TrainingBasicRefundSerie = trainingBasicRefundSerie;
            workplace.TrainingStandardRefundSerie = trainingStandardRefundSerie;
            workplace.TrainingSalesOrderSerie = trainingSalesOrderSerie;
        }

        /// <summary>
        /// This runs after the workplace is saved. The flush comes before workplace.Id is read, and
        /// the id is passed into each name pattern in place of the placeholder.
        /// </summary>
        private static void RenameWebAdminSeries(WorkplaceForEditionDTO data, Workplace workplace) {
            if (!data.CanCreateDocumentsInWebAdmin)
                return;

            if (data.CreateNewWebAdminSeries) {
                UnitOfWork.CurrentSession.Flush();
                workplace.WebBasicInvoiceSerie.Name = "WT{0:D2}".F(workplace.Id);
                workplace.WebStandardInvoiceSerie.Name = "WF{0:D2}".F(workplace.Id);
                workplace.WebDeliveryNoteSerie.Name = "WA{0:D2}".F(workplace.Id);
                workplace.WebSalesOrderSerie.Name = "WP{0:D2}".F(workplace.Id);
                workplace.WebBasicRefundSerie.Name = "WTD{0:D2}".F(workplace.Id);
                workplace.WebStandardRefundSerie.Name = "WFD{0:D2}".F(workplace.Id);
            }
        }

        /// <summary>
        /// This renames only series created in this request. Selected existing series keep their
        /// names. The flush comes before workplace.Id is read.
        /// </summary>
        private static void RenamePosSeries(WorkplaceForEditionDTO data, Workplace workplace) {
            if (data.CreateNewPosSeries) {
                UnitOfWork.CurrentSession.Flush();
                workplace.BasicInvoiceSerie.Name = "T{0:D2}".F(workplace.Id);
                workplace.StandardInvoiceSerie.Name = "F{0:D2}".F(workplace.Id);
                workplace.DeliveryNoteSerie.Name = "A{0:D2}".F(workplace.Id);
                workplace.BasicRefundSerie.Name = "TD{0:D2}".F(workplace.Id);
                workplace.StandardRefundSerie.Name = "FD{0:D2}".F(workplace.Id);
                workplace.SalesOrderSerie.Name = "P{0:D2}".F(workplace.Id);
            }
        }

        /// <summary>
        /// This renames the training series created for a new workplace. The id is read after the
        /// save and a flush, as in the other Rename methods.
        /// </summary>
        private void RenameTrainingSeries(Workplace workplace, bool isNewWorkplace) {
            if (isNewWorkplace) {
                UnitOfWork.CurrentSession.Flush();
                workplace.TrainingBasicInvoiceSerie.Name = "LT{0:D2}".F(workplace.Id);
                workplace.TrainingStandardInvoiceSerie.Name = "LF{0:D2}".F(workplace.Id);
                workplace.TrainingDeliveryNoteSerie.Name = "LA{0:D2}".F(workplace.Id);
                workplace.TrainingBasicRefundSerie.Name = "LTD{0:D2}".F(workplace.Id);
                workplace.TrainingStandardRefundSerie.Name = "LFD{0:D2}".F(workplace.Id);
                workplace.TrainingSalesOrderSerie.Name = "LP{0:D2}".F(workplace.Id);
            }
        }
    }
}
