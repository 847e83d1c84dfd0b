/*
 * Saves a smart menu order settings record from an edit DTO. It loads the existing settings of the
 * requested kind by id, or creates a new one, then overwrites its fields from the DTO, saves it
 * through the repository and registers an audit event. GetSettings fills the object in a fixed
 * order: common fields first, then one step per kind. Each kind step returns early unless the DTO
 * type matches; the take-out step serves every type other than scan-and-pay and table order. Kind
 * steps cast with As<T>, so they rely on GetOrCreateSettings having built the matching subtype for
 * the same dto.Type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    using SmartMenuOrderSettings = CALVILIO.POS.Domain.Restaurant.SmartMenuOrderSettings;

    public class SaveSmartMenuOrderSettingsHandler : AutoCommitMessageHandler<SaveSmartMenuOrderSettingsRequest>
    {
        private readonly ISmartMenuOrderSettingsRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomerTypeRepository customerTypeRepository;
        private readonly IEmailAccountRepository emailAccountRepository;
        private readonly IMapper<DefaultLocationDTO, DefaultLocation> locationMapper;
        private readonly IPriceListRepository priceListRepository;

        public SaveSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository, IAuditEventDAO auditory,
            ICustomerTypeRepository customerTypeRepository, IEmailAccountRepository emailAccountRepository,
            IMapper<DefaultLocationDTO, DefaultLocation> locationMapper, IPriceListRepository priceListRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.customerTypeRepository = customerTypeRepository;
            this.emailAccountRepository = emailAccountRepository;
            this.locationMapper = locationMapper;
            this.priceListRepository = priceListRepository;
        }

        /// <summary>
        /// The settings are saved before the audit event is built, so the audit text and details
        /// describe the values just stored. A failure in GetSettings or Save happens before
        /// anything is audited.
        /// </summary>
        protected override AbstractMessage Process(SaveSmartMenuOrderSettingsRequest request)
        {
            var settings = GetSettings(request.Data);

            repository.Save(settings);

            auditory.Register(Audit.Event(AuditEventType.SmartMenuOrderSettings_Save, request)
                .Text(Res.Msg.MSG_SMART_MENU_ORDER_SETTINGS_SAVED, Audit.String(settings))
                .Details(Audit.Details(settings)));

            return new SaveSmartMenuOrderSettingsResponse();
        }

        private SmartMenuOrderSettings GetSettings(SmartMenuOrderSettingsForEditionDTO dto)
        {
            // The returned object is either a stored record or a fresh instance. Either way, the
            // steps below assign every field they handle, so DTO values replace what was stored.
            var settings = GetOrCreateSettings(dto);
            
            AddCommonSettingsProperties(settings, dto);
            AddScanAndPaySettingsProperties(settings, dto);
            AddTableOrderSettingsProperties(settings, dto);
            AddTakeOutSettingsProperties(settings, dto);
            AddDeliverySettingsProperties(settings, dto);
            AddTakeAwaySettingsProperties(settings, dto);
            
            return settings;
        }

        private void AddScanAndPaySettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            if (dto.Type != SmartMenuOrderSettingsType.ScanAndPay)
                return;
            
            // Only the scan-and-pay kind carries the split-payment flag; other DTO types leave it
            // untouched.
            settings.As<ScanAndPaySettings>().AllowSplitPayments = dto.AllowSplitPayments;
        }

        private void AddTableOrderSettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            if (dto.Type != SmartMenuOrderSettingsType.TableOrder)
                return;
            
            settings.As<TableOrderSettings>().EmitInvoiceOnPaidOrder = dto.EmitInvoiceOnNewPaidOrder;
            settings.As<TableOrderSettings>().PayOnDelivery = dto.PayOnDelivery;
            settings.As<TableOrderSettings>().PreparePaidOrder = dto.TableOrderPreparePaidOrder;
            settings.As<TableOrderSettings>().PrepareUnpaidOrder = dto.TableOrderPrepareUnpaidOrder;
            settings.As<TableOrderSettings>().PayOnOrder = dto.PayOnOrder;
            // Only the customer's Id is stored, so TableOrderCustomer must be non-null or this
            // line throws.
            settings.As<TableOrderSettings>().CustomerId = dto.TableOrderCustomer.Id;
        }

        /// <summary>
        /// The concrete subtype is chosen by dto.Type, and any type other than the first three
        /// falls through to TakeAway. When no record matches dto.Id, as with a new record, a new
        /// empty instance of that subtype is returned.
        /// </summary>
        private SmartMenuOrderSettings GetOrCreateSettings(SmartMenuOrderSettingsForEditionDTO dto)
        {
            if (dto.Type == SmartMenuOrderSettingsType.ScanAndPay)
                return repository.FindById<ScanAndPaySettings>(dto.Id) ?? new ScanAndPaySettings();
            
            if (dto.Type == SmartMenuOrderSettingsType.TableOrder)
                return repository.FindById<TableOrderSettings>(dto.Id) ?? new TableOrderSettings();
            
            if (dto.Type == SmartMenuOrderSettingsType.Delivery)
                return repository.FindById<DeliverySettings>(dto.Id) ?? new DeliverySettings();
            
            return repository.FindById<TakeAwaySettings>(dto.Id) ?? new TakeAwaySettings();
        }

        private void AddCommonSettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            // Name is trimmed before it is stored. Name, Pos, User and PaymentMethod must all be
            // non-null, since each is dereferenced here.
            settings.Name = dto.Name.Trim();
            settings.PosId = dto.Pos.Id;
            settings.UserId = dto.User.Id;
            settings.PaymentMethodId = dto.PaymentMethod.Id;
            settings.AskForTableCompanions = dto.AskForTableCompanions;
        }

        private void AddTakeOutSettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            // This step runs for Delivery, TakeAway and any other type not excluded here, so those
            // settings must be castable to TakeOutSettings.
            if (dto.Type == SmartMenuOrderSettingsType.ScanAndPay || dto.Type == SmartMenuOrderSettingsType.TableOrder)
                return;

            // Ids that match no record resolve to the types' Null objects instead of null, so
            // these three references are always set to some object.
            var customerType = customerTypeRepository.FindById(dto.NewCustomerType.Id) ?? CustomerType.Null;
            var emailAccount = emailAccountRepository.FindById(dto.EmailAccount.Id) ?? EmailAccount.Null;
            var priceList = priceListRepository.FindById(dto.PriceList.Id) ?? PriceList.Null;

            settings.As<TakeOutSettings>().NewCustomerType = customerType;
            settings.As<TakeOutSettings>().NewPaidOrderStatus = dto.NewPaidOrderStatus;
            settings.As<TakeOutSettings>().NewUnpaidOrderStatus = dto.NewUnpaidOrderStatus;
            settings.As<TakeOutSettings>().NewUnpaidOrderStatus = dto.NewUnpaidOrderStatus;
            settings.As<TakeOutSettings>().NotificationOptions = new TakeOutNotificationOptions
            {
                OnAccepted = dto.NotifyOnAccepted,
                OnDelivered = dto.NotifyOnDelivered,
                OnDelivering = dto.NotifyOnDelivering,
                OnPrepared = dto.NotifyOnPrepared,
                OnPreparing = dto.NotifyOnPreparing,
                OnReceived = dto.NotifyOnReceived,
                OnRejected = dto.NotifyOnRejected
            };
            settings.As<TakeOutSettings>().PayOnDelivery = dto.PayOnDelivery;
            // The ask flag only holds when pay-on-delivery is on. For example, PayOnDelivery false
            // with AskForPaymentMethodOnDelivery true stores false.
            settings.As<TakeOutSettings>().AskForPaymentMethodOnDelivery = dto.PayOnDelivery && dto.AskForPaymentMethodOnDelivery;
            settings.As<TakeOutSettings>().PayOnOrder = dto.PayOnOrder;
            settings.As<TakeOutSettings>().AllowSelectDeliveryTime = dto.AllowSelectDeliveryTime;
            // Orders for another day depend on delivery-time selection in the same way. Both DTO
            // flags must be true for this to be stored as true.
            settings.As<TakeOutSettings>().AllowOrdersForAnotherDay = dto.AllowSelectDeliveryTime && dto.AllowOrdersForAnotherDay;
            // A null MaxOrdersDays in the DTO stores the default of 7 days.
            settings.As<TakeOutSettings>().MaxOrderDays = dto.MaxOrdersDays ?? 7;
            settings.As<TakeOutSettings>().PriceList = priceList;
            // Every service gets a schedule whose date range is fixed to the whole of the year
            // 2000. Only its start and end times, weekdays and per-interval order cap come from
            // the DTO, and the full list is rebuilt from the DTO on each save.
            settings.As<TakeOutSettings>().SetServices(dto.Services.Select(x => new TakeOutService(x.Name)
            {
                Schedule =
                {
                    FromDate = new DateTime(2000, 1, 1),
                    ToDate = new DateTime(2000, 12, 31),
                    StartTime = x.StartTime,
                    EndTime = x.EndTime,
                    Monday = x.Monday,
                    Tuesday = x.Tuesday,
                    Wednesday = x.Wednesday,
                    Thursday = x.Thursday,
                    Friday = x.Friday,
                    Sunday = x.Sunday,
                    Saturday = x.Saturday
                },
                MaxOrdersPerInterval = x.MaxOrdersPerInterval
            }).ToArray());
            // These email settings are written after NotificationOptions was replaced above.
            // Moving them before that assignment would leave them on the discarded options object.
            settings.As<TakeOutSettings>().NotificationOptions.EmailAccount = emailAccount;
            settings.As<TakeOutSettings>().NotificationOptions.EmailFormat.Header = dto.EmailHeader;
            settings.As<TakeOutSettings>().NotificationOptions.EmailFormat.Footer = dto.EmailFooter;
            settings.As<TakeOutSettings>().NotificationOptions.EmailFormat.AccentColor = dto.EmailAccentColor;
            settings.As<TakeOutSettings>().EmitInvoiceOnNewPaidOrder = dto.EmitInvoiceOnNewPaidOrder;
            settings.As<TakeOutSettings>().InvoicedOrderStatus = dto.InvoicedOrderStatus;
            // The default location DTO is converted to the domain type through the injected
            // mapper, not copied field by field.
            settings.As<TakeOutSettings>().NewOrderLocation = locationMapper.Map(dto.NewOrderLocation);
        }

        private void AddDeliverySettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            if (dto.Type != SmartMenuOrderSettingsType.Delivery)
                return;
            
            // Delivery areas are rebuilt from the DTO on each save. Minutes become a TimeSpan (45
            // gives 45 minutes), only the sale format's Id is kept, and
            // SetIdFromIntegrationServices is given the DTO area id.
            var areas = dto.DeliveryAreas.Select(x =>
            {
                var area = new DeliveryArea(x.Name)
                {
                    MinOrderAmount = x.MinOrderAmount,
                    DeliveryTime = TimeSpan.FromMinutes(x.DeliveryTimeInMinutes),
                    ShippingCost = x.ShippingCost,
                    ShippingSaleFormatId = x.ShippingSaleFormat.Id
                }.SetIdFromIntegrationServices(x.Id);

                // Coordinates are copied in the DTO's order as latitude/longitude pairs.
                area.SetCoordinates(x.Coordinates.Select(c => new Coordinate(c.Latitude, c.Longitude)).ToArray());

                return area;
            }).ToArray();

            // The built array is handed over whole through SetAreas rather than added area by
            // area.
            settings.As<DeliverySettings>().SetAreas(areas);
        }
        
        private void AddTakeAwaySettingsProperties(SmartMenuOrderSettings settings, SmartMenuOrderSettingsForEditionDTO dto)
        {
            if (dto.Type != SmartMenuOrderSettingsType.TakeAway)
                return;
            
            settings.As<TakeAwaySettings>().MinOrderAmount = dto.TakeAwayMinOrderAmount;
            // The DTO's minute count becomes a TimeSpan; for example, 20 gives a 20-minute
            // delivery time.
            settings.As<TakeAwaySettings>().DeliveryTime = TimeSpan.FromMinutes(dto.TakeAwayDeliveryTimeInMinutes);
        }
    }
}
