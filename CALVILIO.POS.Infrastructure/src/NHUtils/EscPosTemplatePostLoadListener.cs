using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;

using NHibernate;
using NHibernate.Event;
using NHibernate.Mapping;

namespace CALVILIO.POS.Infrastructure.NHUtils
{
    /// <summary>
    /// Listener encargado de cargar la configuración de una plantilla EscPos al cargar la plantilla
    /// </summary>
    public class EscPosTemplatePostLoadListener : IPostLoadEventListener
    {
        private readonly IEscPosTemplateConfigurationRepository repository;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="EscPosTemplatePostLoadListener"/>
        /// </summary>
        /// <param name="repository">El repositorio de configuraciones de plantillas <see cref="EscPosTemplateConfiguration"/></param>
        public EscPosTemplatePostLoadListener (IEscPosTemplateConfigurationRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Runs for every loaded entity and acts only on EscPos templates.
        /// </summary>
        public void OnPostLoad(PostLoadEvent @event)
        {
            var escPosTemplate = @event.Entity as EscPosTemplate;
            if (escPosTemplate == null)
            {
                return;
            }

            // This must run before the lookup. The mapped Configuration must not be null, because
            // its Id is used to reload it.
            repository.AssertConfigurationExistsFor(escPosTemplate);
            // Replaces the mapped configuration with the instance from the repository, matched by
            // id.
            escPosTemplate.Configuration = repository.FindById(escPosTemplate.Configuration.Id);
        }
    }
}
