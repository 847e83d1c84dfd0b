/*
 * Defines a non-admin profile whose permissions and custom permissions are set by the caller. Each
 * is kept in a hash set, so repeated entries collapse into one. SetPermissions and
 * SetCustomPermissions replace the whole set. RemoveCustomPermission takes out a single entry, and
 * removing one that is absent does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Security;

namespace CALVILIO.POS.Domain.Security
{
    public class CustomProfile : UserProfile
    {
        private readonly ISet<Permission> permissions;
        private readonly ISet<CustomPermission> customPermissions;

        /// <summary>
        /// Gives the profile an empty name.
        /// </summary>
        public CustomProfile()
            : this(string.Empty)
        {
        }

        public CustomProfile(string name)
            : base(name)
        {
            permissions = new HashSet<Permission>();
            customPermissions = new HashSet<CustomPermission>();
        }

        public CustomPermission UserEditionPermission { get; set; }
        public CustomPermission UserDeletionPermission { get; set; }

        /// <summary>
        /// Clears the set and then adds the given permissions, so earlier entries do not survive.
        /// </summary>
        public void SetPermissions(IEnumerable<Permission> permissions)
        {
            this.permissions.Clear();
            this.permissions.AddAll(permissions.ToList());
        }

        public override IEnumerable<CustomPermission> GetCustomPermissions()
        {
            return customPermissions.AsEnumerable();
        }

        /// <summary>
        /// Clears the set and then adds the given custom permissions, replacing the previous
        /// contents.
        /// </summary>
        public void SetCustomPermissions(IEnumerable<CustomPermission> permissions)
        {
            customPermissions.Clear();
            customPermissions.AddAll(permissions.ToList());
        }

        public void RemoveCustomPermission(CustomPermission permission)
        {
            customPermissions.Remove(permission);
        }

        public override IEnumerable<Permission> GetPermissions()
        {
            return permissions.AsEnumerable();
        }

        public override bool IsAdmin
        {
            get { return false; }
        }
    }
}
