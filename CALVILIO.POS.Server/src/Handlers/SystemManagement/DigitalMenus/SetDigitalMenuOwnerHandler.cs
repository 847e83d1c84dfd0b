/*
 * Reassigns the machine that owns a digital menu inside a transaction this handler opens and
 * closes itself. The DTO is mapped to an entity, and the SmartMenu service sets the owner on it.
 * The entity is saved, mapped back into the response, and audited with old and new owner, and only
 * then committed. Any exception in these steps is logged and rolled back. The answer then has
 * Success false, the exception message, and the request's own data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.SmartMenu;
using CALVILIO.Stack.Persistence;
using log4net;
using System;
using System.Text;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class SetDigitalMenuOwnerHandler : AbstractMessageHandler<SetDigitalMenuOwnerRequest>
    {
        private readonly IDigitalMenuRepository repository;
        private readonly IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> entityMapper;
        private readonly IMapper<Domain.Catalogue.DigitalMenu, DigitalMenuForEditionDTO> dtoMapper;
        private readonly ISmartMenuService service;
        private readonly ILog log;
        private readonly IAuditEventDAO auditory;

        public SetDigitalMenuOwnerHandler(IDigitalMenuRepository repository, IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> entityMapper, ISmartMenuService service, ILog log, IMapper<Domain.Catalogue.DigitalMenu, DigitalMenuForEditionDTO> dtoMapper, IAuditEventDAO auditory) 
            : base()
        {
            this.repository = repository;
            this.entityMapper = entityMapper;
            this.service = service;
            this.log = log;
            this.dtoMapper = dtoMapper;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SetDigitalMenuOwnerRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                try
                {
                    Domain.Catalogue.DigitalMenu entity = entityMapper.Map(message.Data);
                    // SetOwner must run before Save so the owner it assigns is persisted. The
                    // audit below treats entity.OwnerMachineId after this call as the new owner.
                    this.service.SetOwner(entity);
                    this.repository.Save(entity);
                    var response = new SetDigitalMenuOwnerResponse { Success = true, ErrorMsg = "", Data = dtoMapper.Map(entity) };
                    var details = new StringBuilder();
                    // The old owner is taken from the request DTO, which SetOwner does not
                    // receive. The current owner on the next line is read from the entity after
                    // SetOwner.
                    details.AppendLine(Localize.Text(Res.Msg.MSG_DIGITAL_MENU_OLD_OWNER, message.Data.OwnerMachineId));
                    details.AppendLine(Localize.Text(Res.Msg.MSG_DIGITAL_MENU_CURRENT_OWNER, entity.OwnerMachineId));
                    this.auditory.Register(Audit.Event(AuditEventType.DigitalMenu_SetOwner, message).Text(Res.Msg.MSG_DIGITAL_MENU_SET_OWNER, Audit.Details(entity)).Details(details.ToString()));
                    // Commit is the last step, so a failure while mapping the response or
                    // registering the audit also rolls back the save.
                    transaction.Commit();
                    return response;
                }
                catch (Exception ex)
                {
                    this.log.Error("Error al reasignar el machineId de la carta", ex);
                    transaction.Rollback();
                    // The client gets back exactly the data it sent, so its view keeps the owner
                    // it had before the failed attempt.
                    return new SetDigitalMenuOwnerResponse { Success = false, ErrorMsg = ex.Message, Data = message.Data };
                }
            }
        }
    }
}
