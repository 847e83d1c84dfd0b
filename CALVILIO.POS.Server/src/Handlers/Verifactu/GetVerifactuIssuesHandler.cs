/*
 * Reports whether the Verifactu DAO has detected any invoice issues, passing the DAO's answer
 * through as a single flag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Verifactu
{
    public class GetVerifactuIssuesHandler : AutoCommitMessageHandler<GetVerifactuIssuesRequest>
    {
        readonly IVerifactuDAO verifactuDAO;

        public GetVerifactuIssuesHandler(IVerifactuDAO verifactuDAO)
        {
            this.verifactuDAO = verifactuDAO;
        }

        protected override AbstractMessage Process(GetVerifactuIssuesRequest request)
        {
            // The response holds no detail about the issues, only whether any exist.
            return new GetVerifactuIssuesResponse
                       {
                           HasVerifactuInvoiceIssues = verifactuDAO.HasVerifactuIssuesDetected()
                       };
        }
    }
}
