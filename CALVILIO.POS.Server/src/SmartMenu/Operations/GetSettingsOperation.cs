/*
 * Builds the SmartMenu settings reply for the getSettings operation. It sends one
 * GetSmartMenuPaymentSettings request over the bus and reshapes the flat response into a nested
 * payload. Payment credentials become either a UPay or an Adyen settings object, and company and
 * workplace fields are grouped into sender and address objects. Each ordering mode (table order,
 * scan and pay, delivery, take-away) is emitted only when the response flags it as present. Three
 * private ToSMDTO overloads convert service hours, delivery areas and coordinates, and the nested
 * classes at the bottom define the reply shape.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using System.Linq;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("getSettings")]  
    public class GetSettingsOperation : SmartMenuOperation<GetSettingsOperation.RequestPayload, GetSettingsOperation.ResponsePayload>
    {
        /// <summary>
        /// Fixed here and sent as ApiVersion in every reply; unlike every other reply field, it
        /// does not come from the bus response.
        /// </summary>
        private const int API_VERSION = 12;

        public GetSettingsOperation(Bus.IBus bus, ApplicationCore.Services.IMessageFactory messageFactory) 
            : base(bus, messageFactory)
        {
        }

        /// <summary>
        /// The request payload has no fields, so the result depends only on the single settings
        /// response read here.
        /// </summary>
        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            // No setup callback is passed, unlike getTicket, which uses one to copy the location
            // code into its request.
            var res = Process<GetSmartMenuPaymentSettingsRequest, GetSmartMenuPaymentSettingsResponse>(null);

            // Built in one object initializer straight from res, with no further bus calls.
            // PlatformSettings chooses by PlatformType: only UPay yields a
            // UPayPlatformSettingsSMDTO (Type, Merchant, Key), and every other value yields the
            // Adyen shape. TableOrder, ScanAndPay, Delivery and TakeAway are null unless their Has
            // flag is true, and their settings objects are read only in the true branch. Enum Type
            // values are sent as their member names through ToString. WorkplaceAddress is built
            // unconditionally, so res.WorkplaceAddress must be present. WorkplaceGroups copy
            // DigitalMenuGlobalId into DigitalMenuId.
            var result = new ResponsePayload
            {
                Enabled = res.Enabled,
                WorkplaceId = res.WorkplaceId,
                LocationCodes = res.LocationCodes,
                PlatformSettings = res.PlatformType == PaymentPlatformType.UPay
                                    ? new UPayPlatformSettingsSMDTO
                                    {
                                        Type = res.PlatformType,
                                        Merchant = res.UPayMerchant,
                                        Key = res.UPayKey
                                    }
                                    : new AdyenPlatformSettingsSMDTO
                                    {
                                        Type = res.PlatformType,
                                        Store = res.AdyenStore,
                                        Merchant = res.AdyenMerchantAccount,
                                        ApiKey = res.AdyenApiKey,
                                        ClientKey = res.AdyenClientKey,
                                        ApiBaseUrl = res.AdyenApiBaseUrl,
                                        WebhookHmac = res.AdyenWebhookHmac,
                                        GoogleAccountId = res.AdyenGoogleMerchantId
                                    },
                ApiVersion = API_VERSION,
                Environment = res.Environment,
                HasValidLicense = res.HasValidLicense,
                
                Sender = new SenderSMDTO
                {
                    IsDemo = res.IsDemo,
                    IsLite = res.IsLite,
                    Licenses = res.Licenses,
                    MachineId = res.MachineId,
                    Version = res.AgoraVersion,                    
                    Company = new CompanySMDTO
                    {
                        BusinessName = res.CompanyBusinessName,
                        Cif = res.CompanyCif,
                        Email = res.CompanyEmail,
                        FiscalName = res.CompanyFiscalName,
                        Phone = res.CompanyPhone,                        
                        Web = res.CompanyWeb,
                        Address = new AddressSMDTO
                        {
                            City = res.CompanyAddressCity,
                            Region = res.CompanyAddressRegion,
                            Street = res.CompanyAddressStreet,
                            ZipCode = res.CompanyAddressZipCode
                        }
                    }
                },
                TableOrder = res.HasTableOrderSettings 
                                ? new TableOrderSettingsSMDTO
                                {
                                    Type = res.TableOrderSettings.Type.ToString(),                                    
                                    PayOnOrder = res.TableOrderSettings.PayOnOrder,
                                    PayOnDelivery = res.TableOrderSettings.PayOnDelivery,
                                    ShowOffersInfo = res.TableOrderSettings.ShowOffersInfo,
                                    AskForTableCompanions = res.TableOrderSettings.AskForTableCompanions                                    
                                } 
                                : null,
               ScanAndPay = res.HasScanAndPaySettings
                                ? new ScanAndPaySettingsSMDTO
                                {
                                    Type = res.ScanAndPaySettings.Type.ToString(),
                                    ShowOffersInfo = res.ScanAndPaySettings.ShowOffersInfo
                                }
                                : null,
                Delivery = res.HasDeliverySettings
                                ? new DeliverySettingsSMDTO
                                {
                                    Type = res.DeliverySettings.Type.ToString(),
                                    AllowOrdersForAnotherDay = res.DeliverySettings.AllowOrdersForAnotherDay,
                                    AllowSelectDeliveryTime = res.DeliverySettings.AllowSelectDeliveryTime,                                    
                                    Areas = res.DeliverySettings.Areas.Select(ToSMDTO).ToArray(),
                                    PayOnDelivery = res.DeliverySettings.PayOnDelivery,
                                    AskForPaymentMethodOnDelivery = res.DeliverySettings.AskForPaymentMethodOnDelivery,
                                    PayOnOrder = res.DeliverySettings.PayOnOrder,
                                    Services = res.DeliverySettings.Services.Select(ToSMDTO).ToArray(),
                                    AskForTableCompanions = res.DeliverySettings.AskForTableCompanions,
                                    MaxOrderDays = res.DeliverySettings.MaxOrderDays,
                                    PriceListId = res.DeliverySettings.PriceListId
                                }
                                : null,
                TakeAway = res.HasTakeAwaySettings
                                ? new TakeAwaySettingsSMDTO
                                {
                                    Type = res.TakeAwaySettings.Type.ToString(),
                                    AllowOrdersForAnotherDay = res.TakeAwaySettings.AllowOrdersForAnotherDay,
                                    AllowSelectDeliveryTime = res.TakeAwaySettings.AllowSelectDeliveryTime,
                                    DeliveryTimeInMinutes = res.TakeAwaySettings.DeliveryTimeInMinutes,
                                    MinOrderAmount = res.TakeAwaySettings.MinOrderAmount,
                                    PayOnDelivery = res.TakeAwaySettings.PayOnDelivery,
                                    PayOnOrder = res.TakeAwaySettings.PayOnOrder,
                                    Services = res.TakeAwaySettings.Services.Select(ToSMDTO).ToArray(),
                                    AskForTableCompanions = res.TakeAwaySettings.AskForTableCompanions,
                                    MaxOrderDays = res.TakeAwaySettings.MaxOrderDays,
                                    PriceListId = res.TakeAwaySettings.PriceListId
                                }
                                : null,
                WorkplaceName = res.WorkplaceName,
                WorkplaceAddress = new AddressSMDTO
                {
                    City = res.WorkplaceAddress.City,
                    Region = res.WorkplaceAddress.Region,
                    Street = res.WorkplaceAddress.Street,
                    ZipCode = res.WorkplaceAddress.ZipCode
                },
                WorkplaceGroups = res.WorkplaceGroups
                                   .Select(x => new WorkplaceGroupSMDTO
                                   {
                                       AdditionalInfo = x.AdditionalInfo,
                                       DigitalMenuId = x.DigitalMenuGlobalId,
                                       GroupId = x.GroupId,                                       
                                   })
                                   .ToArray()
            };

            return result;
        }

        /// <summary>
        /// Copies a service slot with Days unchanged and From and To reduced to hour and minute. A
        /// From of 13:30 becomes { Hour = 13, Minute = 30 }, and no other part of From or To is
        /// carried over.
        /// </summary>
        private TakeOutServiceSMDTO ToSMDTO(Bus.Sales.SmartMenu.DTOs.SmartMenuTakeOutServiceDTO dto)
        {
            return new TakeOutServiceSMDTO
            {
                Days = dto.Days,
                From = new TimeSMDTO { Hour = dto.From.Hour, Minute = dto.From.Minute },
                To = new TimeSMDTO { Hour = dto.To.Hour, Minute = dto.To.Minute }
            };
        }

        /// <summary>
        /// Maps one delivery area with its time, minimum amount and shipping cost, and converts its
        /// Coordinates through the coordinate overload. Point order is kept because Select
        /// preserves sequence.
        /// </summary>
        private DeliveryAreaSMDTO ToSMDTO(Bus.Sales.SmartMenu.DTOs.SmartMenuDeliveryAreaDTO dto)
        {
            return new DeliveryAreaSMDTO
            {
                Id = dto.Id,
                DeliveryTimeInMinutes = dto.DeliveryTimeInMinutes,
                MinOrderAmount = dto.MinOrderAmount,
                ShippingCost = dto.ShippingCost,
                Coordinates = dto.Coordinates.Select(ToSMDTO).ToArray()
            };
        }

        /// <summary>
        /// Copies latitude and longitude unchanged; only the delivery area overload calls it.
        /// </summary>
        private CoordinateSMDTO ToSMDTO(Bus.Sales.SmartMenu.DTOs.SmartMenuCoordinateDTO dto)
        {
            return new CoordinateSMDTO
            {
                Latitude = dto.Latitude,
                Longitude = dto.Longitude
            };
        }

        /// <summary>
        /// Empty, because getSettings takes no input.
        /// </summary>
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
        }

        /// <summary>
        /// Reply shape in which the four ordering-mode sections may be null. PlatformSettings is
        /// typed by interface so that either payment shape fits.
        /// </summary>
        public class ResponsePayload : IResponsePayload
        {
            public bool Enabled { get; set; }
            public string WorkplaceId { get; set; }
            public string[] LocationCodes { get; set; }
            /// <summary>
            /// Always API_VERSION.
            /// </summary>
            public int ApiVersion { get; set; }
            public SmartMenuPaymentEnvironment Environment { get; set; }
            /// <summary>
            /// Holds licensing, version and machine data, plus the company identity and address
            /// assembled from the flat Company fields of the response.
            /// </summary>
            public SenderSMDTO Sender { get; set; }
            public bool HasValidLicense { get; set; }
            /// <summary>
            /// Null unless the response reports scan and pay settings; it carries only Type and
            /// ShowOffersInfo.
            /// </summary>
            public ScanAndPaySettingsSMDTO ScanAndPay { get; set; }
            /// <summary>
            /// Null unless table order settings are present.
            /// </summary>
            public TableOrderSettingsSMDTO TableOrder { get; set; }
            /// <summary>
            /// Null unless delivery settings are present; its Areas and Services arrays come from
            /// the ToSMDTO overloads.
            /// </summary>
            public DeliverySettingsSMDTO Delivery { get; set; }
            /// <summary>
            /// Null unless take-away settings are present; unlike delivery it has no areas, only a
            /// single delivery time and minimum amount.
            /// </summary>
            public TakeAwaySettingsSMDTO TakeAway { get; set; }
            /// <summary>
            /// Holds UPayPlatformSettingsSMDTO when the platform is UPay and
            /// AdyenPlatformSettingsSMDTO otherwise; read Type to tell which one arrived.
            /// </summary>
            public IPaymentPlatformSettingsSMDTO PlatformSettings { get; set; }
            public string WorkplaceName { get; set; }
            /// <summary>
            /// Always set, built field by field from the workplace address in the response.
            /// </summary>
            public AddressSMDTO WorkplaceAddress { get; set; }
            /// <summary>
            /// One entry per workplace group, where DigitalMenuId holds the group's
            /// DigitalMenuGlobalId.
            /// </summary>
            public WorkplaceGroupSMDTO[] WorkplaceGroups { get; set; }
        }

        /// <summary>
        /// Adyen payment settings, used for every platform type other than UPay. Merchant is filled
        /// from the Adyen merchant account and GoogleAccountId from the Google merchant id.
        /// </summary>
        public class AdyenPlatformSettingsSMDTO : IPaymentPlatformSettingsSMDTO
        {
            public PaymentPlatformType Type { get; set; }
            public string Store { get; set; }
            public string Merchant { get; set; }
            public string GoogleAccountId { get; set; }
            public string ApiKey { get; set; }
            public string ClientKey { get; set; }
            public string ApiBaseUrl { get; set; }
            public string WebhookHmac { get; set; }
        }

        /// <summary>
        /// UPay payment settings, which carry only the merchant and key besides Type.
        /// </summary>
        public class UPayPlatformSettingsSMDTO : IPaymentPlatformSettingsSMDTO
        {
            public PaymentPlatformType Type { get; set; }
            public string Merchant { get; set; }
            public string Key { get; set; }
        }

        /// <summary>
        /// Common type for both payment shapes; Type is the only shared member and tells the client
        /// which shape it received.
        /// </summary>
        public interface IPaymentPlatformSettingsSMDTO
        {
            PaymentPlatformType Type { get; set; }
        }
    }
}
