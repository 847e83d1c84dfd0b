/*
 * Checks a password for the distributor tools against the stored reseller settings.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Distributor;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Distributor;

public class ValidatePasswordForDistributorToolsHandler : AutoCommitMessageHandler<ValidatePasswordForDistributorToolsRequest>
{
	private readonly IObjectPersister<ResellerSettings> settingsStore;

	public ValidatePasswordForDistributorToolsHandler(IObjectPersister<ResellerSettings> settingsStore)
	{
		this.settingsStore = settingsStore;
	}

	protected override AbstractMessage Process(ValidatePasswordForDistributorToolsRequest request)
	{
		var settings = settingsStore.Load();
		// With reseller mode off, the comparison is against string.Empty instead of the stored
		// ToolsPassword. The == comparison is ordinal and case-sensitive, and a null request
		// password never equals string.Empty.
		var password = settings.IsResellerModeEnabled ? settings.ToolsPassword : string.Empty;

		return new ValidatePasswordForDistributorToolsResponse
		{
			IsValid = (password == request.Password)
		};
	}
}
