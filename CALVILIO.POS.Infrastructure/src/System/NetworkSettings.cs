using System;
using System.Net;
using CALVILIO.Common.Extensions;
using log4net;

namespace CALVILIO.POS.Infrastructure.System
{
	/// <summary>
	/// Process-wide network settings for certificates, connection limits, URI parsing and TLS,
	/// applied once through ServicePointManager and UriParser.
	/// </summary>
	public static class NetworkSettings
	{
		/// <summary>
		/// Never throws: any failure is logged as a warning and every step after the failing one is
		/// skipped.
		/// </summary>
		public static void TryApply(ILog log)
		{
			try
			{
				log.Info("Configurando parámetros de red");

				// Certificados del servidor en hostnames locales no se validan
				log.Info("Configurando validación de certificado de servidor");
				// Appends with += so that handlers already registered stay attached.
				ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) =>
				{
					// Ningún error: Se acepta sin más
					//
					if (errors == global::System.Net.Security.SslPolicyErrors.None)
						return true;

					// Si el remitente es una instancia de HttpWebRequest, obtener su URL de petición
					//
					string requestUri = (sender as HttpWebRequest)?.RequestUri.Host ?? sender.ToString();

					// No validar certificados si son hosts locales
					//
					if (requestUri.IsIn("localhost", "127.0.0.1"))
						return true;

					// Rechazar el certificado si no es válido
					//
					log.WarnFormat("Error al validar certificado del servidor {0}. Certificado: {1}", errors, certificate);
					return false;
				};

				// Aumentar el límite de conexiones por service point
				log.Info("Aumentando límite de conexiones por dominio");
				// The .NET Framework default allows only a couple of connections per host, which
				// queues concurrent requests to the same server.
				ServicePointManager.DefaultConnectionLimit = 100;

				// No reescribir las peticiones HTTP que contengan además del path
				// caracteres como barra inversa o puntos dobles consecutivos
				log.Info("Desactivando reescritura de URIs");
				// UriParser exposes no public way to stop http URIs from being rewritten, so a
				// non-public member is reached by reflection.
				var getSyntaxMethod = typeof(UriParser).GetMethod("GetSyntax",
					global::System.Reflection.BindingFlags.Static |
					global::System.Reflection.BindingFlags.NonPublic);
				if (getSyntaxMethod == null)
				{
					// Thrown so that a runtime without this member falls into the catch and only
					// logs the warning.
					throw new MissingMethodException("UriParser", "GetSyntax");
				}

				var httpUri = getSyntaxMethod.Invoke(null, new object[] { "http" });

				var setUpdatableFlagsMethod = httpUri.GetType().GetMethod("SetUpdatableFlags",
					global::System.Reflection.BindingFlags.Instance |
					global::System.Reflection.BindingFlags.NonPublic);
				if (setUpdatableFlagsMethod == null)
				{
					throw new MissingMethodException("UriParser", "SetUpdatableFlags");
				}

				// Zero clears every updatable flag, so backslashes and ".." segments in http paths
				// are kept as written.
				setUpdatableFlagsMethod.Invoke(httpUri, new object[] { 0 });

				// Activar TLS 1.1, TLS 1.2 y TLS 1.3
				log.Info("Habilitando protocolos TLS1.1 y TLS1.2");
				// Assigned last, so an earlier failure leaves the protocol set unchanged.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
			}
			catch (Exception e)
			{
				log.Warn("No ha sido posible realizar la configuración de red necesaria para ejecutar Ágora. Es posible que algunas funcionalidades no estén disponibles.", e);
			}
		}
	}
}
