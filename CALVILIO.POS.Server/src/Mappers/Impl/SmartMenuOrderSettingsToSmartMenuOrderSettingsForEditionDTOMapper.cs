/*
 * Builds the data for a smart-menu order settings edit form: the current values of one settings
 * object plus the lists of choices the form offers. Map reads every repository it was given on
 * each call and loads the server settings, which decide which order types are offered. Values
 * belonging to a settings kind are read only when source.Is<T>() matches that kind; otherwise each
 * field gets a fixed fallback such as false, zero, null, an empty string or a new empty DTO. The
 * selected point of sale, user and payment method are looked up in the lists built at the start of
 * Map, so those lists and the selections always agree.
 */
using System;
using System.Drawing;
using System.Linq;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Maps one SmartMenuOrderSettings to its edit DTO. All state is read-only after construction,
    /// and each Map call queries the repositories again.
    /// </summary>
    public class SmartMenuOrderSettingsToSmartMenuOrderSettingsForEditionDTOMapper :
        IMapper<SmartMenuOrderSettings, SmartMenuOrderSettingsForEditionDTO>
    {
        private readonly IMapper<EmailAccount, EmailAccountInListDTO> emailAccountMapper;
        private readonly IEmailAccountRepository emailAccountRepository;

        private readonly ICustomerTypeRepository customerTypeRepository;
        private readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;

        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IMapper<DefaultLocation, DefaultLocationDTO> locationMapper;

        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IMapper<SaleFormat, SaleFormatInListDTO> saleFormatMapper;

        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> paymentMethodMapper;

        private readonly IMapper<PosBase, PosInListDTO> posMapper;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<User, UserInListDTO> userMapper;

        /// <summary>
        /// Loaded on every Map call, so a change to the delivery module setting shows up on the
        /// next mapping.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;

        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<Customer, CustomerInListDTO> customerMapper;

        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly IPriceListRepository priceListRepository;

        /// <summary>
        /// Stores each dependency as given. No argument is checked for null here, so a null one
        /// fails only when Map uses it.
        /// </summary>
        public SmartMenuOrderSettingsToSmartMenuOrderSettingsForEditionDTOMapper(
            IMapper<EmailAccount, EmailAccountInListDTO> emailAccountMapper,
            IEmailAccountRepository emailAccountRepository,
            ICustomerTypeRepository customerTypeRepository,
            IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper,
            ISaleCenterRepository saleCenterRepository,
            IMapper<DefaultLocation, DefaultLocationDTO> locationMapper,
            ISaleFormatRepository saleFormatRepository,
            IMapper<SaleFormat, SaleFormatInListDTO> saleFormatMapper,
            IPaymentMethodRepository paymentMethodRepository,
            IMapper<PaymentMethod, PaymentMethodInListDTO> paymentMethodMapper,
            IMapper<PosBase, PosInListDTO> posMapper,
            IUserRepository userRepository,
            IPosRepository posRepository,
            IMapper<User, UserInListDTO> userMapper,
            IObjectPersister<ServerSettings> settingsStore,
            ICustomerRepository customerRepository,
            IMapper<Customer, CustomerInListDTO> customerMapper,
            IMapper<PriceList, PriceListInListDTO> priceListMapper,
            IPriceListRepository priceListRepository)
        {
            this.emailAccountMapper = emailAccountMapper;
            this.emailAccountRepository = emailAccountRepository;
            this.customerTypeRepository = customerTypeRepository;
            this.customerTypeMapper = customerTypeMapper;
            this.saleCenterRepository = saleCenterRepository;
            this.locationMapper = locationMapper;
            this.saleFormatRepository = saleFormatRepository;
            this.saleFormatMapper = saleFormatMapper;
            this.paymentMethodMapper = paymentMethodMapper;
            this.paymentMethodRepository = paymentMethodRepository;
            this.posMapper = posMapper;
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.userMapper = userMapper;
            this.settingsStore = settingsStore;
            this.customerRepository = customerRepository;
            this.customerMapper = customerMapper;
            this.priceListMapper = priceListMapper;
            this.priceListRepository = priceListRepository;
        }

        /// <summary>
        /// Builds the DTO in one pass. The payment method, point of sale and user lists are built
        /// first because the selected values near the end are looked up in them.
        /// </summary>
        public SmartMenuOrderSettingsForEditionDTO Map(SmartMenuOrderSettings source)
        {
            // Only payment methods valid for sale are listed. A saved PaymentMethodId that points
            // to another method finds no match later and becomes an empty DTO.
            var paymentMethodDTOs = paymentMethodRepository.FindAll()
                .Where(paymentMethod => paymentMethod.IsValidForSale)
                .Select(paymentMethodMapper.Map)
                .ToArray();

            // Only points of sale that allow cash transactions are listed. The same rule applies
            // to the saved PosId, which falls back to an empty DTO when it is not in this list.
            var posDTOs = posRepository.FindAll()
                .Where(x => x.AllowCashTransactions)
                .Select(posMapper.Map)
                .ToArray();

            var userDTOs = userRepository.FindAll()
                .Select(userMapper.Map)
                .ToArray();

            var settings = settingsStore.Load();
            // With the delivery module on, every SmartMenuOrderSettingsType value is offered; with
            // it off, the form may offer only TakeAway.
            var deliveryTypes = settings.EnableDeliveryModule
                ? Enum.GetValues(typeof(SmartMenuOrderSettingsType)).Cast<SmartMenuOrderSettingsType>().ToArray()
                : new[] { SmartMenuOrderSettingsType.TakeAway };

            // Delivery areas exist only for DeliverySettings; other kinds get an empty array. The
            // int cast cuts off partial minutes, so an area time of 12.5 minutes shows as 12. When
            // the shipping sale format lookup yields no value, the area carries an empty
            // SaleFormatInListDTO instead of null.
            var deliveryAreaDTOs = source.Is<DeliverySettings>()
                ? source.As<DeliverySettings>().Areas
                    .Select(area => new DeliveryAreaDTO
                    {
                        Id = area.Id,
                        DeliveryTimeInMinutes = (int)area.DeliveryTime.TotalMinutes,
                        Coordinates = area.Coordinates.Select(x => new CoordinateDTO
                        {
                            Latitude = x.Latitude,
                            Longitude = x.Longitude
                        }).ToArray(),
                        MinOrderAmount = area.MinOrderAmount,
                        ShippingCost = area.ShippingCost,
                        Name = area.Name,
                        ShippingSaleFormat = saleFormatRepository.FindById(area.ShippingSaleFormatId).ToMaybe()
                            .Convert(saleFormatMapper.Map)
                            .GetValueOr(new SaleFormatInListDTO())
                    })
                    .ToArray()
                : new DeliveryAreaDTO[0];

            var result = new SmartMenuOrderSettingsForEditionDTO
            {
                Id = source.Id,
                Name = source.Name,
                DeliveryAreas = deliveryAreaDTOs
            };

            // The email account and the email header, footer and colour are read only for
            // TakeOutSettings. Other kinds get an empty account DTO, empty strings and
            // Color.Empty.
            result.EmailAccount = source.Is<TakeOutSettings>() ?
                emailAccountMapper.Map(source.As<TakeOutSettings>().NotificationOptions.EmailAccount) :
                new EmailAccountInListDTO();

            result.EmailHeader = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().NotificationOptions.EmailFormat.Header :
                string.Empty;

            result.EmailFooter = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().NotificationOptions.EmailFormat.Footer :
                string.Empty;

            result.EmailAccentColor = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().NotificationOptions.EmailFormat.AccentColor :
                System.Drawing.Color.Empty;

            result.ExistingTypes = deliveryTypes;

            result.ExistingEmailAccounts = emailAccountRepository.FindAll()
                .Select(emailAccountMapper.Map).ToArray();

            result.ExistingCustomerTypes = customerTypeRepository.FindAll()
                .Select(customerTypeMapper.Map)
                .ToArray();

            // One form flag stands for two source fields: EmitInvoiceOnNewPaidOrder on
            // TakeOutSettings and EmitInvoiceOnPaidOrder on TableOrderSettings. It is false for
            // any other kind.
            result.EmitInvoiceOnNewPaidOrder =
                (source.Is<TakeOutSettings>() && source.As<TakeOutSettings>().EmitInvoiceOnNewPaidOrder) ||
                (source.Is<TableOrderSettings>() && source.As<TableOrderSettings>().EmitInvoiceOnPaidOrder);

            // Lists every DeliveryStatus value so the form can offer them for the status fields
            // below.
            result.ExistingDeliveryStatuses = Enum.GetValues(typeof(DeliveryStatus))
                .Cast<DeliveryStatus>().ToArray();

            // Uses null when no value applies. The paid and unpaid status fields below use
            // default(DeliveryStatus) instead, so the form cannot tell their fallback from a real
            // first enum value.
            result.InvoicedOrderStatus = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().InvoicedOrderStatus :
                (DeliveryStatus?)null;

            result.NewCustomerType = source.Is<TakeOutSettings>() ?
                customerTypeMapper.Map(source.As<TakeOutSettings>().NewCustomerType) :
                new CustomerTypeInListDTO();

            result.NewPaidOrderStatus = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().NewPaidOrderStatus :
                default(DeliveryStatus);

            result.NewUnpaidOrderStatus = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().NewUnpaidOrderStatus :
                default(DeliveryStatus);

            // Each notification flag is true only for TakeOutSettings with the matching option
            // set. The && stops before NotificationOptions is read for any other kind.
            result.NotifyOnAccepted = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnAccepted;

            result.NotifyOnDelivered = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnDelivered;

            result.NotifyOnDelivering = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnDelivering;

            result.NotifyOnPrepared = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnPrepared;

            result.NotifyOnPreparing = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnPreparing;

            result.NotifyOnReceived = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnReceived;

            result.NotifyOnRejected = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().NotificationOptions.OnRejected;

            // Payment on delivery and payment on order each combine the TakeOutSettings and
            // TableOrderSettings fields of the same name. A kind that is neither gets false.
            result.PayOnDelivery = (source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().PayOnDelivery) ||
                (source.Is<TableOrderSettings>() && source.As<TableOrderSettings>().PayOnDelivery);

            result.AskForPaymentMethodOnDelivery = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().AskForPaymentMethodOnDelivery;

            result.PayOnOrder = (source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().PayOnOrder) ||
                (source.Is<TableOrderSettings>() && source.As<TableOrderSettings>().PayOnOrder);

            result.AllowOrdersForAnotherDay = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().AllowOrdersForAnotherDay;

            // MaxOrdersDays is null rather than zero for kinds other than TakeOutSettings, so "not
            // applicable" stays apart from a limit of zero days.
            result.MaxOrdersDays = source.Is<TakeOutSettings>() ?
                (int?)source.As<TakeOutSettings>().MaxOrderDays : null;

            result.AllowSelectDeliveryTime = source.Is<TakeOutSettings>() &&
                source.As<TakeOutSettings>().AllowSelectDeliveryTime;

            // Unlike the area times above, this keeps the fractional TotalMinutes. A delivery time
            // of 90 seconds gives 1.5, and kinds other than TakeAwaySettings give 0.
            result.TakeAwayDeliveryTimeInMinutes = source.Is<TakeAwaySettings>() ?
                source.As<TakeAwaySettings>().DeliveryTime.TotalMinutes :
                0;

            result.TakeAwayMinOrderAmount = source.Is<TakeAwaySettings>() ?
                source.As<TakeAwaySettings>().MinOrderAmount :
                0m;

            // Flattens each take-out service and its weekly schedule (start time, end time and the
            // seven day flags) into one DTO. Kinds other than TakeOutSettings get an empty array.
            result.Services = source.Is<TakeOutSettings>() ?
                source.As<TakeOutSettings>().Services
                    .Select(x => new TakeOutServiceDTO
                    {
                        Name = x.Name,
                        StartTime = x.Schedule.StartTime,
                        EndTime = x.Schedule.EndTime,
                        Friday = x.Schedule.Friday,
                        Monday = x.Schedule.Monday,
                        Saturday = x.Schedule.Saturday,
                        Sunday = x.Schedule.Sunday,
                        Thursday = x.Schedule.Thursday,
                        Tuesday = x.Schedule.Tuesday,
                        Wednesday = x.Schedule.Wednesday,
                        MaxOrdersPerInterval = x.MaxOrdersPerInterval
                    })
                    .ToArray()
                : new TakeOutServiceDTO[0];

            result.ExistingLocations = GetExistingLocations();

            // The saved new-order location is mapped only for TakeOutSettings. It is not checked
            // against the ExistingLocations list built just above.
            result.NewOrderLocation = source.Is<TakeOutSettings>() ?
                locationMapper.Map(source.As<TakeOutSettings>().NewOrderLocation) :
                new DefaultLocationDTO();

            result.ExistingPaymentMethods = paymentMethodDTOs;
            result.ExistingPos = posDTOs;
            result.ExistingUsers = userDTOs;
            // SingleOrDefault throws if two listed items share the same Id. No match, including
            // one removed by the filters above, gives a new empty DTO instead of null.
            result.Pos = posDTOs.SingleOrDefault(x => x.Id == source.PosId) ?? new PosInListDTO();
            result.User = userDTOs.SingleOrDefault(x => x.Id == source.UserId) ?? new UserInListDTO();
            result.PaymentMethod = paymentMethodDTOs.SingleOrDefault(x => x.Id == source.PaymentMethodId) ?? new PaymentMethodInListDTO();
            // Split payments apply only to ScanAndPaySettings; every other kind gets false.
            result.AllowSplitPayments = source.Is<ScanAndPaySettings>() && source.As<ScanAndPaySettings>().AllowSplitPayments;
            result.Type = source.Type;
            result.TableOrderPreparePaidOrder = source.Is<TableOrderSettings>() && source.As<TableOrderSettings>().PreparePaidOrder;
            result.TableOrderPrepareUnpaidOrder = source.Is<TableOrderSettings>() && source.As<TableOrderSettings>().PrepareUnpaidOrder;
            // Resolved by a separate helper because it needs a repository lookup and fallback
            // handling.
            result.TableOrderCustomer = GetTableOrderDefaultCustomer(source);
            result.AskForTableCompanions = source.AskForTableCompanions;
            result.ExistingPriceLists = priceListRepository.FindAll().Select(priceListMapper.Map).ToArray();
            // Every price list is offered. The selected one is mapped only for TakeOutSettings,
            // otherwise it is an empty DTO.
            result.PriceList = source.Is<TakeOutSettings>()
                ? priceListMapper.Map(source.As<TakeOutSettings>().PriceList)
                : new PriceListInListDTO();

            return result;
        }

        /// <summary>
        /// Returns the default customer for table orders as a list DTO, or an empty DTO when source
        /// is not TableOrderSettings.
        /// </summary>
        private CustomerInListDTO GetTableOrderDefaultCustomer(SmartMenuOrderSettings source)
        {
            if (!source.Is<TableOrderSettings>())
            {
                return new CustomerInListDTO();
            }

            // Wraps the single CustomerId in an array for FindByIds. An unknown id gives an empty
            // DTO, and more than one returned customer makes SingleOrDefault throw.
            return customerRepository.FindByIds(source.As<TableOrderSettings>().CustomerId.AsArray())
                .SingleOrDefault().ToMaybe().Convert(customerMapper.Map).GetValueOr(new CustomerInListDTO());
        }

        /// <summary>
        /// Returns one entry per location, not per sale center, each carrying its center's id, name
        /// and full name. For example, centers with 3 and 0 locations give 3 entries, and a center
        /// with no locations does not appear at all.
        /// </summary>
        private DefaultLocationDTO[] GetExistingLocations()
        {
            return saleCenterRepository.FindAll().SelectMany(sc => sc.Locations.Select(l => new DefaultLocationDTO
            {
                SaleCenterId = sc.Id,
                SaleCenterFullName = sc.GetFullName(),
                SaleCenterName = sc.Name,
                SaleLocationName = l.Name
            })
            ).ToArray();
        }
    }
}
