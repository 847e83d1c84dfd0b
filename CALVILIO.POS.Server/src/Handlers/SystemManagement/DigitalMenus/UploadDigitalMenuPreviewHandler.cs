/*
 * Publishes a preview of a digital menu without keeping it. The edited menu is saved and flushed
 * inside a transaction, the SmartMenu service publishes it and returns a service code, and the
 * server settings turn that code into a preview URL. The finally block rolls back on success and
 * on failure alike. On error the response has Success false, the exception message and an empty
 * URL.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.SmartMenu;
using CALVILIO.Stack.Persistence;
using log4net;
using System;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class UploadDigitalMenuPreviewHandler : AbstractMessageHandler<PublishDigitalMenuPreviewRequest>
    {
        private readonly IDigitalMenuRepository repository;
        private readonly IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> mapper;
        private readonly ISmartMenuService service;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ILog log;

        public UploadDigitalMenuPreviewHandler(IDigitalMenuRepository repository, IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> mapper, ISmartMenuService service, IObjectPersister<ServerSettings> settingsStore, ILog log) 
            : base()
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
            this.settingsStore = settingsStore;
            this.log = log;
        }

        public override AbstractMessage Handle(PublishDigitalMenuPreviewRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                try
                {
                    Domain.Catalogue.DigitalMenu entity = this.mapper.Map(message.Data);
                    this.repository.Save(entity);
                    // The flush writes the pending save to the database inside the open
                    // transaction. This makes the menu visible there before PublishPreview runs,
                    // and the rollback in finally later undoes it.
                    UnitOfWork.CurrentSession.Flush();
                    string service_code;
                    // service_code is only produced by PublishPreview. It is what GetSmartMenuUrl
                    // needs to build the address of the published preview.
                    this.service.PublishPreview(entity, out service_code);
                    var settings = this.settingsStore.Load();
                    // Returning from inside the try still runs finally. The rollback therefore
                    // happens after the response and its URL are built, but before the response
                    // leaves Handle.
                    return new PublishDigitalMenuPreviewResponse { Success = true, ErrorMsg = "", PreviewUrl = settings.GetSmartMenuUrl(service_code) };
                }
                catch (Exception ex)
                {
                    this.log.Error("Error al enviar la vista previa", ex);
                    return new PublishDigitalMenuPreviewResponse { Success = false, ErrorMsg = ex.Message, PreviewUrl = "" };
                }
                finally
                {
                    // No hace falta guardar nada, el Roolback nos asegura que no se hagan cambios en la BBDD
                    transaction.Rollback();
                }
            }
        }
    }
}
