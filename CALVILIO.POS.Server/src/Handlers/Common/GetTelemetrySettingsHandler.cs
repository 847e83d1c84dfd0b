/*
 * Returns the client's telemetry configuration in a single response. It holds the connection
 * string, the default properties and the sampling settings. Each tuple becomes a Key/Value DTO,
 * with Item1 as Key and Item2 as Value. It overrides Handle directly, unlike the Process-based
 * handlers.
 */
namespace CALVILIO.POS.Server.Handlers.Common;

/// <summary>
/// Handler para recuperar los datos necesarios para configurar el Application Insights del Cliente.
/// </summary>
public class GetTelemetrySettingsHandler : AbstractMessageHandler<Bus.Common.Messages.GetTelemetrySettingsRequest>
{
	private readonly Infrastructure.System.ITelemetry telemetry;

	public GetTelemetrySettingsHandler(Infrastructure.System.ITelemetry telemetry)
	{
		this.telemetry = telemetry;
	}

	public override Bus.Common.Messages.AbstractMessage Handle(Bus.Common.Messages.GetTelemetrySettingsRequest message)
	{
		// The ToArray calls materialize both sequences, so the response holds the values read
		// during this call.
		return new Bus.Common.Messages.GetTelemetrySettingsResponse
		{
			ConnectionString = telemetry.GetConnectionString(),
			DefaultProperties = telemetry.GetDefaultProperties()
				.Select(x => new Bus.Common.DTOs.TelemetryDefaultPropertyDTO() { Key = x.Item1, Value = x.Item2 })
				.ToArray(),
			Settings = telemetry.GetSettings()
				.Select(x => new Bus.Common.DTOs.TelemetrySamplingRateDTO() { Key = x.Item1, Value = x.Item2 })
				.ToArray()
		};
	}
}
