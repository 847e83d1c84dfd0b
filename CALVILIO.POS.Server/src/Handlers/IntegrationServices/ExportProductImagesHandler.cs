/*
 * Exports images for the given product ids in the requested format as a string inside a
 * transaction that is rolled back once the export returns, so changes made during the export are
 * not kept.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ExportProductImagesHandler : AbstractMessageHandler<ExportProductImagesRequest>
    {
        private readonly IIntegrationServiceFactory factory;

        public ExportProductImagesHandler(IIntegrationServiceFactory factory)
        {
            this.factory = factory;
        }

        public override AbstractMessage Handle(ExportProductImagesRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var data = factory.Create(message.Format).ExportProductImagesToString(message.ProductIds);
                // The rollback runs after the string has been produced, so the response still
                // carries the exported images.
                tx.Rollback();
                return new ExportProductImagesResponse
                {
                    Data = data
                };
            }
        }
    }
}
