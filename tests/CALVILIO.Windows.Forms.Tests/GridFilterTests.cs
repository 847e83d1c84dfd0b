/*
 * Checks that FilteredBindingList filters by a property specification and that removing the filter
 * brings back every row in its first order.
 */
using System.Linq;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Windows.Forms.DataGridViewFilter;
using Xunit;

namespace CALVILIO.Windows.Forms.Tests
{
    public class GridFilterTests
    {
        public class Customer
        {
            public string Name { get; set; }
        }

        [Fact]
        public void A_contains_filter_keeps_matching_rows_ignoring_case_and_removing_it_restores_all_rows_in_order()
        {
            var customers = new[] { "Ana", "Bruno", "JUANA", "Pedro" }.Select(x => new Customer { Name = x }).ToList();
            var rows = new FilteredBindingList<Customer>(customers);

            // Contains ignores case here, so "an" matches Ana and JUANA but not Bruno or Pedro,
            // and the matches keep their order.
            rows.FilterBy(new PropertySpecification<Customer>("Name", FilterCondition.Contains, "an"));
            Assert.Equal(new[] { "Ana", "JUANA" }, rows.Select(x => x.Name));

            rows.RemoveFilter();
            Assert.Equal(new[] { "Ana", "Bruno", "JUANA", "Pedro" }, rows.Select(x => x.Name));
        }
    }
}
