/*
 * Decides whether a set of points of sale can be deleted, and returns a flag with a localized
 * reason text. It first refuses the whole request when the number of requested ids equals the
 * number of stored points of sale. Otherwise it asks the repository about each stored point of
 * sale whose id was requested. It collects one reason line per refusal and combines the answers so
 * that a single refusal makes the result false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class CanDeletePointOfSalesHandler : AutoCommitMessageHandler<CanDeletePointOfSalesRequest>
    {
        private readonly IPosRepository repository;

        public CanDeletePointOfSalesHandler(IPosRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeletePointOfSalesRequest request)
        {
            var canBeDeleted = true;
            var messageBuilder = new StringBuilder();

            var posList = repository.FindAll();

            // Only the counts are compared here, not the ids: with 3 stored points of sale and 3
            // requested ids, the request is refused at once.
            if (posList.Count == request.Ids.Length) // Si estan intentando borrarse todos los pos, mostrar mensaje y cortar ejecucion
            {
                return new CanDeletePointOfSalesResponse
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Msg.MSG_CANNOT_DELETE_ALL_POS_BECAUSE_THERE_ARE_THE_LAST_ONES)
                };
            }

            // Solo los que se encuentran en la base son seleccionados para validar el borrado
            posList.Where(p => p.Id.IsIn(request.Ids)).ToList().ForEach(ps =>
            {
                // Requested ids that match no stored point of sale never reach this call. If
                // nothing matches, the result stays true with an empty reason.
                var itCanBeDeleted = repository.CanDelete(ps.Id);

                if (!itCanBeDeleted)
                {
                    // The same localized line is appended for every refusal, so two refused points
                    // of sale produce two identical lines.
                    messageBuilder.AppendLine(Localize.Text(Msg.MSG_CANNOT_DELETE_ALL_POS_BECAUSE_SOMEONE_IS_USED_AS_INTERNAL_SUPPLIER));
                }

                // The &= keeps false once any point of sale has been refused. Later successes
                // cannot turn it back to true.
                canBeDeleted &= itCanBeDeleted;
            });

            return new CanDeletePointOfSalesResponse
            {
                CanBeDeleted = canBeDeleted,
                Reason = messageBuilder.ToString()
            };
        }
    }
}
