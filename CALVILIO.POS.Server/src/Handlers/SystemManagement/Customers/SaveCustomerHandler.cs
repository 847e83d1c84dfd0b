/*
 * Saves a customer from its edition DTO. GetCustomer either creates a new Customer with an id from
 * the repository or loads the stored one. It then copies and trims the scalar fields, resolves
 * referenced entities through their repositories, maps the addresses and picks the valid POS
 * groups. Process saves that instance and replaces its special prices with the rows that carry at
 * least one price. It then calls Changed, registers an audit event and returns the customer mapped
 * back to an edition DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using Customer = CALVILIO.POS.Domain.Restaurant.Customer;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers;

public class SaveCustomerHandler : AutoCommitMessageHandler<SaveCustomerRequest>
{
    private readonly CALVILIO.POS.Server.Services.IAuditEventDAO auditory;
    private readonly IAddressLocationCache locationCache;
    private readonly CALVILIO.POS.Server.Mappers.IMapper<Customer, CustomerForEditionDTO> customerMapper;
    private readonly ICustomerRepository repository;
    private readonly IPriceListRepository priceListRepository;
    /// <summary>
    /// Converts incoming address DTOs into domain Address values, for both the main address and
    /// each delivery address.
    /// </summary>
    private readonly IMapper<AddressDTO, Address> mapper;
    private readonly ICustomerSpecialPriceRepository specialPriceRepository;
    private readonly IOfferRepository offerRepository;
    private readonly IPosGroupRepository posGroupRepository;
    /// <summary>
    /// Server settings are loaded on each call in ApplyValidPosGroups, only to read the
    /// installation type.
    /// </summary>
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly ICustomerTypeRepository customerTypeRepository;
    private readonly IWorkplaceRepository workplaceRepository;

    public SaveCustomerHandler(ICustomerRepository repository, 
        IAuditEventDAO auditory, 
        IMapper<AddressDTO, Address> mapper,
        IPriceListRepository priceListRepository, 
        IOfferRepository offerRepository, 
        IPosGroupRepository posGroupRepository, 
        IObjectPersister<ServerSettings> settingsStore, 
        IWorkplaceRepository workplaceRepository, 
        ICustomerTypeRepository customerTypeRepository, 
        IAddressLocationCache locationCache, 
        IMapper<Customer, CustomerForEditionDTO> customerMapper, 
        ICustomerSpecialPriceRepository specialPriceRepository)
    {
        this.repository = repository;
        this.priceListRepository = priceListRepository;
        this.offerRepository = offerRepository;
        this.posGroupRepository = posGroupRepository;
        this.settingsStore = settingsStore;
        this.workplaceRepository = workplaceRepository;
        this.customerTypeRepository = customerTypeRepository;
        this.locationCache = locationCache;
        this.customerMapper = customerMapper;
        this.specialPriceRepository = specialPriceRepository;
        this.mapper = mapper;
        this.auditory = auditory;
    }
    
    /// <summary>
    /// Save runs before the special prices and the audit entry, which both use the same customer
    /// instance and its Id.
    /// </summary>
    protected override AbstractMessage Process(SaveCustomerRequest request)
    {
        var customer = GetCustomer(request.Data, request);
        repository.Save(customer);
        // A row is kept only if at least one of Main, MenuItem or Addin has a value. For example,
        // rows {Main=5} and {all null} leave one CustomerSpecialPrice to pass to
        // UpdateByCustomerId.
        var specialPrices = request.Data.SpecialPrices.Where(x =>
                x.Main.HasValue || x.MenuItem.HasValue || x.Addin.HasValue)
            .ToArray();
        specialPriceRepository.UpdateByCustomerId(customer.Id, specialPrices.Select(x =>
            new CustomerSpecialPrice(x.SaleFormatId, customer.Id, x.Main, x.MenuItem, x.Addin)));
        customer.Changed();
        // The audit entry uses the Custom_Save event type, a localized "customer saved" text built
        // from Audit.String(customer), and Audit.Details of the saved customer.
        auditory.Register(CALVILIO.POS.Server.Services.Audit.Event(AuditEventType.Custom_Save, request)
            .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CUSTOMER_SAVED, CALVILIO.POS.Server.Services.Audit.String(customer))
            .Details(CALVILIO.POS.Server.Services.Audit.Details(customer)));
        // The response is mapped from the saved domain object, so it carries the trimmed values
        // and the resolved references rather than echoing the request.
        return new SaveCustomerResponse
        {
            Data = customerMapper.Map(customer)
        };
    }

    /// <summary>
    /// Builds the domain customer from the DTO, so the DTO's string fields must be non-null for the
    /// Trim calls. ApplyValidPosGroups runs last because it needs both the DTO id and the populated
    /// customer.
    /// </summary>
    private Customer GetCustomer(CustomerForEditionDTO dto, SaveCustomerRequest message)
    {
        // Id 0 marks a new customer. Its id comes from repository.GetNextId, given the sender's
        // PosId as a Maybe of its value, and is set with SetIdFromIntegrationServices. Any other
        // id loads the existing customer.
        var customer = dto.Id == 0
            ? new Customer().SetIdFromIntegrationServices(repository.GetNextId(message.Sender.PosId.ToMaybe().Convert(x => x.Value)))
            : repository.FindById(dto.Id);
        customer.BusinessName = dto.BusinessName.Trim();
        customer.Cif = dto.Cif.Trim();
        customer.ContactPerson = dto.ContactPerson.Trim();
        // The DTO holds a percentage and the domain holds a fraction: a DiscountPercentage of 12.5
        // is stored as 0.125.
        customer.DiscountRate = dto.DiscountPercentage / 100;
        customer.Email = dto.Email.Trim();
        customer.FiscalName = dto.FiscalName.Trim();
        customer.Telephone = dto.Telephone.Trim();
        customer.CardNumber = dto.CardNumber;
        customer.RequireIdentificationCard = dto.RequireIdentificationCard;
        customer.SendMailing = dto.SendMailing;
        customer.ApplySurcharge = dto.ApplySurcharge;
        customer.Notes = dto.Notes;
        customer.AccountCode = dto.AccountCode;
        customer.ShowNotes = dto.ShowNotes;
        // Price list id 0 means "no price list" and stores null instead of doing a lookup.
        customer.PriceList = dto.PriceList.Id == 0 ? null : priceListRepository.FindById(dto.PriceList.Id);
        // Each offer is resolved by id and paired with its maximum number of applications per
        // business day. SetOffers receives the whole sequence.
        customer.SetOffers(dto.Offers.Select(x => new CustomerOffer(offerRepository.FindById(x.Offer.Id), x.MaxApplicationsPerBusinessDay)));
        customer.Type = customerTypeRepository.FindById(dto.Type.Id);
        customer.ParentCustomer = repository.FindById(dto.ParentCustomer.Id);
        customer.CountryCode = dto.CountryCode;
        customer.DocumentIdType = dto.DocumentIdType;

        // The main and delivery addresses are mapped first and then handed to SetAddresses
        // together with the location cache.
        var mainAddress = mapper.Map(dto.Address);
        var deliveryAddresses = dto.DeliveryAddresses.Select(mapper.Map).ToArray();
        customer.SetAddresses(locationCache, mainAddress, deliveryAddresses);
        ApplyValidPosGroups(dto, customer, message);
        return customer;
    }

    /// <summary>
    /// A new customer created from a machine other than WebAdmin on a Hub installation takes the
    /// workplace's default POS-group settings and ignores the DTO's groups. Every other case uses
    /// the groups and flag sent in the DTO.
    /// </summary>
    private void ApplyValidPosGroups(CustomerForEditionDTO dto, Customer customer, SaveCustomerRequest message)
    {
        var settings = settingsStore.Load();

        if (dto.Id == 0 && message.Sender.MachineType != CALVILIO.POS.Bus.Common.DTOs.MachineType.WebAdmin && settings.InstallationType == InstallationType.Hub)
        {
            var workplace = workplaceRepository.Get();
            customer.ValidForAllPosGroups = workplace.NewPosCustomerValidForAllPosGroups;
            // The groups are cleared before being added, so the customer's set is replaced rather
            // than merged with its previous groups.
            customer.ClearPosGroups();
            customer.AddPosGroups(workplace.NewPosCustomerValidPosGroups);
        }
        else
        {
            // Ids that FindById cannot resolve produce null and are dropped, so unknown POS groups
            // are silently left out.
            var posGroups = dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();
            customer.ValidForAllPosGroups = dto.ValidForAllPosGroups;
            customer.ClearPosGroups();
            customer.AddPosGroups(posGroups);
        }
    }
}
