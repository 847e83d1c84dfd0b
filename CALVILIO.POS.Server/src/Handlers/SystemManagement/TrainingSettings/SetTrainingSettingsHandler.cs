/*
 * Applies the training configuration: every user's IsTrainee flag is rewritten from the trainee
 * list in the request, then an audit event that carries the submitted settings is registered.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TrainingSettings
{
    public class SetTrainingSettingsHandler : AutoCommitMessageHandler<SetTrainingSettingsRequest>
    {
        private readonly IUserRepository repository;
        private readonly IAuditEventDAO audit;

        public SetTrainingSettingsHandler(IUserRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SetTrainingSettingsRequest request)
        {
            // Trainee status is decided by id alone. For example, users 1, 2 and 3 with trainee
            // ids {2, 5} leave user 2 flagged, clear users 1 and 3, and ignore 5. An empty list
            // clears every user.
            repository.FindAll().Each(user =>
                {
                    user.IsTrainee = request.Settings.TrainingUsers.Any(x => x.Id == user.Id);
                });
            audit.Register(
                Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Training_Configure_Settings, request)
                .Text(Res.Msg.MSG_TRAINING_CONFIGURE)
                .Details(Services.Audit.Details(request.Settings))
                );
            return new SetTrainingSettingsResponse();
        }
    }
}
