/*
 * Acts as the abstract base for user profiles. It holds a name and declares the permission lists
 * and admin flag that each concrete profile supplies. A shared Null instance stands in where no
 * profile applies: it has an empty name, no permissions of either kind and is not admin.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Security;

namespace CALVILIO.POS.Domain.Security
{
    public abstract class UserProfile : LogicalDeletionEntity<UserProfile>
    {
        /// <summary>
        /// Shared across callers, so every reference to UserProfile.Null is the same object.
        /// </summary>
        public static readonly UserProfile Null = new NullUserProfile();

        protected UserProfile(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return string.Format("Perfil de Usuario/{0}: {1}", Id, Name);
        }

        public abstract IEnumerable<Permission> GetPermissions();
        public abstract IEnumerable<CustomPermission> GetCustomPermissions();

        public abstract bool IsAdmin { get; }

        private class NullUserProfile : UserProfile
        {
            public NullUserProfile()
                : base("")
            {
            }

            public override IEnumerable<Permission> GetPermissions()
            {
                return Enumerable.Empty<Permission>();
            }

            public override IEnumerable<CustomPermission> GetCustomPermissions()
            {
                return Enumerable.Empty<CustomPermission>();
            }

            public override bool IsAdmin
            {
                get { return false; }
            }
        }
    }
}
