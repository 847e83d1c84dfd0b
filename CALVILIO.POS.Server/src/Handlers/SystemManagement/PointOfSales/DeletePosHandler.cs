/*
 * Deletes a point of sale by id, but only after two rules hold: the POS list must hold more than
 * one entry, and at least one other POS must still allow cash transactions. All POS are loaded
 * once, and that single list serves both to find the target and to run the checks. After the
 * delete, an audit event records the removed POS in its audit string form. Transaction handling is
 * left to the `AutoCommitMessageHandler` base, which calls `Process`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class DeletePosHandler : AutoCommitMessageHandler<DeletePosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeletePosHandler(IPosRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeletePosRequest message)
        {
            IList<PosBase> allPosList = this.repository.FindAll();
            // `FirstOrDefault` yields null when no POS in the loaded list has the requested id.
            PosBase posToDelete = allPosList.FirstOrDefault(pos => pos.Id == message.Id);
            this.ValidatePosToDelete(allPosList, posToDelete);

            // Deletion runs only after validation has passed; a `DomainException` from the checks
            // stops the handler before anything is removed or audited.
            this.repository.Delete(posToDelete);
            this.auditory.Register(Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.POS_Delete, message)
                                               .Text(Res.Msg.MSG_POS_DELETED, Services.Audit.String(posToDelete)));

            return new DeletePosResponse();
        }

        /// <summary>
        /// The checks run against the list loaded in `Process`, so they see the same snapshot the
        /// target was taken from.
        /// </summary>
        private void ValidatePosToDelete(IEnumerable<PosBase> posList, PosBase posToDelete)
        {
            // The whole list is counted, whatever the target is, so with exactly one POS the
            // request is always refused.
            if (posList.Count() == 1)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_UNIQUE_POS_CANNOT_BE_DELETED));
            }

            // The flag is true when every remaining POS disallows cash. For example, with A (cash
            // allowed) and B (no cash), deleting A leaves only B, so this is true and the request
            // throws; deleting B leaves A, so it is false and the delete goes ahead.
            bool alreadyExistOtherThanThis = posList.Where(p => p.Id != posToDelete.Id).All(p => p.AllowCashTransactions == false);
            if (alreadyExistOtherThanThis)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_POST_MUST_ALLOW_CASH_TRANSACTIONS));
            }
        }
    }
}
