using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CALVILIO.POS.Server.Services.Impl
{
	/// <summary>
	/// Se encarga de procesar paquetes para mandar los emailing
	/// </summary>
	public class EmailingManager : IEmailingManager
	{
		/// <summary>
		/// Auto-reset: one Set wakes the loop once, so an Awake during a send still cuts the next
		/// wait short.
		/// </summary>
		private readonly AutoResetEvent waitEvent;
		private readonly IEmailingRepository repository;
		private readonly ILog log;
		private bool exit;
		private Thread thread;

		public EmailingManager(IEmailingRepository repository, ILog log)
		{
			this.repository = repository;
			this.log = log;
			this.waitEvent = new AutoResetEvent(false);
		}

		/// <summary>
		/// Only one worker thread may run; Start after Stop is allowed because Stop clears the
		/// thread field.
		/// </summary>
		public void Start()
		{
			if (thread != null) throw new InvalidOperationException("Sólo se puede iniciar una hebra para enviar emails");
			exit = false;
			thread = new Thread(Run) { IsBackground = true, Name = "Ágora - Emailing" };
			thread.Start();
		}

		public void Awake()
		{
			log.Debug("Despertando hebra de envío de emailing");
			waitEvent.Set();
		}

		public void Stop()
		{
			if (thread == null) return;

			// The flag is raised before signalling so the woken loop sees it and returns instead
			// of sending another batch.
			exit = true;
			waitEvent.Set();
			// On timeout the field stays set, so a later Start still throws.
			if (!thread.Join(TimeSpan.FromSeconds(30))) throw new TimeoutException("No ha sido posible detener la hebra de enviar emailing tras 30 segundos");

			thread = null;
		}

		/// <summary>
		/// Loop sends one batch per pass: waits 1 second while mail is still pending, otherwise 60
		/// seconds or until Awake or Stop.
		/// </summary>
		private void Run()
		{
			while (!exit)
			{
				bool stillPending;
				SendMails(out stillPending);

				// si se solicita finalizar, finaliza el hilo
				if (exit) return;

				// espera hasta se solicite cierre o se desencadene manual o automáticamente procesar mailings
				TimeSpan waitSpan = TimeSpan.FromSeconds(stillPending ? 1 : 60);
				waitEvent.WaitOne(waitSpan, true); // nos duerme durante el span de tiempo indicado
			}
		}

		/// <summary>
		/// Any failure is logged and swallowed, leaving stillPending false, so the loop retries
		/// after the 60 second wait.
		/// </summary>
		private void SendMails(out bool stillPending)
		{
			stillPending = false; // por defecto no quedan pendientes de mandar

			try
			{
				using (UnitOfWork.Start())
				{
					using (var transaction = UnitOfWork.Current.BeginTransaction())
					{
						// Buscamos los emailings pendientes o cancelaciones para procesar, en orden de creación
						IEnumerable<Domain.Mailing.Emailing> pendings = repository.FindSendingOrCancelling();
						if (pendings.Any())
						{
							// Only the first emailing is handled per pass, so several emailings
							// are served one after another, five mails at a time.
							Domain.Mailing.Emailing pending = pendings.First();
							log.DebugFormat("Enviando siguiente paquete del correo: {0}/{1}", pending.Id, pending.Subject);
							pending.SendBatch(batchSize: 5); // mandamos los correos que tocan
							stillPending = pending.PendingCount > 0;
						}

						// Commits even when nothing was pending; the batch state and the sent
						// mails persist together.
						transaction.Commit();
					}
				}
			}
			catch (Exception ex)
			{
				log.Error("No se han podido procesar los emailing", ex);
			}
		}
	}
}
