/*
 * Uses reflection over the public static fields of Permission whose names contain "Multiple" to
 * check that a field's name contains "Delete" exactly when the resource name of its
 * LocalizableDescription contains "DELETE".
 */
using System.Reflection;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using Xunit;

namespace CALVILIO.POS.Common.Tests
{
    public class PermissionTests
    {
        [Fact]
        public void Each_multiple_permission_is_described_as_a_delete_exactly_when_it_is_one()
        {
            foreach (var member in typeof(Permission).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name.Contains("Multiple")))
            {
                var key = member.GetCustomAttribute<LocalizableDescriptionAttribute>().ResName;
                Assert.True(member.Name.Contains("Delete") == key.Contains("DELETE"), member.Name + " is described by " + key);
            }
        }
    }
}
