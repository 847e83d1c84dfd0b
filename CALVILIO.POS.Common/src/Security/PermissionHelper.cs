using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Common.Security
{
    /// <summary>
    /// Queries over the catalogue of permissions.
    /// </summary>
    public static class PermissionHelper
    {
        /// <summary>
        /// Every permission the catalogue defines, obsolete ones included, in numeric order.
        /// </summary>
        public static IEnumerable<Permission> GetPermissions()
        {
            return global::System.Enum.GetValues(typeof(Permission)).Cast<Permission>();
        }
    

        /// <summary>
        /// Obsolete members stay in the enum so their numbers keep their meaning; they are hidden
        /// from the lists a user edits.
        /// </summary>
        public static bool IsObsolete(Permission permission)
        {
            var member = typeof(Permission).GetField(permission.ToString());
            return member != null && member.IsDefined(typeof(global::System.ObsoleteAttribute), false);
        }

        /// <summary>
        /// Numbers below 10000 are point-of-sale rights; from Administration_Execute (10000) up they
        /// are back-office rights. Named like a custom permission's application type.
        /// </summary>
        public static string GetApplication(Permission permission)
        {
            var application = (int)permission < (int)Permission.Administration_Execute
                ? CustomPermissionApplicationType.Pos
                : CustomPermissionApplicationType.Admin;
            return application.GetDescription();
        }

        /// <summary>
        /// The default power user profile: every right that is not obsolete.
        /// </summary>
        public static IEnumerable<Permission> GetPowerUserPermissions()
        {
            return GetPermissions().Where(p => !IsObsolete(p));
        }

        /// <summary>
        /// The default regular user profile: the point-of-sale rights that are not obsolete.
        /// </summary>
        public static IEnumerable<Permission> GetRegularUserPermissions()
        {
            return GetPowerUserPermissions().Where(p => (int)p < (int)Permission.Administration_Execute);
        }
    }
}
