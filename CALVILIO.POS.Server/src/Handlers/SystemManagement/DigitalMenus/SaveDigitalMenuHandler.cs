/*
 * Saves a digital menu edited on the client. The edition DTO is mapped to a domain entity, the
 * entity is saved through the repository, and an audit event carrying the entity's text and
 * details is registered.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class SaveDigitalMenuHandler : AutoCommitMessageHandler<SaveDigitalMenuRequest>
    {
        private readonly IDigitalMenuRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> mapper;

        public SaveDigitalMenuHandler(IDigitalMenuRepository repository, IAuditEventDAO auditory, IMapper<DigitalMenuForEditionDTO, Domain.Catalogue.DigitalMenu> mapper)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(SaveDigitalMenuRequest request)
        {
            // No checks are done here. Name, price list and category rules are enforced only by
            // the separate ValidateDigitalMenuHandler request.
            var entity = this.mapper.Map(request.Data);
            this.repository.Save(entity);
            // The audit text and details are built from the same mapped entity that was just
            // saved, not from the request DTO.
            this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DigitalMenu_Save, request).Text(Res.Msg.MSG_DIGITAL_MENU_SAVED, Audit.String(entity)).Details(Audit.Details(entity)));
            return new SavePredefinedNoteResponse();
        }
    }
}
