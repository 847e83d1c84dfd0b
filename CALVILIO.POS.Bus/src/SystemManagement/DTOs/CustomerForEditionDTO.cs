/*
 * Holds the data for editing one customer as a single serializable object. It covers plain
 * customer fields, a nested address and delivery addresses, offers and special prices. Several
 * selected values (price list, type, POS groups, document id type) are each paired with an
 * Existing… array of the same element type. The class has no behaviour beyond its constructor,
 * which gives every property a starting value so a fresh instance can be filled field by field or
 * sent as is.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

using System;


using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerForEditionDTO : IWithIdentity
    {
        /// <summary>
        /// Every reference property gets an empty string, an empty array or a new nested object
        /// rather than null. Code reading a fresh instance, for example iterating Offers or
        /// DeliveryAddresses, therefore finds zero elements instead of a null reference.
        /// </summary>
        public CustomerForEditionDTO()
        {
            Id = 0;
            Cif = "";
            FiscalName = "";
            BusinessName = "";
            Address = new AddressDTO();
            Telephone = "";
            Email = "";
            ContactPerson = "";
            DiscountPercentage = 0;
            CardNumber = "";
            SendMailing = false;
            ApplySurcharge = false;
            Notes = "";
            ShowNotes = false;
            PriceList = new PriceListInListDTO();
            ExistingPriceLists = new PriceListInListDTO[] { };
            Offers = new CustomerOfferDTO[] { };
            ExistingOffers = new OfferInListDTO[] { };
            AccountCode = String.Empty;
            DeliveryAddresses = new AddressDTO[] { };
            // ValidForAllPosGroups starts false with ValidPosGroups empty; both are set
            // independently and the class does not keep them consistent with each other.
            ValidForAllPosGroups = false;
            ValidPosGroups = new PosGroupInListDTO[] { };
            ExistingPosGroups = new PosGroupInListDTO[] { };
            ExistingTypes = new CustomerTypeInListDTO[] { };
            Type = new CustomerTypeInListDTO();
            ParentCustomer = new CustomerInListDTO();
            RequireIdentificationCard = false; 
            CountryCode = "";
            ExistingCountryCodes = new string[] { };
            // DocumentIdType starts as DNI while ExistingDocumentIdTypes starts empty, so the
            // default value does not appear among the listed ones until they are filled in.
            DocumentIdType = CustomerDocumentIdType.DNI;
            ExistingDocumentIdTypes = new CustomerDocumentIdType[] { };
            SpecialPrices = new CustomerSpecialPriceForCustomerEditionDTO[] { };
        }

        public int Id { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public string BusinessName { get; set; }
        public AddressDTO Address { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string ContactPerson { get; set; }
        public decimal DiscountPercentage { get; set; }
        public string CardNumber { get; set; }
        public bool SendMailing { get; set; }
        public bool ApplySurcharge { get; set; }
        public string Notes { get; set; }
        public bool ShowNotes { get; set; }
        public PriceListInListDTO PriceList { get; set; }
        public PriceListInListDTO[] ExistingPriceLists { get; set; }
        public OfferInListDTO[] ExistingOffers { get; set; }
        public CustomerOfferDTO[] Offers { get; set; }
        public string AccountCode { get; set; }
        public AddressDTO[] DeliveryAddresses { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public CustomerTypeInListDTO[] ExistingTypes { get; set; }
        public CustomerTypeInListDTO Type { get; set; }
        public CustomerInListDTO ParentCustomer { get; set; }
        public bool RequireIdentificationCard { get; set; }
        public string CountryCode { get; set; }
        public string[] ExistingCountryCodes { get; set; }
        public CustomerDocumentIdType DocumentIdType { get; set; }
        public CustomerDocumentIdType[] ExistingDocumentIdTypes { get; set; }
        public CustomerSpecialPriceForCustomerEditionDTO[] SpecialPrices { get; set; }
    }
}
