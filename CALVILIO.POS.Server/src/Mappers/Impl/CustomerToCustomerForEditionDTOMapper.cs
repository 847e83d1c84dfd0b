/*
 * Assembles the customer edit form, combining the customer's current values with every option the
 * form lets the user choose from. Map loads all AllTickets offers, POS groups, customer types,
 * price lists and country codes, plus the customer's special prices by id, and converts each
 * through its injected mapper. Some values are reshaped for editing: the discount rate becomes a
 * percentage, and a missing price list or parent customer becomes an empty DTO. POS group validity
 * is collapsed when only one group exists.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerToCustomerForEditionDTOMapper : IMapper<Customer, CustomerForEditionDTO>
    {
        private readonly IMapper<Address, AddressDTO> addressMapper;
        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly IPriceListRepository priceListRepository;
        private readonly IOfferRepository offerRepository;
        private readonly IMapper<Offer, OfferInListDTO> offerMapper;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ICustomerTypeRepository customerTypeRepository;
        private readonly IMapper<Customer, CustomerInListDTO> customerMapper;
        private readonly ICountryNameConverter countryNameConverter;
        private readonly ICustomerSpecialPriceRepository customerSpecialPriceRepository;
        private readonly IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForCustomerEditionDTO[]> customerSpecialPriceMapper;

        public CustomerToCustomerForEditionDTOMapper(IMapper<Address, AddressDTO> addressMapper, IMapper<PriceList, PriceListInListDTO> priceListMapper, IPriceListRepository priceListRepository, IOfferRepository offerRepository, IMapper<Offer, OfferInListDTO> offerMapper, IMapper<PosGroup, PosGroupInListDTO> posGroupMapper, IPosGroupRepository posGroupRepository, IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper, ICustomerTypeRepository customerTypeRepository, IMapper<Customer, CustomerInListDTO> customerMapper, ICountryNameConverter countryNameConverter, ICustomerSpecialPriceRepository customerSpecialPriceRepository, IMapper<CustomerSpecialPrice[], CustomerSpecialPriceForCustomerEditionDTO[]> customerSpecialPriceMapper)
        {
            this.addressMapper = addressMapper;
            this.priceListRepository = priceListRepository;
            this.offerRepository = offerRepository;
            this.offerMapper = offerMapper;
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.customerTypeMapper = customerTypeMapper;
            this.customerTypeRepository = customerTypeRepository;
            this.customerMapper = customerMapper;
            this.countryNameConverter = countryNameConverter;
            this.customerSpecialPriceRepository = customerSpecialPriceRepository;
            this.customerSpecialPriceMapper = customerSpecialPriceMapper;
            this.priceListMapper = priceListMapper;
        }

        public CustomerForEditionDTO Map(Customer source)
        {
            // ExistingOffers holds only AllTickets offers, but the customer's own Offers below are
            // mapped without that filter. An assigned offer of another mode can therefore appear
            // in Offers without being among the choices.
            var offers = offerRepository.FindAll().Where(x => x.ApplicationMode == OfferApplicationMode.AllTickets).Select(offerMapper.Map).ToArray();
            // All groups are mapped once and reused both as the choice list and for the
            // single-group check below.
            var allPosGroups = posGroupRepository.FindAll().Select(x => posGroupMapper.Map(x)).ToArray();

            // With exactly one POS group in the system, the customer counts as valid for all
            // groups even when its own flag is false. For example, groups [G1], flag false and
            // ValidPosGroups [G1] give ValidForAllPosGroups true.
            var validForAllPosGroups = source.ValidForAllPosGroups || allPosGroups.Length == 1;
            // When the customer is valid for all groups, the selected list is sent empty, so the
            // form never carries both the flag and a group list; in the example above the stored
            // [G1] is not sent.
            var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[0] : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();

            var customerTypes = customerTypeRepository.FindAll().Select(customerTypeMapper.Map).ToArray();
            // A customer without a parent gets an empty CustomerInListDTO rather than null.
            var parentCustomer = (source.ParentCustomer != null) ? customerMapper.Map(source.ParentCustomer) : new CustomerInListDTO();

            // DiscountRate is scaled to a percentage, so 0.15 becomes 15. PriceList falls back to
            // an empty DTO when unset. Each customer offer keeps its per-business-day application
            // limit next to the mapped offer. Special prices are looked up by customer id and
            // mapped as one array, and ExistingDocumentIdTypes lists every CustomerDocumentIdType
            // enum value. Type is mapped without a null check, so how a customer with no type is
            // handled depends on customerTypeMapper.
            return new CustomerForEditionDTO
                {
                    Address = addressMapper.Map(source.Address),
                    BusinessName = source.BusinessName,
                    AccountCode = source.AccountCode,
                    Cif = source.Cif,
                    ContactPerson = source.ContactPerson,
                    DiscountPercentage = source.DiscountRate * 100,
                    Email = source.Email,
                    FiscalName = source.FiscalName,
                    Id = source.Id,
                    Telephone = source.Telephone,
                    CardNumber = source.CardNumber,
                    RequireIdentificationCard = source.RequireIdentificationCard,
                    SendMailing = source.SendMailing,
                    ApplySurcharge = source.ApplySurcharge,
                    Notes = source.Notes,
                    ShowNotes = source.ShowNotes,
                    PriceList = source.PriceList == null ? new PriceListInListDTO() : priceListMapper.Map(source.PriceList),
                    ExistingPriceLists = priceListRepository.FindAll().Select(x => priceListMapper.Map(x)).ToArray(),
                    ExistingOffers = offers,
                    Offers = source.Offers.Select(offer => 
                    new CustomerOfferDTO
                    {
                        Offer = offerMapper.Map(offer.Offer),
                        MaxApplicationsPerBusinessDay = offer.MaxApplicationsPerBusinessDay
                    }).ToArray(),
                    DeliveryAddresses = source.DeliveryAddresses.Select(addressMapper.Map).ToArray(),
                    ValidForAllPosGroups = validForAllPosGroups,
                    ValidPosGroups = validPosGroups,
                    ExistingPosGroups = allPosGroups,
                    ExistingTypes = customerTypes,
                    Type = customerTypeMapper.Map(source.Type),
                    ParentCustomer = parentCustomer,
                    CountryCode = source.CountryCode,
                    ExistingCountryCodes = countryNameConverter.GetAllCountryCodes().ToArray(),
                    DocumentIdType = source.DocumentIdType,
                    ExistingDocumentIdTypes = Enum.GetValues(typeof(CustomerDocumentIdType)).Cast<CustomerDocumentIdType>().ToArray(),
                    SpecialPrices = customerSpecialPriceMapper.Map(customerSpecialPriceRepository.FindByCustomerId(source.Id).ToArray())
                };
        }
    }
}
