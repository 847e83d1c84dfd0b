/*
 * Collects a flat list of named statistics about the host machine, the installation, its licenses
 * and the contents of the SQL Server database, with every value turned into a string. GetAll
 * drives everything. It first loads the server settings into a field that later steps read, then
 * appends entries in a fixed order from WMI queries, drive and runtime APIs, and many raw SQL
 * scalar queries run on the current NHibernate session. AddCompanyInfo and AddCardTransactions add
 * their groups partway through that sequence, and the date-window properties supply yyyyMMdd start
 * strings for the period filters. Some keys repeat, so the result is a list of pairs and not a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using Environment = System.Environment;
using Math = System.Math;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class NHSyncStats : ISyncStats
    {
        private readonly LicenseContainer licenseContainer;
        private readonly IMachineIdGenerator generator;
        private readonly ISystemEnvironment environment;
        private readonly IObjectPersister<ServerSettings> serverSettingsPersister;
        private readonly ICompanyRepository companyRepository;
        private readonly ICustomQueryProvider customQueryProvider;
        /// <summary>
        /// Set by each GetAll call before any read of it; the installation and module steps depend
        /// on that load having happened earlier in the same call.
        /// </summary>
        private ServerSettings serverSettings;
        
        /// <summary>
        /// Stores the injected services without checks, so a null one only fails when GetAll first
        /// uses it.
        /// </summary>
        public NHSyncStats(LicenseContainer licenseContainer, IMachineIdGenerator generator,ISystemEnvironment environment, IObjectPersister<ServerSettings> serverSettingsPersister, ICompanyRepository companyRepository, ICustomQueryProvider customQueryProvider)
        {
            this.licenseContainer = licenseContainer;
            this.generator = generator;
            this.environment = environment;
            this.serverSettingsPersister = serverSettingsPersister;
            this.companyRepository = companyRepository;
            this.customQueryProvider = customQueryProvider;
        }
        /// <summary>
        /// Builds the whole list in one pass; any failing query or API call throws out of the
        /// method, and no partial list is returned. Every SQL step depends on the session that
        /// UnitOfWork.CurrentSession provides.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAll()
        {
            var stats = new List<KeyValuePair<string, string>>();
            // Loaded before the Installation entries read InstallationType, UseDemoAsLite, the
            // enabled modules and OnlineReservationType from it.
            serverSettings = this.serverSettingsPersister.Load();
            
            Add(stats, "System.MachineId", this.generator.Generate());
            Add(stats, "System.Application", this.environment.ProductName);
            Add(stats, "System.Version", this.environment.ApplicationVersion);
            // No format provider is passed, so the / and : in the pattern are replaced by the
            // current culture's date and time separators.
            Add(stats, "System.DateTime", SystemTime.NowTruncToSeconds().ToString("dd/MM/yyyy HH:mm:ss"));
            Add(stats, "System.OSCaption", ExecuteWql("select Caption from Win32_OperatingSystem"));
            Add(stats, "System.OSVersion", ExecuteWql("select Version from Win32_OperatingSystem"));
            Add(stats, "System.OSArchitecture", ExecuteWql("select OSArchitecture from Win32_OperatingSystem"));
            // TotalVisibleMemorySize is in kilobytes, so dividing by 1048576 (1024 squared) gives
            // gigabytes; for example, 8283184 KB becomes 7.8995 and rounds to 7.90.
            Add(stats, "System.MemoryGB", Math.Round(Convert.ToDecimal(ExecuteWql("select TotalVisibleMemorySize from Win32_OperatingSystem"))/1048576M, 2));
            // Uses the first fixed drive in the order GetDrives lists them, and First throws if
            // there is no fixed drive. Bytes divided by 1073741824 (1024 cubed) give GB, so
            // 512110190592 bytes becomes 476.94.
            Add(stats, "System.DiskSizeGB", Math.Round(Convert.ToDecimal(DriveInfo.GetDrives().First(d=>d.DriveType == DriveType.Fixed).TotalSize)/1073741824M, 2));
            // Lists the drives again and picks the first fixed drive by the same rule, then reads
            // its free space instead of its total size.
            Add(stats, "System.DiskFreeSizeGB", Math.Round(Convert.ToDecimal(DriveInfo.GetDrives().First(d => d.DriveType == DriveType.Fixed).TotalFreeSpace)/ 1073741824M, 2));
            Add(stats, "System.CPU", ExecuteWql("select Name from Win32_Processor"));
            Add(stats, "System.CLRVersion", Environment.Version.ToString());
            Add(stats, "System.DBVersion", ExecuteScalar<string>("SELECT cast(SERVERPROPERTY('productversion') as nvarchar) + ' ' + cast(SERVERPROPERTY('productlevel') as nvarchar) + ' ' + cast(SERVERPROPERTY('edition') as nvarchar)"));
            // The size column in sys.master_files counts 8 KB pages, so SUM(size) * 8 gives KB,
            // and dividing by 1048576 gives GB whatever the alias says; 131072 pages give 1.00.
            // All files of the current database are grouped into one row, which UniqueResult
            // needs.
            Add(stats, "System.DBSizeGB", ExecuteScalar<decimal>("SELECT \r\n\ttotal_size_mb = CAST(SUM(size) * 8. / 1048576 AS DECIMAL(8,2))\r\nFROM sys.master_files WITH(NOWAIT)\r\nWHERE database_id = DB_ID() \r\nGROUP BY database_id"));


            Add(stats, "Installation.Type", this.serverSettings.InstallationType.ToString());
            Add(stats, "Installation.UseDemoAsLite", this.serverSettings.UseDemoAsLite);
            Add(stats, "Installation.Date", this.licenseContainer.InstallationDate.ToString("dd/MM/yyyy"));
            Add(stats, "Installation.BusinessType", this.licenseContainer.Owner.BusinessType);
            // Each valid license adds its own entry under the same key, so this key appears once
            // per serial, or not at all when no license is valid.
            this.licenseContainer.GetValidLicenses().Each(l => Add(stats, "Installation.License", l.Serial));
            // Enabled modules, the online reservation type and MyAgora all share the
            // Installation.Module key, with one entry each.
            this.serverSettings.GetEnabledModules().Each(m => Add(stats, "Installation.Module", m));
            // The reservation type is reported as a module by its enum name, and only when it is
            // not None.
            if (this.serverSettings.OnlineReservationType != OnlineReservationType.None)
            {
                Add(stats, "Installation.Module", this.serverSettings.OnlineReservationType.ToString());
            }

            // Counted once and used twice: a positive count marks MyAgora as a module, and the
            // count itself is reported below even when it is zero.
            var myAgoraWorkstations = ExecuteScalar<int>("select count(*) from Workplace where MyAgoraEnabled = 1 and DeletionDate is null");
            if (myAgoraWorkstations > 0)
            {
                Add(stats, "Installation.Module", "MyAgora");
            }
            
            Add(stats, "MyAgora.Workplaces", myAgoraWorkstations);
            Add(stats, "MyAgora.Accounts", ExecuteScalar<int>("select count(*) from MyAgoraAccount"));

            // Company entries sit between the MyAgora and Workplace groups, because the order of
            // keys in the result follows the order of these calls.
            AddCompanyInfo(stats);
            Add(stats, "Workplace.Workplaces", ExecuteScalar<int>("select count(*) from Workplace where DeletionDate is null"));
            Add(stats, "Workplace.CommunicationsEnabled", ExecuteScalar<int>("select count(*) from Workplace where EnableCommunications = 1 and DeletionDate is null"));
            Add(stats, "Workplace.CommunicationsDisabled", ExecuteScalar<int>("select count(*) from Workplace where EnableCommunications = 0 and DeletionDate is null"));
            // Counts distinct language codes among live workplaces; empty codes are excluded, and
            // a NULL code fails the <> test, so it is excluded too.
            Add(stats, "Workplace.AdditionalDBLanguages", ExecuteScalar<int>("select count(distinct DBLanguageCode) from Workplace where DeletionDate is null and DBLanguageCode <> ''"));
            
            Add(stats, "Localization.TranslatableStrings", ExecuteScalar<int>("select count(*) from TranslatableString"));
            
            Add(stats, "Report.Views", ExecuteScalar<int>("select count(*) from ReportView"));
            // Counted through the injected provider instead of SQL; Count enumerates everything
            // the provider returns.
            Add(stats, "Report.CustomQueries", customQueryProvider.GetAll().Count());

            Add(stats, "TicketBAI.Enabled", ExecuteScalar<int>("select count(*) from Workplace where EnableTicketBAI = 1 and DeletionDate is null"));
            Add(stats, "TicketBAI.CommunicationsEnabled", ExecuteScalar<int>("select count(*) from Workplace where EnableTicketBAI = 1 and EnableTicketBAICommunications = 1 and DeletionDate is null"));
            
            Add(stats, "Verifactu.Enabled", ExecuteScalar<int>("select count(*) from Workplace where EnableVerifactu = 1 and DeletionDate is null"));

            Add(stats, "User.Users", ExecuteScalar<int>("select count(*) from [User] where DeletionDate IS NULL"));
            Add(stats, "User.Users.UseDeliveryPlatform", ExecuteScalar<int>("select count(*) from [User] where DeletionDate IS NULL and IsDeliveryPerson = 1 and UseDeliveryPlatform = 1"));
            
            Add(stats, "Catalog.Products", ExecuteScalar<int>("select count(*) from Product where DeletionDate IS NULL and Type = 'P'"));
            Add(stats, "Catalog.SaleFormats", ExecuteScalar<int>("select count(*) from SaleFormat where DeletionDate IS NULL"));
            // Counts add-in roles whose sale format is not deleted; the roles are not filtered by
            // any deletion state of their own.
            Add(stats, "Catalog.AddinRoles", ExecuteScalar<int>(@"
select count(*) 
from AddinRole ar 
inner join SaleFormat sf
	on ar.SaleFormatId = sf.Id
where sf.DeletionDate IS NULL"));
            Add(stats, "Catalog.Menus", ExecuteScalar<int>("select count(*) from Product where Type='M' and DeletionDate IS NULL"));

            Add(stats, "DigitalMenu.DigitalMenus", ExecuteScalar<int>("select count(*) from DigitalMenu"));
            Add(stats, "DigitalMenu.ScanAndPayEnabled", ExecuteScalar<int>("select count(*) from Workplace where ScanAndPaySettingsId is not null and DeletionDate is null"));
            Add(stats, "DigitalMenu.DeliveryEnabled", ExecuteScalar<int>("select count(*) from Workplace where DeliverySettingsId is not null and DeletionDate is null"));
            Add(stats, "DigitalMenu.TakeAwayEnabled", ExecuteScalar<int>("select count(*) from Workplace where TakeAwaySettingsId is not null and DeletionDate is null"));
            
            Add(stats, "Prices.PriceLists", ExecuteScalar<int>("select count(*) from PriceList where DeletionDate IS NULL"));
            Add(stats, "Prices.Offers", ExecuteScalar<int>("select count(*) from Offer where DeletionDate IS NULL"));
            Add(stats, "Prices.NamedDiscounts", ExecuteScalar<int>("select count(*) from NamedDiscount"));
            
            Add(stats, "Pos.PCs", ExecuteScalar<int>("select count(*) from Pos where Type = 0 and DeletionDate IS NULL"));
            Add(stats, "Pos.CashControls", ExecuteScalar<int>("select count(*) from Pos where UseCashControl = 1 and DeletionDate IS NULL"));
            Add(stats, "Pos.CardProcessors", ExecuteScalar<int>("select count(*) from Pos where UseCardProcessor = 1 and DeletionDate IS NULL"));
            Add(stats, "Pos.SmartPhones", ExecuteScalar<int>("select count(*) from Pos where DeletionDate IS NULL and Type = 1"));
            Add(stats, "Pos.Tablets", ExecuteScalar<int>("select count(*) from Pos where DeletionDate IS NULL and Type = 2"));
            Add(stats, "Pos.WebPos", ExecuteScalar<int>("select count(*) from Pos where DeletionDate IS NULL and Type = 3"));
            Add(stats, "Pos.KitchenDisplays", ExecuteScalar<int>("select count(*) from KitchenDisplay where DeletionDate IS NULL"));
            Add(stats, "Pos.KitchenPrinters", ExecuteScalar<int>("select count(*) from KitchenPrinter"));
            
            Add(stats, "ScaleSystem.Counters", ExecuteScalar<int>("select count(*) from ScaleCounter where DeletionDate IS NULL"));
            // isnull turns the NULL that SUM yields when no live counters exist into 0, so the int
            // result always has a value.
            Add(stats, "ScaleSystem.Scales", ExecuteScalar<int>("select isnull(sum(ScaleCount), 0) from ScaleCounter where DeletionDate IS NULL"));
            
            Add(stats, "Sales.Tickets", ExecuteScalar<int>("select count(*) from Ticket"));
            Add(stats, "Sales.TicketLines", ExecuteScalar<int>("select count(*) from TicketLine"));
            Add(stats, "Sales.Orders", ExecuteScalar<int>("select count(*) from SalesOrder"));
            // The isnull wrappers on these sums return 0 for an empty table instead of NULL, so
            // the decimal result is 0 and not empty.
            Add(stats, "Sales.Orders.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net),0) from SalesOrder"));
            Add(stats, "Sales.Orders.Delivery", ExecuteScalar<int>("select count(*) from SalesOrder where Type = 1"));
            Add(stats, "Sales.Orders.Delivery.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net),0) from SalesOrder where Type = 1"));
            Add(stats, "Sales.Orders.TakeAway", ExecuteScalar<int>("select count(*) from SalesOrder where Type = 2"));
            Add(stats, "Sales.Orders.TakeAway.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net),0) from SalesOrder where Type = 2"));
            Add(stats, "Sales.DeliveryNotes", ExecuteScalar<int>("select count(*) from DeliveryNote"));
            Add(stats, "Sales.DeliveryNotes.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from DeliveryNote"));
            Add(stats, "Sales.Invoices", ExecuteScalar<int>("select count(*) from Invoice"));
            Add(stats, "Sales.Invoices.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from Invoice"));
            // The window start is bound to :startDate as a yyyyMMdd string, and the >= test
            // includes the start day itself. Each window is queried twice, once for the count and
            // once for the net sum.
            Add(stats, "Sales.Invoices.ThisYear", ExecuteScalar<int>("select count(*) from Invoice where BusinessDay >= :startDate", StartOfThisYear)); 
            Add(stats, "Sales.Invoices.ThisYear.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from Invoice where BusinessDay >= :startDate", StartOfThisYear)); 
            Add(stats, "Sales.Invoices.Last365Days", ExecuteScalar<int>("select count(*) from Invoice where BusinessDay >= :startDate", StartOfLast365Days)); 
            Add(stats, "Sales.Invoices.Last365Days.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from Invoice where BusinessDay >= :startDate", StartOfLast365Days));
            Add(stats, "Sales.Invoices.ThisMonth", ExecuteScalar<int>("select count(*) from Invoice where BusinessDay >= :startDate", StartOfThisMonth));
            Add(stats, "Sales.Invoices.ThisMonth.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from Invoice where BusinessDay >= :startDate", StartOfThisMonth));
            Add(stats, "Sales.Invoices.Last30Days", ExecuteScalar<int>("select count(*) from Invoice where BusinessDay >= :startDate", StartOfLast30Days));
            Add(stats, "Sales.Invoices.Last30Days.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from Invoice where BusinessDay >= :startDate", StartOfLast30Days));

            // Adds a varying number of entries, because card types and periods with no
            // transactions produce no keys at all.
            AddCardTransactions(stats);
            
            Add(stats, "Sales.PosCloseOuts", ExecuteScalar<int>("select count(*) from PosCloseOut"));
            Add(stats, "Sales.SystemCloseOuts", ExecuteScalar<int>("select count(*) from SystemCloseOut"));
            Add(stats, "Sales.Customers", ExecuteScalar<int>("select count(*) from Customer where DeletionDate IS NULL"));
            Add(stats, "Sales.SaleCenters", ExecuteScalar<int>("select count(*) from SaleCenter where DeletionDate IS NULL"));

            Add(stats, "Stock.WareHouses", ExecuteScalar<int>("select count(*) from WareHouse where DeletionDate IS NULL"));
            Add(stats, "Stock.Suppliers", ExecuteScalar<int>("select count(*) from Supplier where DeletionDate IS NULL"));
            Add(stats, "Stock.InternalSuppliers", ExecuteScalar<int>("select count(*) from InternalSupplier where DeletionDate IS NULL"));
            Add(stats, "Stock.InternalCustomers", ExecuteScalar<int>("select count(*) from InternalCustomer where DeletionDate IS NULL"));
            Add(stats, "Stock.PurchaseOrders", ExecuteScalar<int>("select count(*) from PurchaseOrder"));
            Add(stats, "Stock.PurchaseOrders.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from PurchaseOrder"));
            Add(stats, "Stock.IncomingDeliveryNotes", ExecuteScalar<int>("select count(*) from IncomingDeliveryNote"));
            Add(stats, "Stock.IncomingDeliveryNotes.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from IncomingDeliveryNote"));
            Add(stats, "Stock.PurchaseInvoices", ExecuteScalar<int>("select count(*) from PurchaseInvoice"));
            Add(stats, "Stock.PurchaseInvoices.NetAmount", ExecuteScalar<decimal>("select isnull(sum(net), 0) from PurchaseInvoice"));
            Add(stats, "Stock.StockChanges", ExecuteScalar<int>("select count(*) from StockChange"));
            Add(stats, "Stock.StockChanges.TotalCostPrice", ExecuteScalar<decimal>("select isnull(sum(TotalCostPrice), 0) from StockChange"));
            Add(stats, "Stock.Inventories", ExecuteScalar<int>("select count(*) from Inventory"));
            Add(stats, "Stock.Inventories.TotalCostPrice", ExecuteScalar<decimal>("select isnull(sum(TotalCostPrice), 0) from Inventory"));
            Add(stats, "Stock.Productions", ExecuteScalar<int>("select count(*) from Production"));
            Add(stats, "Stock.Productions.TotalCostPrice", ExecuteScalar<decimal>("select isnull(sum(TotalCostPrice), 0) from Production"));
            // The count is converted to a string here, so this entry goes through the string
            // overload of Add and not the int one.
            Add(stats, "Stock.WarehouseCloseOuts", ExecuteScalar<int>("select count(*) from WarehouseCloseOut").ToString());
            Add(stats, "Stock.WarehouseCloseOuts.TotalCostPrice", ExecuteScalar<decimal>("select isnull(sum(TotalCostPrice), 0) from WarehouseCloseOut"));
            
            return stats;
        }

        /// <summary>
        /// For every CardTransactionType value, counts and sums card-linked document payments over
        /// five windows: all time, this year, the last 365 days, this month and the last 30 days.
        /// That makes up to ten queries per type.
        /// </summary>
        private void AddCardTransactions(List<KeyValuePair<string, string>> stats)
        {
            // Runs the count first, and only when it is non-zero adds the count and the net sum.
            // Skipping empty periods also means the sum query, which has no isnull, runs only when
            // matching rows exist. Keys look like CardTransactions.ThisYear.<type name>, or
            // CardTransactions.<type name> for the empty prefix.
            void AddPeriod(CardTransactionType type, string prefix, string from)
            {
                var amount = ExecuteScalar<int>(@"
					select count(*) 
					from DocumentPayment dp inner join CardTransaction ct on dp.CardTransactionId = ct.Id 
					where dp.Date >= :startDate and ct.TransactionType = :transactionType", from, (int)type);
        
                if (amount == 0)
                {
                    return;
                }
        
                Add(stats, $"CardTransactions{prefix}.{type}", amount.ToString());
                // The net amount of each payment is the paid amount minus the change given back,
                // so a payment of 50 with 5 change adds 45.
                Add(stats, $"CardTransactions{prefix}.{type}.NetAmout", ExecuteScalar<decimal>(@"
						select sum(dp.PaidAmount - dp.ChangeAmount)
						from DocumentPayment dp inner join CardTransaction ct on dp.CardTransactionId = ct.Id 
						where dp.Date >= :startDate and ct.TransactionType = :transactionType", from, (int)type));
            }
        
            foreach (CardTransactionType type in Enum.GetValues(typeof(CardTransactionType)))
            {
                // A fixed early start date in yyyyMMdd form lets the date filter admit payments
                // from then on, which serves as the all-time window.
                AddPeriod(type, string.Empty, "19000101");
                AddPeriod(type, ".ThisYear", StartOfThisYear);
                AddPeriod(type, ".Last365Days", StartOfLast365Days);
                AddPeriod(type, ".ThisMonth", StartOfThisMonth);
                AddPeriod(type, ".Last30Days", StartOfLast30Days);
            }
        }

        /// <summary>
        /// Uses reflection on every public property of the company except Id and adds one entry per
        /// property, with null values written as empty strings. The Address property itself also
        /// gets a Company.Address entry from its ToString, and its own properties are then added
        /// one level down. Entries follow the order that GetProperties returns.
        /// </summary>
        private void AddCompanyInfo(List<KeyValuePair<string, string>> stats)
        {
            var company = this.companyRepository.Get();
            company.GetType().GetProperties().Where(p=>p.Name != "Id").Each(p=>
            {
                Add(stats, "Company." + p.Name, p.GetValue(company, null)?.ToString() ?? string.Empty);
            });
            // company.Address is read directly, so a company without an address throws a
            // NullReferenceException at this step.
            company.Address.GetType().GetProperties().Each(p =>
            {
                Add(stats, "Company.Address." + p.Name, p.GetValue(company.Address, null)?.ToString() ?? string.Empty);
            });
        }
        
        /// <summary>
        /// Runs raw SQL on the ambient NHibernate session and reads a single value; UniqueResult
        /// throws if the query yields more than one row.
        /// </summary>
        private static T ExecuteScalar<T>(string query)
        {
            return UnitOfWork.CurrentSession.CreateSQLQuery(query).UniqueResult<T>();
        }

        /// <summary>
        /// The date is bound in yyyyMMdd form, which SQL Server converts to a date the same way
        /// under any language or date-format setting.
        /// </summary>
        private static T ExecuteScalar<T>(string query, string startDate)
        {
            return UnitOfWork.CurrentSession.CreateSQLQuery(query)
                .SetString("startDate", startDate)
                .UniqueResult<T>();
        }

        /// <summary>
        /// Used only by the card-transaction queries, which filter on both a start date and the
        /// integer value of the transaction type.
        /// </summary>
        private static T ExecuteScalar<T>(string query, string startDate, int transactionType)
        {
            return UnitOfWork.CurrentSession.CreateSQLQuery(query)
                .SetString("startDate", startDate)
                .SetInt32("transactionType", transactionType)
                .UniqueResult<T>();
        }

        /// <summary>
        /// Today minus 30 days; with the &gt;= filter the window spans 31 calendar days, counting
        /// today. It is recomputed from SystemTime on each access.
        /// </summary>
        private static string StartOfLast30Days
        {
            get
            {
                var last30Days = SystemTime.Today();
                last30Days = last30Days.AddDays(-30);
                return last30Days.ToString("yyyyMMdd");
            }
        }

        /// <summary>
        /// Same rule with 365 days, so the window spans 366 calendar days, including today.
        /// </summary>
        private static string StartOfLast365Days
        {
            get
            {
                var last365Days = SystemTime.Today();
                last365Days = last365Days.AddDays(-365);
                return last365Days.ToString("yyyyMMdd");
            }
        }

        /// <summary>
        /// First day of the current month, so on the first day of a month this window holds only
        /// today.
        /// </summary>
        private static string StartOfThisMonth
        {
            get
            {
                return SystemTime.Today().StartOfMonth().ToString("yyyyMMdd");
            }
        }
        
        /// <summary>
        /// First day of the current year, formatted the same way as the other window starts.
        /// </summary>
        private static string StartOfThisYear
        {
            get
            {
                return SystemTime.Today().StartOfYear().ToString("yyyyMMdd");
            }
        }
        
        /// <summary>
        /// Stores the value as given, so callers pass strings that are already formatted.
        /// </summary>
        private static void Add(ICollection<KeyValuePair<string, string>> stats, string key, string value)
        {
            stats.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Invariant culture keeps the text of the number the same on every machine, whatever its
        /// regional settings.
        /// </summary>
        private static void Add(ICollection<KeyValuePair<string, string>> stats, string key, int value)
        {
            stats.Add(new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Invariant culture fixes the decimal separator as a dot, so 476.94 stays 476.94 even on a
        /// machine whose culture writes 476,94.
        /// </summary>
        private static void Add(ICollection<KeyValuePair<string, string>> stats, string key, decimal value)
        {
            stats.Add(new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Booleans are written as True or False.
        /// </summary>
        private static void Add(ICollection<KeyValuePair<string, string>> stats, string key, bool value)
        {
            stats.Add(new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
