/*
 * Answers whether an email account may be deleted by looking for three kinds of use of it:
 * workplaces, warehouses and emailings. The account is loaded by the request's id, and each
 * repository is checked for a reference to it. The response allows deletion only when none of the
 * three checks finds a match.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class CanDeleteEmailAccountHandler : AutoCommitMessageHandler<CanDeleteEmailAccountRequest>
	{
		private readonly IEmailAccountRepository repository;
		private readonly IWorkplaceRepository workplaceRepository;
		private readonly IWarehouseRepository warehouseRepository;
		private readonly IEmailingRepository emailingRepository;

		public CanDeleteEmailAccountHandler(IEmailAccountRepository repository, IWorkplaceRepository workplaceRepository, IWarehouseRepository warehouseRepository, IEmailingRepository emailingRepository)
		{
			this.repository = repository;
			this.workplaceRepository = workplaceRepository;
			this.warehouseRepository = warehouseRepository;
			this.emailingRepository = emailingRepository;
		}

		protected override AbstractMessage Process(CanDeleteEmailAccountRequest request)
		{
			var account = this.repository.FindById(request.Id);

			// Workplaces are matched by comparing email account ids, so a workplace counts as a
			// use when its account has the same Id as the loaded one.
			var workplace = workplaceRepository.FindAll().Any(x => x.EmailAccount.Id == account.Id);

			var warehouse = warehouseRepository.FindAll().Any(x => x.EmailAccount.Id == account.Id);

			var emailing = emailingRepository.FindByEmailAccount(account).Any();

			// Example: an account used by one warehouse but by no workplace or emailing gives
			// warehouse true, so CanBeDeleted is false.
			return new CanDeleteEmailAccountResponse()
			{
				CanBeDeleted = !warehouse && !workplace && !emailing,
			};
		}
	}
}
