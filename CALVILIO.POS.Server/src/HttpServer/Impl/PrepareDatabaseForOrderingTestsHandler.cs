/*
 * Resets the database for ordering tests when requested over HTTP, by sending a
 * PrepareDataForOrderingTestRequest on the bus stamped with the server's application version. The
 * ordering host registers this route only in DEBUG builds.
 */
using System;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
	public class PrepareDatabaseForOrderingTestsHandler : HttpHandler
	{
		private readonly IBus bus;

		private readonly ILog log;

		private readonly ISystemEnvironment environment;

		public PrepareDatabaseForOrderingTestsHandler(IBus bus, ILog log, ISystemEnvironment environment)
		{
			this.bus = bus;
			this.environment = environment;
			this.log = log;
		}

		protected override void Process()
		{
			base.Cacheable = false;
			AbstractMessage result = bus.Process(new PrepareDataForOrderingTestRequest
			{
				Sender = 
				{
					ApplicationVersion = environment.ApplicationVersion
				}
			});
			// An ErrorMessage reply throws, so no OK page is sent and the warning with the
			// caller's IP is not logged.
			if (result is ErrorMessage)
			{
				throw new Exception("Ha ocurrido un error al resetear la base de datos. Revisa el log del servidor");
			}
			ReturnResponse("<body>OK</body>", "text/html");
			log.WarnFormat("Reseteada base de datos para ejecutar tests desde la IP: {0}", base.Context.Request.UserHostAddress);
		}
	}
}
