/*
 * Returns an edit DTO for a new table payment settings file, prefilled with a starting XML
 * template, and stores nothing. The entity exists only in memory, and only its mapped DTO is sent
 * back. Its type is CardProcessorTablePayment, the same value GetAllTablePaymentSettingsHandler
 * filters its list on.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class CreateTablePaymentSettingsHandler : AutoCommitMessageHandler<CreateTablePaymentSettingsRequest>
    {
        private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

        public CreateTablePaymentSettingsHandler(IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
        {
			this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateTablePaymentSettingsRequest request)
        {
            // Content is a verbatim string, so each doubled quote becomes a single quote inside
            // the XML. The embedded XML comments, indentation and blank lines all belong to the
            // returned text. When the file is saved, SaveTablePaymentSettingsHandler trims only
            // leading and trailing whitespace from the content.
            var dto = this.mapper.Map(new SettingsFile
            {
                Type = SettingsFileType.CardProcessorTablePayment,
                Content = @"<table-payment>

	<!-- Asignación de TPVs de Ágora a cada datáfono del procesador de pagos -->
	<pos-mappings>
		<!-- <pos processorPosId=""1"" agoraPosId=""1""/> -->
	</pos-mappings>

	<!-- Asignación de formas de pago del datáfono a formas de pago de Ágora -->
	<payment-method-mappings>
		<card-payment-method processorPaymentMethodName=""TARJETA""/>
		<!-- <additional-payment-method processorPaymentMethodName=""EFECTIVO"" agoraPaymentMethodId=""1""/> -->
	</payment-method-mappings>


	<!-- Tipo de pasarela de pago: clearone -->
	<add name=""type"" value=""clearone""/>

	<!-- CLEARONE -->

	<!--Puerto para escuchar las transacciones realizadas por el datáfono que se usa para cobro en mesa-->
	<add name=""clearone.listening-port"" value=""2244""/>
	

</table-payment>"
            });
			return new CreateTablePaymentSettingsResponse { Data = dto };
        }
	}
}
