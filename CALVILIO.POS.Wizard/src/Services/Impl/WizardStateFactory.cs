/*
 * Builds the initial WizardState from the injected providers: printers, sample products, skins,
 * the default and available languages, demo data sets and the stored installation type. ForceLite
 * and IsLite are both set from the lite flag. In lite mode the company fields are also filled from
 * the license owner data and then locked against editing.
 */
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateFactory : IWizardStateFactory
    {
        /// <summary>
        /// Each of these providers supplies data that seeds the WizardState in Create.
        /// </summary>
        private readonly IProductSampleDataProvider productSampleDataProvider;
        private readonly IPrinterProvider printerProvider;
        private readonly ISkinProvider skinProvider;
        private readonly IDefaultApplicationLanguageStore languageStore;
        private readonly ILanguageProvider languageProvider;
        private readonly IDemoDataSetProvider demoDataSetProvider;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public WizardStateFactory(IProductSampleDataProvider productSampleDataProvider,
                                  IPrinterProvider printerProvider,
                                  ISkinProvider skinProvider,
                                  IDefaultApplicationLanguageStore languageStore,
                                  ILanguageProvider languageProvider,
                                  IDemoDataSetProvider demoDataSetProvider,
                                  IObjectPersister<ServerSettings> settingsStore)
        {
            this.productSampleDataProvider = productSampleDataProvider;
            this.languageProvider = languageProvider;
            this.demoDataSetProvider = demoDataSetProvider;
            this.settingsStore = settingsStore;
            this.languageStore = languageStore;
            this.skinProvider = skinProvider;
            this.printerProvider = printerProvider;
        }

        public WizardState Create(bool isRuningInLiteMode = false)
        {
            // Every provider is queried on each Create call; only InstallationType is taken from
            // the loaded server settings.
            var info = new WizardState(printerProvider.GetSystemPrinters(),
                                       productSampleDataProvider.GetData(),
                                       skinProvider.GetSkins(),
                                       languageStore.GetDefaultLanguageCode(),
                                       languageProvider.GetAvailableLanguageCodes()
                                                       .ToArray(),
                                       demoDataSetProvider.GetDataSets(),
                                       settingsStore.Load()
                                                    .InstallationType)
                       {
                           SelectedSkin = skinProvider.GetSelectedSkin(),
                           ForceLite = isRuningInLiteMode,
                           IsLite = isRuningInLiteMode,
                       };

            // Lite mode copies the license owner's fiscal name, business name, CIF, phone, address
            // parts, email and web into the company fields.
            if (isRuningInLiteMode)
            {
                LicenseOwner owner = Nanopos.ReadOwnerData();
                info.CompanyFiscalName = owner.FiscalName;
                info.CompanyBusinessName = owner.BusinessName;
                info.CompanyCif = owner.Cif;
                info.CompanyTelephone = owner.Phone;
                info.CompanyStreet = owner.Address.Street;
                info.CompanyCity = owner.Address.City;
                info.CompanyRegion = owner.Address.Region;
                info.CompanyZipCode = owner.Address.ZipCode;
                info.CompanyEmail = owner.Email;
                info.CompanyWeb = owner.Web;
                // Marks the company data as not editable, since it was taken from the license.
                info.CanModifyCompanyData = false;
            }

            return info;
        }
    }
}
