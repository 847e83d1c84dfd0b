/*
 * Defines the administrator profile. It takes its name from a localized message, reports itself as
 * admin and takes its permissions from PermissionHelper. Its custom-permission set starts empty
 * and nothing here adds to it, so GetCustomPermissions yields no items.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;

namespace CALVILIO.POS.Domain.Security
{
    public class AdminProfile : UserProfile
    {
        private readonly IEnumerable<CustomPermission> customPermissions;

        public AdminProfile()
            : base(Localize.Text(Res.Msg.MSG_ADMIN_PROFILE))
        {
            customPermissions = new HashSet<CustomPermission>();
        }

        public override IEnumerable<Permission> GetPermissions()
        {
            return PermissionHelper.GetPermissions();
        }

        public override IEnumerable<CustomPermission> GetCustomPermissions()
        {
            return customPermissions.AsEnumerable();
        }

        public override bool IsAdmin
        {
            get { return true; }
        }
    }
}
