/*
 * Reports whether a size can be deleted, which is allowed only when the size has no recorded
 * movements. The check is also a public static method, so other handlers can run it without an
 * instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Sizes
{
    public class CanDeleteSizeHandler : AutoCommitMessageHandler<CanDeleteSizeRequest>
    {
        private readonly ISizeAndColorDAO sizeAndColorDAO;

        public CanDeleteSizeHandler(ISizeAndColorDAO sizeAndColorDAO)
        {
            this.sizeAndColorDAO = sizeAndColorDAO;
        }

        protected override AbstractMessage Process(CanDeleteSizeRequest request)
        {
            var response = CanDeleteSize(sizeAndColorDAO, request.Data.Id);
            return new CanDeleteSizeResponse {CanDelete = response};
        }

        #region static methods

        /// <summary>
        /// SaveSizesHandler calls this before deleting each size that is missing from its list,
        /// with the same DAO it was given.
        /// </summary>
        public static bool CanDeleteSize(ISizeAndColorDAO sizeAndColorDAO, int sizeId)
        {
            return !sizeAndColorDAO.ExistsAnySizeMovement(sizeId);
        }

        #endregion
    }
}
