using System.Reflection;

using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;

using NHibernate;
using NHibernate.Event;
using NHibernate.Mapping;

namespace CALVILIO.POS.Infrastructure.NHUtils
{
    /// <summary>
    /// Listener que se encarga de actualizar los permisos personalizados de un administrador cuando es cargado
    /// </summary>
    public class AdminProfilePostLoadListener : IPostLoadEventListener
    {
        private readonly ICustomPermissionRepository repository;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="AdminProfilePostLoadListener"/>
        /// </summary>
        /// <param name="repository">El repositorio de los permisos personalizados</param>
        public AdminProfilePostLoadListener(ICustomPermissionRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Runs for every entity NHibernate loads and acts only on admin profiles.
        /// </summary>
        public void OnPostLoad(PostLoadEvent @event)
        {
            if (@event.Entity is not AdminProfile adminProfile) {
                return;
            }

            // Replaces the private field by reflection with every custom permission in the
            // repository, not just those linked to this profile. Renaming the field breaks this,
            // and it fails at runtime with a null FieldInfo.
            FieldInfo fieldInfo = typeof(AdminProfile).GetField("customPermissions", BindingFlags.NonPublic | BindingFlags.Instance);
            fieldInfo.SetValue(adminProfile, repository.FindAll());
        }
    }
}
