/*
 * Builds a control roll file for a chosen set of invoices inside a transaction that is rolled back
 * once the file exists. The request supplies the invoice IDs and whether totals are included.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GenerateControlRollHandler : AbstractMessageHandler<GenerateControlRollRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IControlRollFactory controlRollFactory;
        
        public GenerateControlRollHandler(IInvoiceRepository invoiceRepository, IControlRollFactory controlRollFactory)
        {
            this.invoiceRepository = invoiceRepository;
            this.controlRollFactory = controlRollFactory;
        }
        
        public override AbstractMessage Handle(GenerateControlRollRequest message)
        {
            using(var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var invoices = invoiceRepository.FindByIds(message.InvoiceIds.ToArray());
                
                var zipFile = controlRollFactory.CreateForTextFile(invoices, message.IncludeTotals);
                
                // Rollback runs only after the file is built, so any change the repository or
                // factory made in the unit of work is discarded. The response carries nothing but
                // the file bytes.
                transaction.Rollback();
                
                return new GenerateControlRollResponse(){ Data = zipFile };
            }
        }
    }
}
