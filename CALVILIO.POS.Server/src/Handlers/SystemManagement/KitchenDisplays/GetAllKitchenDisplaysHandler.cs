/*
 * Answers a list request by reading every kitchen display from the repository, mapping each one
 * with the injected list mapper and returning them as an array. Process runs inside
 * AutoCommitMessageHandler, which commits the unit of work afterwards, so this read opens no
 * transaction of its own.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    /// <summary>
    /// Returns all kitchen displays as list DTOs. An empty repository gives an empty array.
    /// </summary>
    public class GetAllKitchenDisplaysHandler : AutoCommitMessageHandler<GetAllKitchenDisplaysRequest>
    {
        #region Private Fields

        private readonly IKitchenDisplayRepository repository;
        private readonly IMapper<KitchenDisplay, KitchenDisplayInListDTO> mapper;

        #endregion

        #region Public Methods & Operators

        public GetAllKitchenDisplaysHandler(
            IKitchenDisplayRepository repository,
            IMapper<KitchenDisplay, KitchenDisplayInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// ToArray runs the query and every mapper call here, before the response is built, rather
        /// than deferring them until later enumeration. The array keeps the order that FindAll
        /// yields.
        /// </summary>
        protected override AbstractMessage Process(GetAllKitchenDisplaysRequest request)
        {
            return new GetAllKitchenDisplaysResponse
            {
                All = repository.FindAll()
                                .Select(x => mapper.Map(x))
                                .ToArray(),
            };
        }

        #endregion
    }
}
