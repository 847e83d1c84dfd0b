/*
 * Each test class that derives from this one gets a new database with a random name, created by
 * running ServerCfg under mono, and a settings file written for that database. The constructor
 * then runs the same environment check the server does before start-up, saves a small shop through
 * NHibernate and starts every IServerHost in IoC.Container; each of these steps needs the previous
 * one. Tests talk to the server through Send or SendToAdmin, which stamp the till as sender and
 * post to the bus. Query runs SQL directly against the database to check results. Dispose stops
 * the hosts and removes the settings files and the database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Castle.Windsor;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Ordering;
using Xunit;

// The server tests start the server's HTTP hosts on the ports of its settings and share the
// static container: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The server over HTTP as a till and the administration reach it: a database made by ServerCfg
    /// --empty, the server's hosts started from its own container, and a shop (sale centre, till,
    /// product) saved through the domain, as the retail loader saves it.
    /// </summary>
    public abstract class ServerOverHttp : IDisposable
    {
        /// <summary>
        /// Connection settings for this test's own database; Query uses them when no other database
        /// is given.
        /// </summary>
        private readonly HibernateSettings settings;
        private readonly string hibernateFile, serverSettingsFile;
        /// <summary>
        /// The hosts resolved from the container, kept so that Dispose can stop them.
        /// </summary>
        private readonly IServerHost[] hosts;
        /// <summary>
        /// A single client is shared by every Send and SendToAdmin call and is disposed in Dispose.
        /// </summary>
        private readonly HttpClient client = HttpClientFactory.Create();
        /// <summary>Where <see cref="Send{T}"/> posts: this server's bus, unless a test points it at another server's.</summary>
        protected string busUrl;
        /// <summary>
        /// The sender put on every message; PosId comes from LoadShop and ApplicationVersion from
        /// the server's /version/ script.
        /// </summary>
        protected readonly SenderDTO till;
        /// <summary>
        /// Ids of the shop LoadShop saves, which the ticket and report requests use.
        /// </summary>
        protected int saleCenterId, saleFormatId;
        /// <summary>
        /// The settings are loaded from the default store here, changed by the configure action,
        /// and saved to this database's own settings file.
        /// </summary>
        protected readonly ServerSettings serverSettings = new ServerSettingsStore().Load();

        /// <summary>
        /// Starts the server with the shipped settings unchanged.
        /// </summary>
        protected ServerOverHttp() : this(_ => { }) { }

        /// <summary>The server started with the shipped settings as <paramref name="configure"/> changes them.</summary>
        protected ServerOverHttp(Action<ServerSettings> configure)
        {
            // The database name is the prefix followed by 12 hex characters of a new Guid, so runs
            // never share a database.
            settings = NewDatabase("p025s_", out hibernateFile);
            // The database must exist before the environment check and LoadShop can open sessions
            // on it.
            RunServerCfg("--hibernate-file", hibernateFile, "--empty");
            // The settings are changed before they are saved, so the hosts started below read the
            // changed values.
            configure(serverSettings);
            serverSettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".settings.xml");
            // Like the hibernate file, the settings file is named after the database, so each test
            // has its own.
            new ServerSettingsStore(serverSettingsFile).Save(serverSettings);

            // As the hosted service does before it starts the controller.
            CALVILIO.POS.Licensing.Impl.MachineIdGenerator.BeginBackgroundGeneration();
            var args = new CommandLineArgs(new[] { CommandLineArgs.HIBERNATE_FILE, hibernateFile, CommandLineArgs.SERVER_SETTINGS_FILE, serverSettingsFile });
            // The no-op callback ignores whatever the check reports; IoC.Container and UnitOfWork
            // are used only after this call.
            new EnvironmentChecker(args, new WindsorContainer()).CheckInitialEnvironment(_ => { });
            // LoadShop runs before the hosts start, so the shop is already in the database when
            // the first request arrives.
            till = new SenderDTO { MachineType = Bus.Common.DTOs.MachineType.POS, UserId = 1, PosId = LoadShop(), LanguageCode = "es" };

            hosts = IoC.Container.ResolveAll<IServerHost>();
            // Every resolved host is started, including the main bus and admin hosts that are
            // reached by port below and in SendToAdmin.
            foreach (var host in hosts) host.Start();
            var url = "http://127.0.0.1:" + serverSettings.HttpPort;
            // By default Send posts to the main HTTP port's /bus/; a test can point it elsewhere.
            busUrl = url + "/bus/";
            // The web till reads the server's version from this script and sends it with every message.
            till.ApplicationVersion = Regex.Match(client.GetStringAsync(url + "/version/").Result, "AGORA_VERSION = '([^']*)'").Groups[1].Value;
        }

        public virtual void Dispose()
        {
            // The ?? guard lets Dispose go on when hosts was never assigned.
            foreach (var host in hosts ?? new IServerHost[0]) host.Stop();
            client.Dispose();
            // The unit-of-work factory is released before the database is dropped.
            UnitOfWork.DisposeUnitOfWorkFactory();
            File.Delete(serverSettingsFile);
            // The hibernate file and the database go last, after nothing is left using them.
            DropDatabase(settings, hibernateFile);
        }

        /// <summary>The settings of a database of its own (the shipped ones with a new name), written to <paramref name="hibernateFile"/> for ServerCfg to make it.</summary>
        protected static HibernateSettings NewDatabase(string prefix, out string hibernateFile)
        {
            // The shipped settings are the starting point; only the database name changes.
            var db = new HibernateSettingsStore().Load();
            // With "N" format a Guid is 32 hex characters without dashes, of which the first 12
            // are kept.
            db.DBName = prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
            hibernateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, db.DBName + ".cfg.xml");
            // The shipped configuration file is copied first, and Save then writes the new name
            // into the copy.
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, hibernateFile);
            new HibernateSettingsStore(hibernateFile).Save(db);
            return db;
        }

        protected static void DropDatabase(HibernateSettings db, string hibernateFile)
        {
            File.Delete(hibernateFile);
            // The pools are cleared first, because SQL Server refuses to drop a database that
            // still has connections open to it, pooled ones included.
            SqlConnection.ClearAllPools();
            using (var conn = new SqlConnection(db.GetMasterDBConnectionString()))
            {
                conn.Open();
                // The name is put in brackets so it is read as a database identifier.
                using (var cmd = new SqlCommand("drop database [" + db.DBName + "]", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The sale the tills make: two apples on a new ticket, closed paid in cash into a simplified invoice.</summary>
        protected TicketDTO SellTwoApplesAndClose(bool openDay = true)
        {
            // Callers pass openDay false when the business day is already open.
            var ticket = OpenDayAndTicket(openDay);

            // Two apples at 1.50 make a total of 3.00.
            ticket = AddApples(ticket.Id, 2);

            // A cash payment of 10 with change allowed closes the 3.00 ticket with 7 given back;
            // the response is not used.
            Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.BasicInvoice, Payments = new[] { new PaymentDTO { MethodId = 1, IsCash = true, GiveChange = true, Amount = 10m } } }
            });
            // The returned ticket is the one AddApples gave back, with its state from before the
            // close.
            return ticket;
        }

        /// <summary>As IntegrationServices sends: to the administration host's bus, without logging in.</summary>
        /// <summary>The product as the till reads it from the catalogue and sends it back, added to the ticket.</summary>
        protected TicketDTO AddApples(int ticketId, decimal quantity)
        {
            // The product is read for this ticket so that price and VAT come from the catalogue as
            // the server serves them.
            var product = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticketId }).Product;
            // Every field the till would send back is copied, so the line is priced from the
            // product as it was read.
            return Send<AddTicketLineResponse>(new AddTicketLineRequest
            {
                TicketId = ticketId,
                Quantity = quantity,
                Product = new SoldProductDTO
                {
                    ProductName = product.Name, Price = product.Price.Value, VatId = product.VatId, VatRate = product.VatRate,
                    PriceListId = product.PriceListId, PreparationTypeId = product.PreparationTypeId, PreparationOrderId = product.PreparationOrderId,
                    PrintMode = product.PrintMode, SurchargeRate = product.SurchargeRate, SaleFormatId = product.SaleFormatId,
                    SaleFormatName = product.SaleFormatName, SaleFormatRatio = product.SaleFormatRatio
                }
            }).Ticket;
        }

        /// <summary>
        /// A take-away order of three apples for a customer with an e-mail address, ended at the till once the
        /// workplace has take-away settings that notify the customer of its states through the SMTP server on
        /// <paramref name="smtpPort"/>.
        /// </summary>
        protected (int orderId, int customerId) EndTakeAwayOrderOfThreeApples(int smtpPort)
        {
            var account = Send<CreateEmailAccountResponse>(new CreateEmailAccountRequest()).Data;
            account.Name = "Tienda";
            account.Address = "tienda@example.com";
            account.Smtp = "127.0.0.1";
            account.Port = smtpPort;
            account.User = "tienda";
            account.Password = "clave";
            Send<SaveEmailAccountResponse>(new SaveEmailAccountRequest { Data = account });

            // The settings form lists the existing options, and the first of each is chosen;
            // Single holds because only one e-mail account exists.
            var settings = Send<CreateSmartMenuOrderSettingsResponse>(new CreateSmartMenuOrderSettingsRequest()).Data;
            settings.Name = "Para llevar";
            settings.Type = SmartMenuOrderSettingsType.TakeAway;
            settings.EmailAccount = settings.ExistingEmailAccounts.Single();
            settings.NewOrderLocation = settings.ExistingLocations.First();
            settings.Pos = settings.ExistingPos.First();
            settings.User = settings.ExistingUsers.First();
            settings.PaymentMethod = settings.ExistingPaymentMethods.First();
            settings.PriceList = settings.ExistingPriceLists.First();
            // The customer is notified when the order is received, accepted and delivered.
            settings.NotifyOnReceived = settings.NotifyOnAccepted = settings.NotifyOnDelivered = true;
            settings.Services = new[]
            {
                new TakeOutServiceDTO
                {
                    // The service runs every day from midnight to 23:45, taking at most 10 orders
                    // per interval.
                    Name = "Todo el día", StartTime = DateTime.Today, EndTime = DateTime.Today.AddHours(23).AddMinutes(45), MaxOrdersPerInterval = 10,
                    Monday = true, Tuesday = true, Wednesday = true, Thursday = true, Friday = true, Saturday = true, Sunday = true
                }
            };
            Send<SaveSmartMenuOrderSettingsResponse>(new SaveSmartMenuOrderSettingsRequest { Data = settings });
            // Workplace 1 is the one LoadShop puts the till group in; its take-away settings
            // become the ones just saved.
            var workplace = Send<EditWorkplaceResponse>(new EditWorkplaceRequest { Id = 1 }).Data;
            workplace.SmartMenuPaymentSettings.TakeAwaySettings = workplace.ExistingSmartMenuOrderSettings.Single();
            Send<SaveWorkplaceResponse>(new SaveWorkplaceRequest { Data = workplace });

            var customer = Send<CreateCustomerResponse>(new CreateCustomerRequest()).Data;
            customer.FiscalName = "Ana Pérez";
            customer.Email = "ana@example.com";
            customer.CountryCode = "ES";
            customer.ValidForAllPosGroups = true;
            Send<SaveCustomerResponse>(new SaveCustomerRequest { Data = customer });
            // The save response is not used, so the new customer's id is found by its e-mail
            // address.
            var customerId = int.Parse(Query("select Id from Customer where Email = 'ana@example.com'").Single());

            // An order can only be made once the business day is open, as in OpenDayAndTicket.
            Send<OpenBusinessDayResponse>(new OpenBusinessDayRequest { BusinessDay = DateTime.Today, InitialAmount = 0 });
            // The order is placed at the same sale centre and counter that LoadShop set up, for
            // the saved customer.
            var ticket = Send<StartTakeOutOrderResponse>(new StartTakeOutOrderRequest
            {
                Location = new TicketLocationDTO { SaleCenterId = saleCenterId, SaleCenterName = "Tienda", SaleLocationName = "Mostrador" },
                Params = { Type = SalesOrderType.TakeAway, Customer = new BuyerCustomerDTO { Id = customerId, FiscalName = "Ana Pérez", CountryCode = "ES" }, DeliveryDate = DateTime.Now.AddHours(1) }
            }).Ticket;
            AddApples(ticket.Id, 3);
            // Ending the order gives the id of the sale document, which is returned along with the
            // customer's id.
            var orderId = Send<EndTakeOutOrderResponse>(new EndTakeOutOrderRequest
            {
                TicketId = ticket.Id,
                Params = { Type = SalesOrderType.TakeAway, DeliveryDate = DateTime.Now.AddHours(1) }
            }).Sale.DocumentId;
            return (orderId, customerId);
        }

        /// <summary>
        /// Posts to the admin host's port rather than busUrl, still with the till as sender.
        /// </summary>
        protected T SendToAdmin<T>(AbstractMessage request) where T : AbstractMessage
        {
            request.Sender = till;
            return (T)request.Post(client, "http://127.0.0.1:" + serverSettings.HttpAdminPort + "/bus/");
        }

        protected TicketDTO OpenDayAndTicket(bool openDay = true)
        {
            // The day is opened for today with no starting cash.
            if (openDay) Send<OpenBusinessDayResponse>(new OpenBusinessDayRequest { BusinessDay = DateTime.Today, InitialAmount = 0 });
            // The ticket is opened at the "Mostrador" location that LoadShop adds to the sale
            // centre.
            return Send<CreateNewTicketForLocationResponse>(new CreateNewTicketForLocationRequest
            {
                Location = { SaleCenterId = saleCenterId, SaleCenterName = "Tienda", SaleLocationName = "Mostrador" }
            }).Ticket;
        }

        /// <summary>
        /// Sender is overwritten on every call, so any sender a caller sets is replaced by the
        /// till; the result is cast to T.
        /// </summary>
        protected T Send<T>(AbstractMessage request) where T : AbstractMessage
        {
            request.Sender = till;
            return (T)request.Post(client, busUrl);
        }

        /// <summary>
        /// A sale centre with its price list and location, a till selling there and one product
        /// (1.50 with the first VAT), saved as the retail loader saves them.
        /// </summary>
        private int LoadShop()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                // The price list uses VAT-included prices, so the 1.50 set below is what the
                // customer pays.
                var priceList = new PriceList("Tienda", TicketType.VatIncluded);
                var saleCenter = new SaleCenter("Tienda", priceList, new InactivityConfiguration())
                {
                    Warehouse = session.QueryOver<Warehouse>().List().First()
                };
                saleCenter.AddLocation(new SaleLocation("Mostrador"));
                session.Save(priceList);
                // The price list is saved before the sale centre that refers to it; after this
                // save, saleCenter.Id is used in the till's default location.
                session.Save(saleCenter);

                // The till group belongs to workplace 1.
                var group = new PosGroup("Tpvs", session.Get<Workplace>(1));
                var profile = DefaultDisplayProfiles.CreateWebPosForRetail();
                var pos = new Pos("Caja")
                {
                    Group = group,
                    ActionDisplayProfile = profile,
                    DefaultLocation = new DefaultLocation(saleCenter.Id, saleCenter.Name, "Mostrador")
                };
                session.Save(group);
                session.Save(profile);
                // The group and the display profile are saved before the till that refers to them.
                session.Save(pos);

                var units = session.QueryOver<SystemOfMeasurement>().List().First();
                var family = new Family("Fruta");
                var apple = new Product("Manzana") { Family = family, Vat = session.Get<Vat>(1), StockUnit = units.BaseUnit, PurchaseUnit = units.BaseUnit };
                // Apples are sold through their base sale format, whose id the tests use.
                var saleFormat = SaleFormat.Base(apple);
                session.Save(family);
                session.Save(apple);
                session.Save(saleFormat);
                // SetPrice needs the format's id, which exists once the format is saved; 1.5 is
                // the price the sale tests expect.
                priceList.SetPrice(saleFormat.Id, saleFormat.AvgCostPrice, new Prices(1.5m, null, 0), null);
                tx.Commit();

                // The ids are copied after Commit, once the saves have given them values.
                saleCenterId = saleCenter.Id;
                saleFormatId = saleFormat.Id;
                return pos.Id;
            }
        }

        /// <summary>
        /// Runs against this test's database unless db names another one.
        /// </summary>
        protected string[] Query(string sql, HibernateSettings db = null)
        {
            using (var conn = new SqlConnection((db ?? settings).ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    var rows = new System.Collections.Generic.List<string>();
                    while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
                    return rows.ToArray();
                }
            }
        }

        /// <summary>A program of the repository's parts as its build leaves it (<c>bin/Debug</c> of the part).</summary>
        protected static string PartProgram(string part, string exe)
        {
            // The search starts from the test's output folder and climbs parent folders until one
            // contains the named part.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, part))) dir = dir.Parent;
            return Path.Combine(dir.FullName, part, "bin", "Debug", exe);
        }

        /// <summary>
        /// ServerCfg as a user runs it (its own build, beside the repository's parts).
        /// </summary>
        private static void RunServerCfg(params string[] args)
        {
            var exe = PartProgram("CALVILIO.POS.ServerCfgApplication", "ServerCfg.exe");
            // ServerCfg.exe runs under mono, with each argument quoted so that paths containing
            // spaces stay whole.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            using (var process = Process.Start(start))
            {
                // It is given up to 300000 ms, which is five minutes, to finish.
                Assert.True(process.WaitForExit(300000), "ServerCfg did not end");
                // An exit code of 0 is taken to mean the database was made.
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
