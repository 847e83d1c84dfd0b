/*
 * Names a custom permission and gives it an application type. Its text form shows the id and name.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Security
{
    public class CustomPermission : Entity<CustomPermission>
    {
        public CustomPermission()
        {
        }

        public CustomPermission(string name, CustomPermissionApplicationType applicationType)
        {
            Name = name;
            ApplicationType = applicationType;
        }

        public virtual string Name { get; set; }
        public virtual CustomPermissionApplicationType ApplicationType { get; set; }

        public override string ToString()
        {
            return string.Format("Permiso Personalizado/{0}: {1}", Id, Name);
        }
    }
}
