/*
 * Defines sample suppliers, customers, delivery users, sale centers with price lists, and
 * predefined order notes as nested holder classes of the partial RestaurantDataLoader. Each holder
 * builds its objects in readonly field initializers, so every new holder instance creates its own
 * set of entities, and nearly all text comes from Localize.Text called with Res.Const keys. The
 * holders share no state with one another. Only two of them do extra work after building an
 * object: the supplier holder attaches contact persons in its constructor, and the customer holder
 * passes each initialized customer through SetIdFromIntegrationServices before storing it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.IntegrationServices;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders;

public partial class RestaurantDataLoader : DefaultDataLoader
{
    /// <summary>
    /// Both suppliers are built the same way, each from its own SUPPLIER1 or SUPPLIER2 group of
    /// resource keys for its fiscal data, contact details and address, and both pass false as the
    /// boolean argument.
    /// </summary>
    private class Suppliers
    {
        /// <summary>
        /// The fields are readonly, so the constructor below can change the supplier objects'
        /// contents but cannot replace the objects themselves.
        /// </summary>
        public readonly Supplier Casbega = new(
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_CIF),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_FISCAL_NAME),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_BUSINESS_NAME),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_WEB),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_EMAIL),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_PHONE),
            false,
            new Address(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_ADDRESS),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_CITY),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_REGION),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER1_ZIPCODE)));
        public readonly Supplier Mahou = new(
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_CIF),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_FISCAL_NAME),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_BUSINESS_NAME),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_WEB),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_EMAIL),
            Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_PHONE),
            false,
            new Address(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_ADDRESS),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_CITY),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_REGION),
                        Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SUPPLIER2_ZIPCODE)));

        /// <summary>
        /// Field initializers run before this constructor body, so both suppliers already exist
        /// here. Each supplier gets a one-element array, made with AsArray, holding a contact
        /// person with empty strings, a default Address and an empty int array.
        /// </summary>
        public Suppliers()
        {
            Casbega.SetContactPersons(new ContactPerson("Marta Ruiz",
                                                        string.Empty,
                                                        string.Empty,
                                                        new Address(), new int[0]).AsArray());
            Mahou.SetContactPersons(new ContactPerson("Jorge Navas",
                                                      string.Empty,
                                                      string.Empty,
                                                      new Address(), new int[0]).AsArray());
        }
    }
    /// <summary>
    /// Holds two sample customers. The first sets more optional properties than the second, so it
    /// covers business name, contact person and discount rate while the second does not.
    /// </summary>
    private class Customers
    {
        /// <summary>
        /// The object initializer assigns its properties first. SetIdFromIntegrationServices is
        /// then called on that customer, and its return value is what the readonly field stores.
        /// The two customers pass different arguments, 2 and 3.
        /// </summary>
        public readonly Customer TalleresSol = new Customer(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_NAME),
                                                           Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_CIF),
                                                           new Address(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_ADDRESS),
                                                                       Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_CITY),
                                                                       Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_REGION),
                                                                       Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_ZIP_CODE)))
        {
            // The account code is a hard-coded literal rather than localized text, unlike the
            // surrounding values.
            BusinessName = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_BUSINESS_NAME),
            ContactPerson = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_CONTACT_PERSON),
            AccountCode = "431000001",
            Telephone = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_PHONE),
            Email = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER1_EMAIL),
            DiscountRate = 0.005m,
            SendMailing = true
        }.SetIdFromIntegrationServices(2);

        /// <summary>
        /// BusinessName, ContactPerson and DiscountRate are never assigned here, so they keep
        /// whatever defaults Customer gives them.
        /// </summary>
        public readonly Customer LucasGrijander = new Customer(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_NAME),
                                                              Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_CIF),
                                                              new Address(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_ADDRESS),
                                                                          Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_CITY),
                                                                          Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_REGION),
                                                                          Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_ZIPCODE)))
        {
            Telephone = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_PHONE),
            Email = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUSTOMER2_EMAIL),
            AccountCode = "431000002",
            SendMailing = true
        }.SetIdFromIntegrationServices(3);
    }
    /// <summary>
    /// Every user here is created the same way: a localized name, an empty string as the second
    /// argument, and IsDeliveryPerson set to true. Only the resource key differs.
    /// </summary>
    private class Users
    {
        public readonly User Mauricio = new User(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_USER1), "") { IsDeliveryPerson = true };
        public readonly User Charo = new User(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_USER2), "") { IsDeliveryPerson = true };
        public readonly User Pedro = new User(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_USER3), "") { IsDeliveryPerson = true };
        public readonly User Alba = new User(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_USER4), "") { IsDeliveryPerson = true };
    }
    /// <summary>
    /// Each sale center gets its own new PriceList, named with the same localized text as the
    /// center, and its own new InactivityConfiguration. No two centers share either object, so
    /// changing one center's price list leaves the others unaffected.
    /// </summary>
    private class SaleCenters
    {
        /// <summary>
        /// The center name and its price list name come from two separate Localize.Text calls on
        /// the same key.
        /// </summary>
        public readonly SaleCenter Barra = new(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER1),
                                                       new PriceList(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER1), TicketType.VatIncluded),
                                                       new InactivityConfiguration());

        public readonly SaleCenter Terraza = new(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER2),
                                                         new PriceList(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER2), TicketType.VatIncluded),
                                                         new InactivityConfiguration());

        /// <summary>
        /// Unlike the other two areas, this price list uses TicketType.VatNotIncluded rather than
        /// TicketType.VatIncluded.
        /// </summary>
        public readonly SaleCenter Salon = new(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER3),
                                                       new PriceList(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SALE_CENTER3), TicketType.VatNotIncluded),
                                                       new InactivityConfiguration());
    }
    /// <summary>
    /// Five notes, each built from a single localized text. The three cooking-point notes sit
    /// beside the two ingredient notes with nothing grouping them in code.
    /// </summary>
    private class PredefinedNotes
    {
        public readonly PredefinedNote NoIce = new(Localize.Text(Res.Const.RESTAURANT_DATA_NO_ICE_NOTE));

        public readonly PredefinedNote NoSalt = new(Localize.Text(Res.Const.RESTAURANT_DATA_NO_SALT_NOTE));

        public readonly PredefinedNote WellDone = new(Localize.Text(Res.Const.RESTAURANT_DATA_WELL_DONE_NOTE));

        public readonly PredefinedNote Medium = new(Localize.Text(Res.Const.RESTAURANT_DATA_MEDIUM_NOTE));

        public readonly PredefinedNote Rare = new(Localize.Text(Res.Const.RESTAURANT_DATA_RARE_NOTE));
    }
}
