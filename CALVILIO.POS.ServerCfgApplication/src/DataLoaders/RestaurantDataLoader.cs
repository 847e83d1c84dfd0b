/*
 * Seeds a new restaurant installation with starter configuration. It does this by overriding the
 * base loader's hook with a fixed, ordered list of Load steps that save entities through the
 * shared NHibernate Session. Later steps read back what earlier ones saved, through Session.List,
 * Session.Get by id 1, or Single/First lookups. The step order is therefore a hard dependency: for
 * example, display profiles must exist before any point of sale is built, and the sale center must
 * exist before take-out settings. The rest of the steps live in other parts of this partial class.
 */
using System;
using System.Drawing;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.NHUtils;
using log4net;
using NHibernate;
using NHibernate.Transform;
using Res = CALVILIO.POS.Common.Localization.Res;
using Color = System.Drawing.Color;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Holders created once per loader instance and kept for its lifetime, so every Load step
        /// of this partial class can reach them.
        /// </summary>
        private readonly Families families = new();
        private readonly Categories categories = new();
        private readonly SaleFormats saleFormats = new();
        private readonly Suppliers suppliers = new();
        private readonly Customers customers = new();
        private readonly Users users = new();
        private readonly SaleCenters saleCenters = new();
        private readonly PredefinedNotes notes = new();

        public RestaurantDataLoader(Services.IImageIdProvider Images, ILog logger, Services.IDefaultVatProvider provider) : base(logger, provider, Images)
        {
            // Defaults to true, so callers that want otherwise must set the property to false
            // after construction.
            LoadSaleFormats = true;
        }

        public bool LoadSaleFormats { get; set; }

        /// <summary>
        /// Runs each step once, in this order. Steps that look data up depend on earlier ones.
        /// LoadPos needs the display profiles and LoadOtherPos needs the pos group.
        /// LoadTakeOutConfigurations needs the sale centers. LoadProductDataSheets needs saved sale
        /// formats. Reordering can make a Single, First or Get fail.
        /// </summary>
        protected override void LoadAdditionalData()
        {
            LoadPaymentMethods();
            LoadDisplayProfiles();
            LoadPos();
            LoadLineCancellationReasons();
            LoadMajorGroups();
            LoadPreparationTypes();
            LoadPreparationOrders();
            AssignMajorGroupsToFamilies();
            LoadOtherPos();
            LoadUsers();
            LoadSuppliers();
            LoadCustomers();
            LoadSaleCenters();
            LoadKitchenPrinters();
            LoadFamilies();
            LoadCategories();
            LoadMap();
            LoadProducts();
            LoadMenus();
            LoadPrices();
            LoadExtraSaleFormats();
            LoadOffers();
            LoadPreparationOptions();
            LoadTicketLineNotes();
            LoadAgoraTemplates();
            LoadSampleEmailing();
            LoadKitchenDisplays();
            LoadNamedDiscounts();
            LoadCustomActions();
            LoadPredefinedNotes();
            LoadProductDataSheets();
            ConfigureKitchenPrintTemplates();
            LoadTakeOutConfigurations();
        }

        /// <summary>
        /// The second constructor argument gives each course its position, from 0 to 3. Only the
        /// starters and main courses entries are created with CanBeRequested set to true.
        /// </summary>
        private void LoadPreparationOrders()
        {
            Session.Save(new PreparationOrder(
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_BEVERAGES), 0) { CanBeRequested = false });
            Session.Save(new PreparationOrder(
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_STARTERS), 1) { CanBeRequested = true });
            Session.Save(new PreparationOrder(
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_MAIN_COURSES), 2) { CanBeRequested = true });
            Session.Save(new PreparationOrder(
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_DESSERTS), 3) { CanBeRequested = false });
        }

        /// <summary>
        /// Creates two preparation types, one for the bar and one for the kitchen, named through
        /// localized resources.
        /// </summary>
        private void LoadPreparationTypes()
        {
            Session.Save(new PreparationType(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_BAR)));
            Session.Save(new PreparationType(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_KITCHEN)));
        }

        /// <summary>
        /// Saves a single localized cancellation reason for unknown causes.
        /// </summary>
        private void LoadLineCancellationReasons()
        {
            Session.Save(new LineCancellationReason(
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_UNKNOWN_LINE_CANCELLATION_REASON)));
        }

        /// <summary>
        /// Saves two localized major groups, one for beverages and one for food. These must exist
        /// before AssignMajorGroupsToFamilies runs.
        /// </summary>
        private void LoadMajorGroups()
        {
            Session.Save(new Domain.Catalogue.MajorGroup(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP)));
            Session.Save(new Domain.Catalogue.MajorGroup(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP)));
        }

        /// <summary>
        /// Single throws unless the print template repository holds exactly one EscPosTemplate.
        /// First throws if no POS-type action display profile has been saved.
        /// </summary>
        private void LoadPos()
        {
            var plantilla = Environment.PrintTemplateRepository
                                       .FindAll<EscPosTemplate>()
                                       .Single();
            var actionDisplayProfile = Session
                      .List<ActionDisplayProfile>()
                      .First(x => x.Type == PosType.POS);

            // Attaches the group to the workplace with id 1, so that workplace must already be in
            // the database.
            var grupo = new PosGroup(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_POS_GROUP), Session.Get<Workplace>(1));
            // The ticket, both invoice kinds and the delivery note all use printer "PR80" and the
            // one template. The cash drawer and coupons also go to "PR80".
            var pos = new Pos(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_POS_NAME))
                      {
                          Group = grupo,
                          ActionDisplayProfile = actionDisplayProfile,
                          TicketOptions =
                          {
                              PrinterName = "PR80",
                              PrintTemplate = plantilla
                          },
                          BasicInvoiceOptions =
                          {
                              PrinterName = "PR80",
                              PrintTemplate = plantilla
                          },
                          StandardInvoiceOptions =
                          {
                              PrinterName = "PR80",
                              PrintTemplate = plantilla
                          },
                          DeliveryNoteOptions =
                          {
                              PrinterName = "PR80",
                              PrintTemplate = plantilla
                          },
                          CashdrawerPrinter = "PR80",
                          CouponPrinter = "PR80",
                          SearchMode = SearchMode.ProductGroup
                      };

            // The group is passed before the pos that refers to it.
            Session.SaveAll(grupo, pos);
        }

        private void LoadDisplayProfiles()
        {
            Session.Save(DefaultDisplayProfiles.CreateSmartphone());
            Session.Save(DefaultDisplayProfiles.CreateTablet());
            Session.Save(DefaultDisplayProfiles.CreateWebPos());
        }

        /// <summary>
        /// Creates one payment method. It accepts overpayment without giving change, is left out of
        /// the balance, opens the cash drawer, records no tip, and is valid for both sales and
        /// phone orders.
        /// </summary>
        private void LoadPaymentMethods()
        {
            var method = new PaymentMethod(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_RESTAURANT_CHECK))
                         {
                             AllowOverPaid = true,
                             GiveChange = false,
                             IncludeInBalance = false,
                             OpenCashDrawer = true,
                             RegisterTip = false,
                             IsValidForSale = true,
                             IsValidForPhoneOrder = true,
                             Style = new Style(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_RESTAURANT_CHECK),
                                               Color.Empty,
                                               Images.ForPaymentMethod("restaurant_check"))
                         };
            Session.Save(method);
        }

        /// <summary>
        /// Builds two take-out setups, take-away and home delivery. Both are bound to the point of
        /// sale and the sale center with id 1, and both use hard-coded PaymentMethodId 1 and UserId
        /// 2. If either Get returns null, the property access below throws.
        /// </summary>
        private void LoadTakeOutConfigurations()
        {
            var pos = Session.Get<PosBase>(1);
            var centroVenta = Session.Get<SaleCenter>(1);
            // Open all seven days from 16:00 to 22:30. Only the time parts of StartTime and
            // EndTime differ from the delivery service.
            var takeAwayService = new TakeOutService
            {
                Name = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_TAKE_AWAY_SERVICE),
                Schedule =
                {
                    FromDate = new DateTime(2021, 1, 1),
                    ToDate = new DateTime(2040, 12, 31),
                    StartTime = new DateTime(2000, 1, 1, 16, 0, 0),
                    EndTime = new DateTime(2000, 1, 1, 22, 30, 0),
                    Monday = true,
                    Tuesday = true,
                    Wednesday = true,
                    Thursday = true,
                    Friday = true,
                    Sunday = true,
                    Saturday = true,
                },
                MaxOrdersPerInterval = 9999
            };
            // Same shape as take-away, but the daily window runs from 12:30 to 22:00.
            var deliveryService = new TakeOutService
            {
                Name = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_DELIVERY_SERVICE),
                Schedule =
                {
                    FromDate = new DateTime(2021, 1, 1),
                    ToDate = new DateTime(2040, 12, 31),
                    StartTime = new DateTime(2000, 1, 1, 12, 30, 0),
                    EndTime = new DateTime(2000, 1, 1, 22, 0, 0),
                    Monday = true,
                    Tuesday = true,
                    Wednesday = true,
                    Thursday = true,
                    Friday = true,
                    Sunday = true,
                    Saturday = true,
                },
                MaxOrdersPerInterval = 9999
            };
            // Take-away allows no orders for another day and issues no invoice when a paid order
            // arrives. It has a 30-minute delivery time and a minimum order of 0. Paid orders
            // start as Preparing and unpaid ones as New.
            var settingsTakeAway = new TakeAwaySettings
                                   {
                                       Name = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_TAKE_AWAY_SETTINGS),
                                       AllowOrdersForAnotherDay = false,
                                       AllowSelectDeliveryTime = true,
                                       DeliveryTime = new TimeSpan(0, 30, 0),
                                       EmitInvoiceOnNewPaidOrder = false,
                                       InvoicedOrderStatus = null,
                                       MinOrderAmount = 0,
                                       NewCustomerType = CustomerType.Null,
                                       NewOrderLocation = new DefaultLocation(centroVenta.Id, centroVenta.Name, centroVenta.Locations.First().Name),
                                       NewPaidOrderStatus = DeliveryStatus.Preparing,
                                       NewUnpaidOrderStatus = DeliveryStatus.New,
                                       NotificationOptions = new TakeOutNotificationOptions
                                                             {
                                                             },
                                       PayOnDelivery = true,
                                       PayOnOrder = false,
                                       PaymentMethodId = 1,
                                       PosId = pos.Id,
                                       UserId = 2
                                   };
            // Links the settings to the take-away service alone.
            settingsTakeAway.SetServices(takeAwayService.AsArray());

            //HOME DELIVERY
            var deliveryArea = new DeliveryArea(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_DELIVERY_SETTINGS_AREA))
                        {
                            DeliveryTime = new TimeSpan(1, 0, 0),
                            MinOrderAmount = 8
                        };
            // The area boundary is the polygon traced by these fourteen decimal latitude/longitude
            // points, in order.
            deliveryArea.SetCoordinates(new[] {
                                           new Coordinate(43.56404439451219m, -9.739179374900006m),
                                           new Coordinate(44.16602176404612m, -7.849530937400006m),
                                           new Coordinate(43.69128161369615m, -1.8729684374000066m),
                                           new Coordinate(42.77884263973355m, 0.36824250009001336m),
                                           new Coordinate(42.82720625387462m, 1.5987112501000134m),
                                           new Coordinate(42.5850101847675m, 2.3457815626000134m),
                                           new Coordinate(42.504068217219064m, 3.6641409376000134m),
                                           new Coordinate(40.863233802161425m, 3.4444143751000134m),
                                           new Coordinate(40.12804028098769m, 0.8955862501000134m),
                                           new Coordinate(39.19774846331517m, 0.34626984385001336m),
                                           new Coordinate(38.06492818871515m, 0.32429718760001336m),
                                           new Coordinate(36.13739859218553m, -2.6200387499000066m),
                                           new Coordinate(35.906371782534244m, -7.432050468650006m),
                                           new Coordinate(39.299842965223775m, -10.837812187400006m)
                                       });

            // Unlike take-away, delivery allows orders for another day and issues an invoice on a
            // new paid order. It sets no MinOrderAmount or DeliveryTime of its own here; those
            // values sit on the area.
            var settingsDelivery = new DeliverySettings
                                   {
                                       Name = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_DELIVERY_SETTINGS),
                                       AllowOrdersForAnotherDay = true,
                                       AllowSelectDeliveryTime = true,
                                       EmitInvoiceOnNewPaidOrder = true,
                                       InvoicedOrderStatus = null,
                                       NewCustomerType = CustomerType.Null,
                                       NewOrderLocation = new DefaultLocation(centroVenta.Id, centroVenta.Name, centroVenta.Locations.First().Name),
                                       NewPaidOrderStatus = DeliveryStatus.Preparing,
                                       NewUnpaidOrderStatus = DeliveryStatus.New,
                                       NotificationOptions = new TakeOutNotificationOptions
                                                             {
                                                             },
                                       PayOnDelivery = true,
                                       PayOnOrder = false,
                                       PaymentMethodId = 1,
                                       PosId = pos.Id,
                                       UserId = 2
                                   };

            // Services and areas are attached before the save, so both settings objects go to
            // SaveAll fully built.
            settingsDelivery.SetServices(deliveryService.AsArray());
            settingsDelivery.SetAreas(deliveryArea.AsArray());
            Session.SaveAll(settingsTakeAway, settingsDelivery);
        }

        /// <summary>
        /// Sets ShowOrderId on every kitchen print template the query returns. No explicit Save is
        /// called. The change relies on NHibernate tracking the loaded entities and writing them at
        /// flush.
        /// </summary>
        private void ConfigureKitchenPrintTemplates()
        {
            Session.List<KitchenPrintTemplate>().Each(x => x.ShowOrderId = true);
        }

        /// <summary>
        /// DistinctRootEntity collapses duplicate root rows that joined fetches can produce.
        /// Distinct on Product then keeps one entry per product. For example, three sale formats
        /// over two products give two data sheets.
        /// </summary>
        private void LoadProductDataSheets()
        {
            var saleFormats = Session
                              .QueryOver<SaleFormat>()
                              .TransformUsing(Transformers.DistinctRootEntity)
                              .List();

            var dataSheets = saleFormats.Select(sf => sf.Product)
                                        .Distinct()
                                        .Select(p => new ProductDataSheet(string.Empty, Guid.Empty, p))
                                        .ToArray();

            Session.SaveAll(dataSheets);
        }

        /// <summary>
        /// The group is read before LoadSmartphone adds a second PosGroup. Reading it afterwards
        /// would make this Single throw. Point of sale 1 is the source of the printing options
        /// copied into both devices.
        /// </summary>
        private void LoadOtherPos()
        {
            var posGroup = Session.List<PosGroup>().Single();
            var pos = Session.Get<PosBase>(1);
            LoadSmartphone(posGroup, pos);
            LoadTablet(posGroup, pos);
        }

        /// <summary>
        /// Single throws unless exactly one TABLET-type profile exists. LoadDisplayProfiles saves
        /// one.
        /// </summary>
        private void LoadTablet(PosGroup tpvs, PosBase pos)
        {
            var actionDisplayProfile = Session
                      .List<ActionDisplayProfile>()
                      .Single(x => x.Type == PosType.TABLET);
            // The tablet joins the existing group. It takes the point of sale's ticket, invoice,
            // delivery note, cash drawer and coupon settings as they are, and it allows cash
            // transactions.
            var tablet = new Tablet(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_TABLET))
                         {
                             AllowCashTransactions = true,
                             Group = tpvs,
                             ActionDisplayProfile = actionDisplayProfile,
                             TicketOptions = pos.TicketOptions,
                             StandardInvoiceOptions = pos.StandardInvoiceOptions,
                             BasicInvoiceOptions = pos.BasicInvoiceOptions,
                             DeliveryNoteOptions = pos.DeliveryNoteOptions,
                             CashdrawerPrinter = pos.CashdrawerPrinter,
                             CouponPrinter = pos.CouponPrinter
                         };
            Session.SaveAll(tablet);
        }

        /// <summary>
        /// Unlike the tablet, the smartphone gets a new group of its own, created on the same
        /// workplace as the existing group.
        /// </summary>
        private void LoadSmartphone(PosGroup tpvs, PosBase pos)
        {
            var smartphoneGroup = new PosGroup(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMARTPHONES_GROUP),
                                           tpvs.Workplace);

            // Single throws unless exactly one SMARTPHONE-type profile exists.
            var actionDisplayProfile = Session
                       .List<ActionDisplayProfile>()
                       .Single(x => x.Type == PosType.SMARTPHONE);

            // Takes the same printing settings from point of sale 1 as the tablet and also allows
            // cash transactions. The only differences are its group and its profile.
            var smartphone = new Smartphone(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMARTPHONE))
                         {
                             AllowCashTransactions = true,
                             Group = smartphoneGroup,
                             ActionDisplayProfile = actionDisplayProfile,
                             TicketOptions = pos.TicketOptions,
                             StandardInvoiceOptions = pos.StandardInvoiceOptions,
                             BasicInvoiceOptions = pos.BasicInvoiceOptions,
                             DeliveryNoteOptions = pos.DeliveryNoteOptions,
                             CashdrawerPrinter = pos.CashdrawerPrinter,
                             CouponPrinter = pos.CouponPrinter
                         };
            // The new group is passed before the smartphone that refers to it.
            Session.SaveAll(smartphoneGroup, smartphone);
        }
    }
}
