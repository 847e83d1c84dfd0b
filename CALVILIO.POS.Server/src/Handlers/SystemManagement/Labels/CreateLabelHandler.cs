/*
 * Gives the client a blank label to fill in by mapping a new Label to its edition DTO. Handle does
 * this inside its own unit-of-work transaction, and Process builds the same response without
 * opening one.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class CreateLabelHandler : AutoCommitMessageHandler<CreateLabelRequest>
    {
        private readonly IMapper<Label, LabelForEditionDTO> mapper;

        public CreateLabelHandler(IMapper<Label, LabelForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateLabelRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The new Label is only mapped and never passed to a repository, so the DTO holds
                // the values of a freshly constructed Label.
                LabelForEditionDTO labelDTO = mapper.Map(new Label());

                transaction.Commit();

                return new CreateLabelResponse { Data = labelDTO };
            }
        }

        protected override AbstractMessage Process(CreateLabelRequest request)
        {
            return new CreateLabelResponse { Data = mapper.Map(new Label()) };
        }
    }
}
