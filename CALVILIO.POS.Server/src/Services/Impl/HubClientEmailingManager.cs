using CALVILIO.POS.Domain.Repositories;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
	/// <summary>
	/// Versión de cliente vacía, el manager de email no se instancia en cliente
	/// </summary>
	public class HubClientEmailingManager : IEmailingManager
	{
		/// <summary>
		/// Intentionally a no-op, so callers can use the same interface on client installs.
		/// </summary>
		public void Start()
		{
		}

		public void Awake()
		{
		}

		public void Stop()
		{
		}
	}
}
