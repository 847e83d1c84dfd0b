/*
 * Checks how catalogue entities behave when they are logically deleted or edited again. Setting a
 * size group's deletion date marks each of its sizes deleted with that same date. Setting a colour
 * group's values again updates the colour already in the group instead of replacing it. A sale
 * format that has a deletion date is refused as an addin.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using Xunit;

namespace CALVILIO.POS.Domain.Tests
{
    public class LogicalDeletionTests
    {
        [Fact]
        public void DeletingASizeGroupDeletesItsSizesWithTheSameDate()
        {
            var small = new Size("S", 0);
            var large = new Size("L", 1);
            var group = new SizeGroup("Camisetas");
            group.SetValues(new[] { small, large });
            var deletionDate = new DateTime(2024, 5, 1, 10, 30, 0);

            // Only the group's date is set here; the sizes get theirs through the group, and the
            // loop below checks both the flag and the exact date on each size.
            group.DeletionDate = deletionDate;

            Assert.True(group.IsDeleted);
            Assert.All(group.GetValues(), size =>
            {
                Assert.True(size.IsDeleted);
                Assert.Equal(deletionDate, size.DeletionDate);
            });
        }

        [Fact]
        public void AColourEditedInItsGroupKeepsItsNewPriority()
        {
            var red = new Color("Rojo", 0, System.Drawing.Color.Red);
            var group = new ColorGroup("Básicos");
            group.SetValues(new[] { red });

            // The new Color has the same name as the one already in the group, and the asserts
            // show that the group keeps the original instance and moves the new priority onto it.
            group.SetValues(new[] { new Color("Rojo", 2, System.Drawing.Color.DarkRed) });

            Assert.Same(red, Assert.Single(group.GetValues()));
            Assert.Equal(2, red.Priority);
        }

        [Fact]
        public void ADeletedSaleFormatCanNoLongerBeOfferedAsAnAddin()
        {
            var cheese = SaleFormat.Base(new Product("Queso"), "Queso", false, true, null, new AddinRole[0]);
            var bacon = SaleFormat.Base(new Product("Bacon"), "Bacon", false, true, null, new AddinRole[0]);
            var role = new AddinRole("Extras", 0, 2, UsePreparationType.FromMain, null, new[] { cheese, bacon }, AddinRoleAdditionMode.UseSameAddinForAll);

            // Bacon is deleted after the role was already built with it, so IsValidAddin and
            // SetAddins both judge the format by its current deletion state.
            bacon.DeletionDate = DateTime.Now;

            Assert.True(AddinRole.IsValidAddin(cheese));
            Assert.False(AddinRole.IsValidAddin(bacon));
            Assert.Throws<PreconditionException>(() => role.SetAddins(cheese, bacon));
            // The same call without the deleted format passes, so the precondition above fails
            // because of bacon alone.
            role.SetAddins(cheese);
        }
    }
}
