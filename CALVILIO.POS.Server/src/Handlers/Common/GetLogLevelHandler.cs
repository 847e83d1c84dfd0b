/*
 * Answers a log-level query by loading the persisted LogSettings and copying its root,
 * integration-services and interceptor levels into the response; nothing is written back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Common;

public class GetLogLevelHandler : AutoCommitMessageHandler<GetLogLevelRequest>
{
    private readonly IObjectPersister<LogSettings> logSettingsStore;

    public GetLogLevelHandler(IObjectPersister<LogSettings> logSettingsStore)
    {
        this.logSettingsStore = logSettingsStore;
    }

    protected override AbstractMessage Process(GetLogLevelRequest request)
    {
        // Settings are loaded on each request rather than cached in the handler.
        var logSettings = logSettingsStore.Load();

        return new GetLogLevelResponse
        {
            RootLevel = logSettings.RootLevel,
            IntegrationServicesLevel = logSettings.IntegrationServicesLevel,
            InterceptorLevel = logSettings.InterceptorLevel
        };
    }
}
