/*
 * Holds every answer the wizard collects, with defaults filled in by the constructor. The
 * constructor requires non-empty printers, families, skins and demo data sets, because the first
 * entry of each becomes the initial selection. Company details are kept as separate strings, and
 * `GetCompany` turns them into a `Company`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using System.IO;
using CALVILIO.Common;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Wizard.ViewModel {
    public class WizardState {
        public string[] LanguageCodes { get; set; }
        public String ExcelFileFullName { get; set; }
        public bool CreateExcelFile { get; set; }

        public PrintTemplateType SelectedPrinterType { get; set; }
        public PrintTemplateType[] ExistingPrinterTypes { get; set; }

        /// <summary>
        /// Fixed lengths of the `SaleCenters`, `Users` and `PriceLists` arrays the constructor
        /// creates.
        /// </summary>
        public const int NUMBER_OF_SALE_CENTERS = 4;
        public const int NUMBER_OF_USERS = 4;
        public const int NUMBER_OF_PRICE_LISTS = 4;

        public string LanguageCode { get; set; }
        public string[] Printers { get; set; }
        public string SelectedTicketPrinter { get; set; }

        public SaleCenterInfo[] SaleCenters { get; set; }
        public String[] Users { get; set; }
        public String[] PriceLists { get; set; }

        public IList<FamilyInfo> Families { get; set; }
        public IList<FamilyInfo> SelectedFamilies { get; set; }

        public bool CanModifyCompanyData { get; set; }
        public string CompanyBusinessName { get; set; }
        public string CompanyFiscalName { get; set; }
        public string CompanyCif { get; set; }
        public string CompanyTelephone { get; set; }
        public string CompanyStreet { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyRegion { get; set; }
        public string CompanyZipCode { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyWeb { get; set; }
        public bool IsCancelled { get; set; }
        public bool IsLite { get; set; }
        public WizardMode Mode { get; set; }
        public AgoraProductType AgoraProduct { get; set; }
        public bool UseBarPrinter { get; set; }
        public bool UseKitchenPrinter { get; set; }
        public bool CreateAdditionalPriceLists { get; set; }
        public string SelectedKitchenPrinter { get; set; }
        public string SelectedBarPrinter { get; set; }
        public bool EnableStockModule { get; set; }
        public bool EnableEmailingModule { get; set; }
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpUser { get; set; }
        public string SmtpPassword { get; set; }
        public bool SmtpEnableSsl { get; set; }
        public string EmailAddress { get; set; }
        public IList<SkinInfo> Skins { get; set; }
        public SkinInfo SelectedSkin { get; set; }
        public bool EnableMyAgoraModule { get; set; }
        public string MyAgoraUser { get; set; }
        public string MyAgoraPassword { get; set; }
        public string MyAgoraPasswordConfirmation { get; set; }
        public bool EnableSaleFormats { get; set; }
        public bool ForceLite { get; set; }
        /// <summary>
        /// Only the constructor assigns this; the private setter keeps it fixed afterwards.
        /// </summary>
        public DemoDataSet[] DemoRetailDataSets { get; private set; }
        public DemoDataSet SelectedDemoRetailDataSet { get; set; }
        public InstallationType InstallationType { get; set; }

        public WizardState(string[] printers, IList<FamilyInfo> families, IList<SkinInfo> skins, string languageCode, string[] languageCodes, DemoDataSet[] demoRetailDataSets, InstallationType installationType) {
            // These preconditions make the `[0]` accesses below valid. `languageCode` and
            // `languageCodes` are not checked and are stored as given, even if null.
            DBC.Check.Require(printers != null && printers.Length > 0, "Las impresoras no pueden ser nulas o vacías.");
            DBC.Check.Require(families != null && families.Count > 0, "Las familias no pueden ser nulas o vacías.");
            DBC.Check.Require(skins != null && skins.Count > 0, "Los skins no pueden ser nulos o vacíos.");
            DBC.Check.Require(demoRetailDataSets != null && demoRetailDataSets.Length > 0, "Los conjuntos de datos de demostración no pueden ser nulos o vacíos.");

            this.Printers = printers;
            this.Families = families;
            // `ToArray` copies the skins, so later changes to the caller's list do not alter
            // `Skins`. `Families`, by contrast, keeps the caller's list itself.
            this.Skins = skins.ToArray();
            SelectedSkin = Skins[0];

            // Ticket, bar and kitchen printers all start as the first printer, while the bar and
            // kitchen flags below start off.
            SelectedTicketPrinter = printers[0];
            SelectedBarPrinter = printers[0];
            SelectedKitchenPrinter = printers[0];
            LanguageCodes = languageCodes;
            LanguageCode = languageCode;
            UseBarPrinter = false;
            UseKitchenPrinter = false;
            CreateAdditionalPriceLists = false;

            SaleCenters = new SaleCenterInfo[NUMBER_OF_SALE_CENTERS];
            // The first three centers get a name and 10. The fourth gets an empty name and null.
            SaleCenters[0] /* Barra    */ = new SaleCenterInfo("Barra", 10);
            SaleCenters[1] /* Sala     */ = new SaleCenterInfo("Sala", 10);
            SaleCenters[2] /* Terraza  */ = new SaleCenterInfo("Terraza", 10);
            SaleCenters[3] /* Personal */ = new SaleCenterInfo("", null);

            Users = new String[NUMBER_OF_USERS];
            // User and price-list slots start as empty strings rather than null.
            for (int i = 0; i < Users.Length; i++) {
                Users[i] = "";
            }

            PriceLists = new String[NUMBER_OF_PRICE_LISTS];
            for (int i = 0; i < PriceLists.Length; i++) {
                PriceLists[i] = "";
            }

            // Company fields start empty, so `GetCompany` receives empty strings until a page sets
            // them.
            this.CompanyBusinessName = "";
            this.CompanyFiscalName = "";
            this.CompanyCif = "";
            this.CompanyTelephone = "";
            this.CompanyStreet = "";
            this.CompanyCity = "";
            this.CompanyRegion = "";
            this.CompanyZipCode = "";
            this.CompanyEmail = "";
            this.CompanyWeb = "";

            // A separate list starts with every family selected, so removing one from the
            // selection leaves `Families` unchanged.
            this.SelectedFamilies = new List<FamilyInfo>(families);
            this.IsCancelled = false;
            this.IsLite = false;
            this.Mode = WizardMode.Custom;
            this.AgoraProduct = AgoraProductType.Restaurant;
            this.CreateExcelFile = true;

            this.EnableStockModule = false;
            this.EnableSaleFormats = false;
            this.EnableEmailingModule = false;
            // The SMTP host, user, password and email fields get localized sample texts. The port
            // defaults to 25 with SSL off.
            this.SmtpHost = Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_SAMPLE);
            this.SmtpPort = 25;
            this.SmtpUser = Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_USER_SAMPLE);
            this.SmtpPassword = Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_PASSWORD_SAMPLE);
            this.SmtpEnableSsl = false;
            this.EmailAddress = Localize.Text(Res.Const.SERVER_SETTINGS_EMAIL_SAMPLE);

            this.EnableMyAgoraModule = false;
            this.MyAgoraUser = Localize.Text(Res.Const.SERVER_SETTINGS_MY_AGORA_USER_SAMPLE);
            this.MyAgoraPassword = "";
            this.MyAgoraPasswordConfirmation = "";

            this.SelectedPrinterType = PrintTemplateType.EscPos;
            // `Enum.GetValues` returns an `Array`, hence the cast. The result lists every
            // `PrintTemplateType` value.
            this.ExistingPrinterTypes = (PrintTemplateType[])Enum.GetValues(typeof(PrintTemplateType));
            // The default Excel path is the current user's desktop folder joined with
            // `precios.xls`.
            this.ExcelFileFullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "precios.xls");
            this.CanModifyCompanyData = true;

            this.DemoRetailDataSets = demoRetailDataSets;
            this.InstallationType = installationType;
            // Like the skin and printers, the first demo data set is the initial choice.
            this.SelectedDemoRetailDataSet = DemoRetailDataSets[0];
        }

        /// <summary>
        /// Each call builds a new `Company` from the current field values. It always passes 1 as
        /// the first argument and an empty string as the last one.
        /// </summary>
        public Company GetCompany() {
            return new Company(1, CompanyCif, CompanyFiscalName, CompanyBusinessName, CompanyWeb, CompanyEmail, CompanyTelephone, new CALVILIO.POS.Common.Restaurant.Address(CompanyStreet, CompanyCity, CompanyRegion, CompanyZipCode), string.Empty);
        }
    }
}
