/*
 * Creates or updates a label from its edition DTO and records an audit event, all in one
 * unit-of-work transaction. GetTemplate picks a new Label or the stored one and copies the
 * editable fields onto it. The repository then saves it, the audit is registered, and only after
 * that is the transaction committed.
 */
using System;

using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Server.Handlers.Common;

using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Bus.Security.DTOs;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class SaveLabelHandler : AbstractMessageHandler<SaveLabelRequest>
    {
        private readonly ILabelRepository repository;
        private readonly IAuditEventDAO auditory;

        public SaveLabelHandler(ILabelRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SaveLabelRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                Label template = GetTemplate(message.Data);
                repository.Save(template);

                //Register Audit for label saving
                auditory.Register(Audit
                    .Event(AuditEventType.Label_Save, message)
                    .Text(Res.Msg.MSG_LABEL_SAVED, Audit.String(template)));

                // Commit comes after the audit so that the save and its audit entry share one
                // transaction. An exception in either step leaves the using block without reaching
                // Commit.
                transaction.Commit();
            }

            return new SaveLabelResponse();
        }

        private Label GetTemplate(LabelForEditionDTO dto)
        {
            // Id 0 means a new label, which is what the duplicate handler sets. Any other id loads
            // the existing label, so a DTO with id 7 updates label 7.
            Label template = dto.Id == 0 ? new Label() : repository.FindById(dto.Id);

            // Only the name and the content are copied, and the name is trimmed: "  Shelf " is
            // stored as "Shelf". Other Label fields keep their current values.
            template.Name = dto.Name.Trim();
            template.LabelContent = dto.LabelContent;

            return template;
        }
    }
}
