/*
 * Lists every label for a list view. Inside a unit-of-work transaction, each label is projected to
 * a LabelInListDTO holding only its id, name and format.
 */
using System.Linq;

using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class GetAllLabelsHandler : AbstractMessageHandler<GetAllLabelsRequest>
    {
        private readonly ILabelRepository repository;

        public GetAllLabelsHandler(ILabelRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(GetAllLabelsRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // Select is deferred, so no projection runs at this point.
                var labelDTOs = repository.FindAll().Select(template =>
                    new LabelInListDTO()
                    {
                        Id = template.Id,
                        Name = template.Name,
                        Format = template.Format
                    });

                // ToArray runs the projection before Commit. Every entity is therefore read while
                // the transaction is still open, and the response holds a finished array rather
                // than a lazy query.
                var all = labelDTOs.ToArray();

                transaction.Commit();

                return new GetAllLabelsResponse { All = all };
            }
        }
    }
}
