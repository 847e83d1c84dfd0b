/*
 * Serves the editor's "new group" request by mapping an in-memory PosGroup to a
 * PosGroupForEditionDTO, with the injected mapper as its only collaborator.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    /// <summary>
    /// Returns a blank group for the editor with an empty name and a new Workplace; nothing is
    /// saved.
    /// </summary>
    public class CreatePosGroupHandler : AbstractMessageHandler<CreatePosGroupRequest>
    {
        private readonly IMapper<PosGroup, PosGroupForEditionDTO> mapper;

        public CreatePosGroupHandler(IMapper<PosGroup, PosGroupForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreatePosGroupRequest message)
        {
            // Handle is overridden directly rather than a Process method, so this handler opens
            // and commits its own transaction, and the using block disposes it after the return.
            using(IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // The group is never given to a repository, so the DTO only carries whatever the
                // PosGroup and Workplace constructors set.
                var dto = mapper.Map(new PosGroup(string.Empty, new Workplace()));

                tx.Commit();

                return new CreatePosGroupResponse
                {
                    Data = dto
                };
            }
        }
    }
}
