/*
 * Holds a customer record with fiscal and contact data, a default address plus a list of delivery
 * addresses, per-customer offers, the POS groups it is limited to, and an optional single-level
 * parent customer. Address changes go through UpdateAddress, SetAddresses, AddDeliveryAddress and
 * RemoveDeliveryAddress. These keep an IAddressLocationCache in step by deleting entries for
 * addresses that leave the customer and saving a location for addresses that arrive. The
 * collections are private and exposed only as sequences, so they change only through the
 * customer's own Set, Add, Remove and Clear methods. Changed raises a CustomerChangedEvent through
 * DomainEvents.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Offers;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class Customer : LogicalDeletionEntity<Customer>, IAssignableToPosGroups
    {
        /// <summary>
        /// Country code for which DocumentIdType keeps the assigned value; it is compared
        /// case-insensitively, so "es" also matches.
        /// </summary>
        public static readonly string DEFAULT_COUNTRY_CODE = "ES";
        private readonly ISet<CustomerOffer> offers;
        private readonly IList<Address> deliveryAddresses;
        private readonly ISet<PosGroup> validPosGroups;
        private CustomerType type;
        private Customer parentCustomer;
        private CustomerDocumentIdType documentIdType;

        /// <summary>
        /// Starts every string field as empty rather than null, with an empty default address, no
        /// price list or type, no offers, and access to all POS groups.
        /// </summary>
        public Customer()
        {
            Address = new Address();

            Telephone = "";
            Cif = "";
            FiscalName = "";
            BusinessName = "";
            Email = "";
            AccountCode = "";
            ContactPerson = "";
            Notes = "";
            CardNumber = "";
            DiscountRate = 0;
            SendMailing = false;
            ApplySurcharge = false;
            ShowNotes = false;
            PriceList = null;
            offers = new HashSet<CustomerOffer>();
            deliveryAddresses = new List<Address>();
            validPosGroups = new HashSet<PosGroup>();
            ValidForAllPosGroups = true;
            RequireIdentificationCard = false;
            // Must be assigned before DocumentIdType, because that setter reads CountryCode to
            // decide whether to keep the value.
            CountryCode = DEFAULT_COUNTRY_CODE;
            DocumentIdType = CustomerDocumentIdType.Other; // DocumentIdType sets stuff so it must always be called. 
            type = null;

        }

        /// <summary>
        /// Requires a non-empty fiscal name and a non-null CIF and address; an empty CIF string is
        /// accepted.
        /// </summary>
        public Customer(string fiscalName, string customerCif, Address address)
            : this()
        {
            Check.Require(customerCif != null, "customerCif debe ser != null");
            Check.Require(!string.IsNullOrEmpty(fiscalName), "customerName debe ser != null y no vacío");
            Check.Require(address != null, "address debe ser != null");

            Cif = customerCif;
            FiscalName = fiscalName;
            Address = address;
        }

        public string Cif { get; set; }

        public string FiscalName { get; set; }

        public string BusinessName { get; set; }

        public Address Address { get; private set; }

        public string Telephone { get; set; }

        public string Email { get; set; }

        public string ContactPerson { get; set; }

        public decimal DiscountRate { get; set; }

        public string CardNumber { get; set; }

        public bool RequireIdentificationCard { get; set; }

        public string AccountCode { get; set; }

        public bool SendMailing { get; set; }

        public bool ApplySurcharge { get; set; }

        public string CountryCode { get; set; }

        /// <summary>
        /// Only customers whose CountryCode matches the default keep a document type; for any other
        /// country both reading and writing yield Other. The field is not cleared when CountryCode
        /// changes, so switching to another country and back shows the earlier value again, unless
        /// it was written while the country differed, which stores Other.
        /// </summary>
        public CustomerDocumentIdType DocumentIdType
        {
            get => CountryCode.Equals(DEFAULT_COUNTRY_CODE, System.StringComparison.InvariantCultureIgnoreCase)
                ? documentIdType
                : CustomerDocumentIdType.Other;

            set => documentIdType = CountryCode.Equals(DEFAULT_COUNTRY_CODE, System.StringComparison.InvariantCultureIgnoreCase)
                ? value
                : CustomerDocumentIdType.Other;
        }

        /// <summary>
        /// The shared CustomerType.Null object is stored as null and handed back in place of null,
        /// so readers never get null; assigning null directly also reads back as Null.
        /// </summary>
        public CustomerType Type
        {
            get => type ?? CustomerType.Null;
            set => type = Equals(value, CustomerType.Null) ? null : value;
        }

        public string Notes { get; set; }
        public bool ShowNotes { get; set; }

        public PriceList PriceList { get; set; }

        public IEnumerable<CustomerOffer> Offers
        {
            get { return offers.AsEnumerable(); }
        }

        public IEnumerable<Address> DeliveryAddresses
        {
            get { return deliveryAddresses.AsEnumerable(); }
        }

        /// <summary>
        /// Assigns the Id once, only while it is still 0. It walks from the runtime type up through
        /// the base types and writes the first non-public instance field named id or, failing that,
        /// non-public property Id. It throws ArgumentException if no level has either, and returns
        /// this for chaining.
        /// </summary>
        public Customer SetId(int id)
        {
            Check.Require(Id == 0, "No se puede modificar el ID de un Cliente que ya tenga un ID asignado.");

            for (System.Type type = GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField("id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
                if (field != null)
                {
                    field.SetValue(this, id);
                    return this;
                }

                var property = type.GetProperty("Id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
                if (property != null)
                {
                    property.SetValue(this, id, null);
                    return this;
                }

            }
            throw new System.ArgumentException("El tipo Customer no tiene un field llamado id");
        }

        /// <summary>
        /// Replaces all offers at once; every offer must use SelectedCustomerOrTickets mode and no
        /// Offer may appear twice. The grouping check is needed because two CustomerOffer objects
        /// with the same Offer but limits 2 and 3 are unequal, so the set would keep both.
        /// </summary>
        public virtual void SetOffers(IEnumerable<CustomerOffer> newOffers)
        {
            Check.Require(newOffers.All(x => x.Offer.ApplicationMode == OfferApplicationMode.SelectedCustomerOrTickets), "Las ofertas asociadas no son del" +
                " tipo adecuado");
            Check.Require(newOffers.GroupBy(x => x.Offer).All(x => x.Count() == 1), "No se pueden poder ofertas duplicadas");

            // Materialized before Clear, so an input sequence built over the current offers still
            // yields its items.
            var newOffersList = newOffers.ToList();

            offers.Clear();

            offers.AddAll(newOffersList);
        }

        /// <summary>
        /// Removes the entry whose Offer equals the argument, whatever its limit, and does nothing
        /// if none matches; SingleOrDefault relies on SetOffers having kept each Offer unique.
        /// </summary>
        public void RemoveOffer(Offer offer)
        {
            Check.Require(offer != null, "La oferta no puede ser nula");

            offers
                .SingleOrDefault(x => Equals(x.Offer, offer))
                .ToMaybe()
                .Apply(x => offers.Remove(x));
        }

        /// <summary>
        /// Clear runs before the argument is read, so callers must pass a materialized copy: the
        /// field itself, or a lazy query over it, would come back empty. The reference check
        /// rejects the direct case.
        /// </summary>
        private void SetDeliveryAddresses(IEnumerable<Address> deliveryAddresses)
        {
            Check.Require(!ReferenceEquals(this.deliveryAddresses, deliveryAddresses),
                "Se está modificando la misma referencia al establecer las direcciones de entrega");

            this.deliveryAddresses.Clear();

            deliveryAddresses
                .ToArray()
                .Each(this.deliveryAddresses.Add);
        }

        public override string ToString()
        {
            return string.Format("Cliente/{0}: {1}", Id, FiscalName);
        }

        public void Changed()
        {
            DomainEvents.Raise(new CustomerChangedEvent(this));
        }

        /// <summary>
        /// True for every id when ValidForAllPosGroups is set; otherwise true only for ids of
        /// groups in ValidPosGroups, e.g. groups 3 and 7 accept 7 but not 5.
        /// </summary>
        public bool ContainsPosGroup(int posGroupId)
        {
            return !ValidForAllPosGroups
                ? posGroupId.IsIn(ValidPosGroups.Select(x => x.Id).ToArray())
                : true;
        }

        public virtual IEnumerable<PosGroup> ValidPosGroups
        {
            get { return validPosGroups.AsEnumerable(); }
        }

        public virtual void ClearPosGroups()
        {
            validPosGroups.Clear();
        }

        /// <summary>
        /// Adds to the groups already held without clearing them first.
        /// </summary>
        public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            validPosGroups.AddAll(groups.ToList());
        }

        /// <summary>
        /// Only one level of parents is allowed: a customer that itself has a parent cannot be
        /// assigned as a parent. Null clears the link.
        /// </summary>
        public virtual Customer ParentCustomer
        {
            get { return parentCustomer; }
            set
            {
                Check.Require(value == null || value.ParentCustomer == null, "No es posible crear un cliente que tiene otro cliente relacionado con cliente relacionado");

                parentCustomer = value;
            }
        }

        public virtual bool ValidForAllPosGroups { get; set; }

        /// <summary>
        /// Replaces currentAddress, which must be the default address or one of the delivery
        /// addresses, with newAddress wherever it appears, in both places if it is in both.
        /// SetAddresses then drops the cache entries of replaced addresses, and finally the given
        /// location, if any, is stored for newAddress.
        /// </summary>
        public void UpdateAddress(
            IAddressLocationCache locationCache,
            Address currentAddress,
            Address newAddress,
            Maybe<AddressLocation> location)
        {
            Check.Require(
                Address.Equals(currentAddress) || DeliveryAddresses.Any(x => Equals(x, currentAddress)),
                "La dirección proporcionada no pertenece al cliente");

            Address newDefaultAddress = Address.Equals(currentAddress) ? newAddress : Address;

            Address[] newDeliveryAddresses = DeliveryAddresses
                .Select(x => Equals(x, currentAddress) ? newAddress : x)
                .ToArray();

            SetAddresses(locationCache, newDefaultAddress, newDeliveryAddresses);
            location.Apply(x => locationCache.Save(newAddress, x));
        }

        /// <summary>
        /// Deletes the cache entry of the old default address if it changes, and of each delivery
        /// address missing from the new array. This runs before the assignments because both checks
        /// read the current addresses.
        /// </summary>
        public void SetAddresses(
            IAddressLocationCache locationCache,
            Address newDefaultAddress,
            Address[] newDeliveryAddresses)
        {
            // Set new addresses
            if (!Equals(Address, newDefaultAddress))
            {
                locationCache.Delete(Address);
            }

            DeliveryAddresses
                .Where(x => !newDeliveryAddresses.Contains(x))
                .Each(locationCache.Delete);

            Address = newDefaultAddress;
            SetDeliveryAddresses(newDeliveryAddresses);
        }

        /// <summary>
        /// Adds the address only if it is neither the default nor already a delivery address and at
        /// least one of city, region, street or zip code is filled; returns whether it was added.
        /// The location is saved only when the address is added.
        /// </summary>
        public bool AddDeliveryAddress(
            IAddressLocationCache locationCache,
            Address newDeliveryAddress,
            Maybe<AddressLocation> location)
        {
            if (!Address.AsArray().Concat(DeliveryAddresses).Contains(newDeliveryAddress) && !IsEmpty(newDeliveryAddress))
            {
                SetDeliveryAddresses(DeliveryAddresses.Concat(newDeliveryAddress.AsArray()).ToArray());
                location.Apply(x => locationCache.Save(newDeliveryAddress, x));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the first equal delivery address from a copy, installs the copy, then deletes
        /// its cache entry. Returns false and changes nothing when the address is absent; the
        /// default address is not considered.
        /// </summary>
        public bool RemoveDeliveryAddress(
            IAddressLocationCache locationCache,
            Address deliveryAddress)
        {
            List<Address> deliveryAddresses = DeliveryAddresses.ToList();

            if (deliveryAddresses.Contains(deliveryAddress))
            {
                deliveryAddresses.Remove(deliveryAddress);
                SetDeliveryAddresses(deliveryAddresses);
                locationCache.Delete(deliveryAddress);
                return true;
            }

            return false;
        }

        /// <summary>
        /// An address counts as empty when city, region, street and zip code are all null or empty;
        /// other fields are not consulted.
        /// </summary>
        private static bool IsEmpty(Address address)
        {
            return string.IsNullOrEmpty(address.City) &&
                string.IsNullOrEmpty(address.Region) &&
                string.IsNullOrEmpty(address.Street) &&
                string.IsNullOrEmpty(address.ZipCode);
        }
    }
}
