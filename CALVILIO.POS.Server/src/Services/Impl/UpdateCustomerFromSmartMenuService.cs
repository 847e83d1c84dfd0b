/*
 * Creates or updates a customer record from incoming order or invoice data and returns a
 * BuyerCustomer snapshot of the saved customer. Orders look the customer up by phone and email,
 * and invoices by tax id. When no match is found, a new customer is built with the next id for the
 * given POS. New customers are valid for every POS group, except on Hub installations, where the
 * workplace's defaults decide validity and groups. Each path saves through the customer
 * repository, then calls Changed and builds the result from the saved entity.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class UpdateCustomerFromSmartMenuService : IUpdateCustomerFromSmartMenuService
    {
        private readonly ICustomerRepository customerRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IAddressLocationCache addressLocationCache;

        public UpdateCustomerFromSmartMenuService(
            ICustomerRepository customerRepository,
            IObjectPersister<ServerSettings> settingsStore,
            IWorkplaceRepository workplaceRepository,
            IAddressLocationCache addressLocationCache)
        {
            this.customerRepository = customerRepository;
            this.settingsStore = settingsStore;
            this.workplaceRepository = workplaceRepository;
            this.addressLocationCache = addressLocationCache;
        }

        /// <summary>
        /// An existing customer keeps its email, phone and type, and only its fiscal name is
        /// overwritten; the delivery address is added whether the customer is new or existing.
        /// </summary>
        public BuyerCustomer UpdateFromOrder(UpdateCustomerFromOrderParams @params)
        {
            var customer = customerRepository.FindByPhoneAndEmail(@params.CustomerPhone, @params.CustomerEmail);
            var deliveryAddress = @params.DeliveryAddress.GetValueOr(new Address());
            var workPlace = workplaceRepository.Get();

            var deliveryAddressLocation = @params.DeliveryAddressLocation.Convert(x => new AddressLocation(x.Latitude, x.Longitude));
            
            // The right side of ?? runs only when no customer matched, so GetNextId is consumed
            // only for new customers; SetId binds to the new Customer, not to the whole
            // expression.
            var outputCustomer = customer ?? new Customer(@params.CustomerName, string.Empty, new Address())
            {
                Email = @params.CustomerEmail,
                Telephone = @params.CustomerPhone,
                Type = @params.CustomerType.GetValueOr(CustomerType.Null)
            }.SetId(customerRepository.GetNextId(@params.PosId));

            outputCustomer.FiscalName = @params.CustomerName;

            // Only a new customer gets its main address set from the delivery address and gets its
            // POS-group validity; an existing customer's address and groups stay as stored.
            if (customer is null)
            {
                outputCustomer.UpdateAddress(addressLocationCache, outputCustomer.Address, deliveryAddress, deliveryAddressLocation);
                outputCustomer.ValidForAllPosGroups = true;
                // Settings are loaded on every call, so the installation type in effect at that
                // moment decides the groups of the customer being created.
                if (settingsStore.Load().InstallationType == InstallationType.Hub)
                {
                    outputCustomer.ValidForAllPosGroups = workPlace.NewPosCustomerValidForAllPosGroups;
                    outputCustomer.AddPosGroups(workPlace.NewPosCustomerValidPosGroups);
                }                
            }

            outputCustomer.AddDeliveryAddress(addressLocationCache, deliveryAddress, deliveryAddressLocation);

            customerRepository.Save(outputCustomer);
            // Changed runs only after Save returns, so a save that throws skips it and no
            // BuyerCustomer is returned.
            outputCustomer.Changed();
            return new BuyerCustomer(outputCustomer.Id, outputCustomer.Cif, outputCustomer.FiscalName, outputCustomer.BusinessName, outputCustomer.DiscountRate, outputCustomer.ApplySurcharge, outputCustomer.CountryCode, outputCustomer.Address);
        }

        public BuyerCustomer UpdateFromInvoice(UpdateCustomerFromInvoiceParams @params)
        {
            var existingCustomer = customerRepository.FindByCIF(@params.CustomerCIF);
            var outputCustomer = existingCustomer ?? new Customer(@params.CustomerName, @params.CustomerCIF, @params.Address).SetId(customerRepository.GetNextId(@params.PosId));
            var workPlace = workplaceRepository.Get();

            // An empty incoming email keeps the stored one, while phone, country and tax id are
            // overwritten even when the invoice gives empty values.
            outputCustomer.Email = string.IsNullOrEmpty(@params.CustomerEmail) ? outputCustomer.Email : @params.CustomerEmail;
            outputCustomer.FiscalName = @params.CustomerName;
            outputCustomer.Telephone = @params.Phone;
            outputCustomer.CountryCode = @params.CustomerCountryCode;
            outputCustomer.Cif = @params.CustomerCIF;
            // GetDocumentIdType throws for an unrecognised Spanish id, and because this happens
            // before Save, no customer is stored or created in that case.
            outputCustomer.DocumentIdType = GetDocumentIdType(@params.CustomerCountryCode, @params.CustomerCIF);
            // Invoices carry no coordinates, so the address is updated with an empty location.
            outputCustomer.UpdateAddress(addressLocationCache, outputCustomer.Address, @params.Address, Maybe<AddressLocation>.Empty);

            if (existingCustomer is null)
            {
                outputCustomer.ValidForAllPosGroups = true;
                if (settingsStore.Load().InstallationType == InstallationType.Hub)
                {
                    outputCustomer.ValidForAllPosGroups = workPlace.NewPosCustomerValidForAllPosGroups;
                    outputCustomer.AddPosGroups(workPlace.NewPosCustomerValidPosGroups);
                }
            }

            customerRepository.Save(outputCustomer);
            outputCustomer.Changed();
            return new BuyerCustomer(outputCustomer.Id, outputCustomer.Cif, outputCustomer.FiscalName, outputCustomer.BusinessName, outputCustomer.DiscountRate, outputCustomer.ApplySurcharge, outputCustomer.CountryCode, outputCustomer.Address);
        }

        /// <summary>
        /// Ids for any country other than the default are classed as Other without validation. For
        /// the default country the checks run DNI, then NIE, then CIF, and the first that passes
        /// wins; an id passing none raises a localized DomainException. A null countryCode throws
        /// on the Equals call.
        /// </summary>
        private CustomerDocumentIdType GetDocumentIdType(string countryCode, string id)
        {
            if (!countryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, System.StringComparison.InvariantCultureIgnoreCase))
                return CustomerDocumentIdType.Other;

            if (SpanishIdValidator.IsValidDNI(id))
                return CustomerDocumentIdType.DNI;

            if (SpanishIdValidator.IsValidNIE(id))
                return CustomerDocumentIdType.NIE;

            if (SpanishIdValidator.IsValidCIF(id))
                return CustomerDocumentIdType.CIF;

            throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_SPANISH_ID));
        }

        private static bool IsEmpty(Address address)
        {
            return
                string.IsNullOrEmpty(address.City) &&
                string.IsNullOrEmpty(address.Region) &&
                string.IsNullOrEmpty(address.Street) &&
                string.IsNullOrEmpty(address.ZipCode);
        }
    }
}
