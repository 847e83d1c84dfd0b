/*
 * Checks the user rights rules: the edit and delete permissions of a custom profile don't reach
 * admin users or users without a profile, while an admin may delete another admin.
 */
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using Xunit;

namespace CALVILIO.POS.Domain.Tests
{
    public class UserPermissionTests
    {
        [Fact]
        public void TheUserEditAndDeleteRightsDoNotReachAdminUsersOnlyTheAllUsersRightsDo()
        {
            var profile = new CustomProfile("Encargado");
            // The profile gets only the create/modify and delete user permissions, with no
            // all-users rights.
            profile.SetPermissions(new[] { Permission.User_CreateOrModify, Permission.User_Delete });
            var manager = new User("encargado") { Profile = profile };
            var admin = new User("admin") { Profile = new AdminProfile() };

            Assert.False(manager.CanEdit(admin, out var editReason));
            // A refusal must come with a reason to show.
            Assert.NotEmpty(editReason);
            Assert.False(manager.CanDelete(admin, out var deleteReason));
            Assert.NotEmpty(deleteReason);
            // An admin profile can delete another admin.
            Assert.True(new User("jefe") { Profile = new AdminProfile() }.CanDelete(admin, out _));
        }

        [Fact]
        public void AUserWithoutAProfileCanBeNeitherEditedNorDeletedWithoutTheAllUsersRights()
        {
            var profile = new CustomProfile("Encargado");
            profile.SetPermissions(new[] { Permission.User_CreateOrModify, Permission.User_Delete });
            var manager = new User("encargado") { Profile = profile };
            // The newcomer has no profile set.
            var newcomer = new User("nuevo");

            Assert.False(manager.CanEdit(newcomer));
            Assert.False(manager.CanDelete(newcomer));
            // A user with no profile can't delete anyone, not even the manager.
            Assert.False(newcomer.CanDelete(manager));
        }
    }
}
