/*
 * Prepares an unsaved copy of a label for editing. The source label is loaded and mapped, the
 * DTO's id is reset and its name passed through GetCopyOfText. The transaction is then rolled
 * back, so nothing from the load is kept.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

using StringExtensions = CALVILIO.POS.Infrastructure.Extensions.StringExtensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class DuplicateLabelHandler : AbstractMessageHandler<DuplicateLabelRequest>
    {
        private readonly ILabelRepository repository;
        private readonly IMapper<Label, LabelForEditionDTO> mapper;

        public DuplicateLabelHandler(ILabelRepository repository, IMapper<Label, LabelForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateLabelRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                Label template = repository.FindById(message.Id);
                LabelForEditionDTO templateDTO = mapper.Map(template);
                // SaveLabelHandler.GetTemplate reads id 0 as a new label. Saving this DTO
                // therefore creates a new Label and leaves the source label unchanged.
                templateDTO.Id = 0;
                templateDTO.Name = StringExtensions.GetCopyOfText(templateDTO.Name);

                //Rollback unnecesary... but, why no?
                transaction.Rollback();

                return new DuplicateLabelResponse { Data = templateDTO };
            }
        }
    }
}
