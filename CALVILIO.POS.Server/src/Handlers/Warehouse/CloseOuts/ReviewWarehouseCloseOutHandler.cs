/*
 * Builds a review view of one warehouse close-out. The repository supplies the header (id, date,
 * warehouse) and the close-out DAO supplies the line details, and both go into one review DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.CloseOuts
{
    public class ReviewWarehouseCloseOutHandler : AutoCommitMessageHandler<ReviewWarehouseCloseOutRequest>
    {
        readonly IWarehouseCloseOutRepository repository;
        readonly IWarehouseCloseOutDAO dao;

        public ReviewWarehouseCloseOutHandler(IWarehouseCloseOutRepository repository, IWarehouseCloseOutDAO dao)
        {
            this.repository = repository;
            this.dao = dao;
        }

        protected override AbstractMessage Process(ReviewWarehouseCloseOutRequest request)
        {
            var closeOut = repository.FindById(request.Id);

            // Header values come from the loaded entity, and the warehouse is sent only as its
            // name. The lines come from a separate DAO query keyed by closeOut.Id, and ToArray
            // materializes them before the response leaves the handler.
            return new ReviewWarehouseCloseOutResponse
                       {
                           Data = new WarehouseCloseOutForReviewDTO
                                      {
                                          Date = closeOut.Date,
                                          Id = closeOut.Id,
                                          Warehouse = closeOut.Warehouse.Name,
                                          Lines = dao.FindLineDetails(closeOut.Id).ToArray()
                                      }
                       };
        }
    }
}
