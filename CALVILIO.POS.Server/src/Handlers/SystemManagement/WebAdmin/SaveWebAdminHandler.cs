/*
 * Applies an edited set of web administration settings. It loads the single WebAdmin entity,
 * overwrites its language, logo, seven category-tag collections and product-list options from the
 * request DTO, then records an audit event. Changes are made in place on the loaded entity, and
 * this method calls no save.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WebAdmin
{
    public class SaveWebAdminHandler : AutoCommitMessageHandler<SaveWebAdminRequest>
    {
        #region Members

        private readonly IWebAdminRepository repository;
        private readonly IAuditEventDAO auditory;

        #endregion

        #region Constructors

        public SaveWebAdminHandler(IWebAdminRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        #endregion

        #region Protected methods

        protected override AbstractMessage Process(SaveWebAdminRequest request)
        {
            var webAdmin = repository.Get();
            // Language must be non-null here because its Code is read directly.
            // ValidateWebAdminHandler reports a missing language or an empty code.
            webAdmin.LanguageCode = request.Data.Language.Code;
            webAdmin.LogoImageData = request.Data.LogoImageData;

            // Each tag collection is cleared before AddAll, so the request replaces it rather than
            // merging with it. A tag the editor removed disappears, and an empty list in the
            // request leaves the collection empty.
            webAdmin.ReportsCategoryTags.Clear();
            webAdmin.ReportsCategoryTags.AddAll(request.Data.ReportsCategoryTags);

            webAdmin.MenusCategoryTags.Clear();
            webAdmin.MenusCategoryTags.AddAll(request.Data.MenusCategoryTags);

            webAdmin.InventoryCountsCategoryTags.Clear();
            webAdmin.InventoryCountsCategoryTags.AddAll(request.Data.InventoryCountsCategoryTags);

            webAdmin.PredefinedNotesCategoryTags.Clear();
            webAdmin.PredefinedNotesCategoryTags.AddAll(request.Data.PredefinedNotesCategoryTags);

            webAdmin.RestocksCategoryTags.Clear();
            webAdmin.RestocksCategoryTags.AddAll(request.Data.RestockCategoryTags);

            webAdmin.PurchaseOrdersCategoryTags.Clear();
            webAdmin.PurchaseOrdersCategoryTags.AddAll(request.Data.PurchaseOrdersCategoryTags);

            webAdmin.StockTransfersCategoryTags.Clear();
            webAdmin.StockTransfersCategoryTags.AddAll(request.Data.StockTransfersCategoryTags);

            webAdmin.IncludePricesInProductList = request.Data.IncludePricesInProductList;
            webAdmin.MaxProductsInProductList = request.Data.MaxProductsInProductList;

            // The audit entry is written after all fields are set, with the whole request and the
            // MSG_WEBADMIN_UPDATED text attached.
            auditory.Register(
                Audit.Event(AuditEventType.WebAdmin_Save, request)
                    .Text(Res.Msg.MSG_WEBADMIN_UPDATED));
            
            return new SaveWebAdminResponse();
        }

        #endregion

    }
}
