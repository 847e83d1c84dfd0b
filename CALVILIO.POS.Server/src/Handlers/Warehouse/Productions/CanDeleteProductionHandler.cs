/*
 * Answers whether a production may be deleted, without deleting anything. The production is loaded
 * by id and the close-out repository's movement assertion is run against it. A DomainException
 * from that assertion becomes a negative answer, with the exception message as the reason. Only
 * DomainException is caught, so any other exception leaves Process.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class CanDeleteProductionHandler : AutoCommitMessageHandler<CanDeleteProductionRequest>
    {
        private readonly IProductionRepository repository;
        private readonly IWarehouseCloseOutRepository closeOutRepository;

        public CanDeleteProductionHandler(IProductionRepository repository,
            IWarehouseCloseOutRepository closeOutRepository)
        {
            this.repository = repository;
            this.closeOutRepository = closeOutRepository;
        }

        protected override AbstractMessage Process(CanDeleteProductionRequest request)
        {
            // The loaded entity, not the raw id, is what the close-out assertion inspects.
            var production = repository.FindById(request.Id);
            var hasWarehouseCloseOut = HasWarehouseCloseOut(production, out var errorMessage);
            return new CanDeleteProductionResponse()
            {
                CanBeDeleted = !hasWarehouseCloseOut,
                Reason = errorMessage
            };
        }

        /// <summary>
        /// Returns true exactly when the assertion throws a DomainException. In that case
        /// errorMessage holds the exception's message, so Reason is empty whenever CanBeDeleted is
        /// true.
        /// </summary>
        private bool HasWarehouseCloseOut(Production production, out string errorMessage)
        {
            try
            {
                closeOutRepository.AssertCanUpdateMovements(production);
                // An out parameter must be assigned on every return path, so the success path sets
                // it to string.Empty.
                errorMessage = string.Empty;

                return false;
            }
            catch (DomainException ex)
            {
                errorMessage = ex.Message;
                return true;
            }
        }
    }
}
