/*
 * Checks that lists which join an entity to its POS groups do not repeat an entity that belongs to
 * two groups. In one test, a family in both groups appears once among the families visible to a
 * till in one of them. In the other, a page of two customers, each in two groups, holds both
 * customers rather than one of them twice. TwoPosGroups builds the workplace and groups each test
 * needs, using a VAT id of its own.
 */
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Server.IntegrationServices;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// The lists that left join an entity's POS groups (NHFamilyRepository, NHCustomerRepository),
    /// for an entity in two groups: it comes once, and counts once towards a page.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class PosGroupListsTests
    {
        [Fact]
        public void A_family_in_two_pos_groups_is_listed_once_in_the_till()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                // The till is in the first group only, while the family is in both, which gives
                // the join two matching rows.
                var groups = TwoPosGroups(7);
                var pos = new Pos("TPV Barra") { Group = groups[0] };
                new NHPosRepository().Save(pos);
                var family = new Family("Cafés");
                family.AddPosGroups(groups);
                new NHFamilyRepository().Save(family);
                return new[] { pos.Id, family.Id };
            });

            // The result is narrowed to this family's id, so only its duplicates are counted.
            var families = Persist.InUnitOfWork(() => new NHFamilyRepository().FindVisibleInPos(ids[0]).Where(x => x.Id == ids[1]).ToArray());
            Assert.Single(families);
        }

        [Fact]
        public void A_page_of_customers_holds_as_many_customers_as_asked_for()
        {
            var customers = new NHCustomerRepository();
            // The groups are created in their own unit of work and reused by the customers saved
            // afterwards.
            var groups = Persist.InUnitOfWork(() => TwoPosGroups(8));
            foreach (var name in new[] { "Zulema Uno SL", "Zulema Dos SL" })
            {
                // Each customer is saved in its own unit of work, so the second GetNextId call
                // runs after the first customer has been saved.
                Persist.InUnitOfWork(() =>
                {
                    var customer = new Customer(name, "", new Address()).SetIdFromIntegrationServices(customers.GetNextId(Maybe<int>.Empty));
                    customer.AddPosGroups(groups);
                    customers.Save(customer);
                    return 0;
                });
            }

            // A page size of 2 with two matching customers, each joined to two groups, must still
            // give both customers, not one of them twice.
            var page = Persist.InUnitOfWork(() => customers.FindByText("Zulema", null, 2, null).Select(x => x.FiscalName).ToArray());
            Assert.Equal(new[] { "Zulema Uno SL", "Zulema Dos SL" }, page);
        }

        /// <summary>Two POS groups of a new workplace, whose service charge takes a new VAT of this id.</summary>
        private static PosGroup[] TwoPosGroups(int vatId)
        {
            var vat = new Vat(vatId, "IVA 10", 0.10m, 0m);
            new NHVatRepository().SaveNew(vat);
            // The workplace's service charge settings need a VAT, so the VAT is saved before the
            // workplace.
            var workplace = new Workplace { ServiceChargeSettings = new ServiceChargeSettings(0m, vat, TicketType.VatIncluded, false) };
            new NHWorkplaceRepository().Save(workplace);
            var groups = new[] { new PosGroup("Barra", workplace), new PosGroup("Terraza", workplace) };
            // Both groups are saved after the workplace they refer to.
            groups.ToList().ForEach(new NHPosGroupRepository().Save);
            return groups;
        }
    }
}
