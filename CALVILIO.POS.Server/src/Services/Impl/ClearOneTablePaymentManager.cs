/*
 * Runs a background TCP server that lets ClearOne terminals take payments for tickets at the
 * table. Start loads the workplace's table-payment settings and starts a thread that accepts
 * connections until Stop signals exitEvent. On each connection the terminal first asks for a
 * table's status. That status is resolved on the bus and answered with a status frame. The
 * terminal then sends payment frames, and each one becomes a partial payment or a ticket close,
 * answered with Ack or Nack. All ticket work goes through bus requests stamped with the user and
 * POS taken from the table reference.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Bus.Sales.CardProcessor;
using CALVILIO.POS.Bus.Sales.Tickets;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.Infrastructure.CardProcessor.ClearOne;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.ExceptionHandling;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CardTransactionDTO = CALVILIO.POS.Bus.Sales.Tickets.DTOs.CardTransactionDTO;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class ClearOneTablePaymentManager : ITablePaymentManager
	{
		private readonly ILog log;
		private readonly ITablePaymentSettingsStore settingsStore;
		private readonly IWorkplaceRepository workplaceRepository;
		private readonly IObjectPersister<ServerSettings> serverSettingsStore;
		private readonly IBus bus;
		private readonly IMessageFactory messageFactory;

		/// <summary>
		/// Stop signals this event, and Listen waits on it alongside each pending accept. Because
		/// it is an auto-reset event, Listen's wait consumes the signal.
		/// </summary>
		private readonly AutoResetEvent exitEvent;

		/// <summary>
		/// Listen creates this on the worker thread and clears it when it exits. AcceptClient
		/// returns at once when it is null.
		/// </summary>
		private TcpListener tcpListener;
		/// <summary>
		/// InitializeSettings loads these before the thread starts. The listener thread then reads
		/// them for the port, the POS mapping and the payment-method mapping.
		/// </summary>
		private TablePaymentSettings settings;
		private Thread thread;

		public ClearOneTablePaymentManager(ILog log, ITablePaymentSettingsStore settingsStore,
			IObjectPersister<ServerSettings> serverSettingsStore,
			IWorkplaceRepository workplaceRepository, IBus bus, IMessageFactory messageFactory)
		{
			this.log = log;
			this.workplaceRepository = workplaceRepository;
			this.settingsStore = settingsStore;
			this.serverSettingsStore = serverSettingsStore;
			this.bus = bus;
			this.messageFactory = messageFactory;

			exitEvent = new AutoResetEvent(false);
		}

		public void Start()
		{
			// A non-null thread means the listener is already running. Stop resets the thread to
			// null, so Start can be called again after Stop.
			if (thread != null)
			{
				throw new InvalidOperationException("No se puede iniciar dos veces ClearOne CMI Server");
			}

			if (serverSettingsStore.Load().InstallationType == InstallationType.Hub)
			// Si está configurado como HUB, estandonos en un TPV.
			{
				log.Debug("Deshabilitado ClearOne Cobro en Mesa en modo Hub.");
				return;
			}

			// If there is no workplace, table payment is disabled or no settings file exists,
			// nothing is started. Stop then returns immediately because thread stays null.
			if (!InitializeSettings())
			{
				return;
			}

			thread = new Thread(Listen)
				{
					IsBackground = true,
					Name = "Ágora - ClearOne CMI"
				};
			thread.Start();
		}

		private bool InitializeSettings()
		{
			using (UnitOfWork.Start())
			using (UnitOfWork.Current.BeginTransaction())
			{
				var workplace = workplaceRepository.Get();
				if (workplace == null)
				{
					return false;
				}

				if (!workplace.EnableTablePayment || workplace.TablePaymentSettingsFile == null)
				{
					return false;
				}

				// The store is initialized from the stored file's content before it is queried.
				// The resulting settings are kept for the listener thread.
				settingsStore.Initialize(workplace.TablePaymentSettingsFile.Content);
				settings = settingsStore.GetSettings();

				return true;
			}
		}

		public void Stop()
		{
			if (thread == null)
			{
				return;
			}

			// This wakes Listen's WaitAny so the thread stops the listener and ends. Join waits up
			// to ten seconds for that to happen.
			exitEvent.Set();
			if (!thread.Join(TimeSpan.FromSeconds(10)))
			{
				throw new TimeoutException("No ha sido posible detener la hebra ClearOne CMI tras 30 segundos");
			}

			// Clearing the thread lets Start run again.
			thread = null;
			tcpListener = null;
		}

		private void Listen()
		{
			try
			{
				// A port value that int.Parse cannot read throws here. The error is only logged,
				// and the thread ends without listening.
				tcpListener = new TcpListener(IPAddress.Any, int.Parse(settings["clearone.listening-port"]));
				tcpListener.Start();

				int waitResult;
				WaitHandle[] handles;
				do
				{
					// Each pass starts one asynchronous accept and waits for either that accept or
					// the exit signal. The connection itself is handled in the AcceptClient
					// callback, so the loop only starts the next accept.
					var result = tcpListener.BeginAcceptTcpClient(AcceptClient, null);
					handles = new[] { result.AsyncWaitHandle, exitEvent };
					waitResult = WaitHandle.WaitAny(handles);
				} while (handles[waitResult] != exitEvent);

				// Stopping the listener ends the accept that is still pending. If its callback
				// runs after tcpListener is cleared, it returns at once. Otherwise
				// EndAcceptTcpClient throws and the error is logged.
				tcpListener.Stop();
				tcpListener = null;
			}
			catch (Exception e)
			{
				log.Error("Error al iniciar servidor para el pago en mesa", e);
			}
		}

		private void AcceptClient(IAsyncResult beginAcceptResult)
		{
			if (tcpListener == null)
			{
				return;
			}

			#region [ Verificar aceptación de cliente ]

			if (!beginAcceptResult.IsCompleted)
			{
				log.Warn("No se ha posido completar la aceptación de cliente CMI. Probablemente se deba a que el servidor está siendo detenido.");
				return;
			}

			#endregion

			try
			{
				// The client and the stream are disposed when the exchange ends, which closes the
				// connection after a failure, a Nack or the terminal's final frame.
				using (var acceptedClient = tcpListener.EndAcceptTcpClient(beginAcceptResult))
				using (var stream = acceptedClient.GetStream())
				{
					// The status exchange always comes first. A null reference means an error
					// frame was already sent, so no payment frames are read.
					var reference = SendTablePaymentStatus(stream);
					if (reference != null)
					{
						ProcessPayments(reference, stream);
					}
				}
			}
			catch (Exception e)
			{
				log.Error("Error al procesar petición del pago en mesa", e);
			}
		}

		private TablePaymentReferenceDTO SendTablePaymentStatus(NetworkStream stream)
		{
			try
			{
				var message = stream.ReadClearOneResponse();

				var tableStatus = FrameParser.ParseTableStatus(message);

				// The terminal's POS code is mapped to a POS id through the settings. An unmapped
				// code is answered with an error frame.
				var posId = settings.GetPosId(tableStatus.Pos);
				if (posId == Maybe<int>.Empty)
				{
					throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_INVALID_TABLE_PAYMENT_POS));
				}

				var request = messageFactory.Create<GetClearOneTablePaymentReferenceRequest>();
				request.PosId = posId.GetValueOr(0);
				request.TablePaymentReference = tableStatus.Ticket;

				var response = ProcessRequest(request).As<GetClearOneTablePaymentReferenceResponse>();
				var reference = response.Reference;
				// A negative pending amount would mean money owed back to the customer, and such
				// refunds at the table are refused.
				if (reference.PendingAmount < decimal.Zero)
				{
					throw new InvalidOperationException("Devol. en mesa no permitidas.");
				}

				stream.SendFrame(TablePaymentStatusFrame.Success(reference));
				return reference;
			}
			catch (Exception e)
			{
				// Every failure, including bus errors raised by ProcessRequest, is sent to the
				// terminal as the exception message instead of propagating.
				stream.SendFrame(TablePaymentStatusFrame.Error(e.Message));
				return null;
			}
		}

		private PaymentMethodDTO GetPaymentMethod(TablePaymentToken payment, TablePaymentReferenceDTO reference)
		{
			var request = CreateRequest<CreatePaymentOperationRequest>(reference);
			var response = ProcessRequest(request).As<CreatePaymentOperationResponse>();

			var methods = response.PaymentOperation.Methods;
			// A TipoOp without a dash always means the card-processor method. Otherwise the second
			// dash-separated part names the method, so "A-B" yields "B".
			if (!payment.TransacionData.TipoOp.Contains("-"))
			{
				return GetCardProcessorPaymentMethod(methods);
			}

			var drwMethod = payment.TransacionData.TipoOp.Split('-')[1];
			if (settings.IsCardProcessorMethod(drwMethod))
			{
				return GetCardProcessorPaymentMethod(methods);
			}
			
			// An unmapped code becomes 0, which matches only a method with Id 0. If nothing
			// matches, the mapping error is raised, and SingleOrDefault also throws if two methods
			// share the id.
			var methodId = settings.GetAdditionalPaymentMethodId(drwMethod).GetValueOr(0);
			var paymentMethod = methods.SingleOrDefault(x => x.Id == methodId);
			if (paymentMethod == null)
			{
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_FIND_MAPPING_FOR_CARD_PROCESSOR_METHOD, drwMethod));
			}

			// A cash method is rejected when the reference uses cash control.
			if (paymentMethod.IsCash && reference.UseCashControl)
			{
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_USE_TABLE_PAYMENT_WITH_CASH_AND_CASHCONTROL));
			}
			return paymentMethod;
		}

		private static PaymentMethodDTO GetCardProcessorPaymentMethod(PaymentMethodDTO[] methods)
		{
			// Exactly one card-processor method must exist. None raises the localized error, and
			// more than one makes SingleOrDefault throw.
			var paymentMethod = methods.SingleOrDefault(x => x.UseCardProcessor);
			if (paymentMethod == null)
			{
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_USE_CARD_PROCESSOR_PAYMENT_NOT_FOUND));
			}

			return paymentMethod;
		}

		private TicketDTO GetTicket(int ticketId, TablePaymentReferenceDTO reference)
		{
			var request = CreateRequest<GetTicketByIdRequest>(reference);
			request.TicketId = ticketId;

			var response = ProcessRequest(request).As<GetTicketByIdResponse>();
			var ticket = response.Ticket;
			// A frozen ticket counts as closed, so a payment frame for it is answered with a Nack.
			if (ticket.IsFrozen)
			{
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_TICKET_HAS_BEEN_CLOSED));
			}

			return ticket;
		}

		/// <summary>
		/// Reads payment frames on the same connection until one parses as unsuccessful or a
		/// payment fails. A successful payment is answered with Ack. A failure is answered with
		/// Nack and ends the exchange.
		/// </summary>
		private void ProcessPayments(TablePaymentReferenceDTO reference, NetworkStream stream)
		{
			while (true)
			{
				var message = stream.ReadClearOneResponse();
				var paymentData = FrameParser.ParseTablePayment(message);
				if (!paymentData.Success)
				{
					break;
				}

				try
				{
					var paymentMethod = GetPaymentMethod(paymentData, reference);
					// The ticket is read again for every frame, so PendingAmount reflects the
					// partial payments made earlier on this connection.
					var ticket = GetTicket(reference.TicketId, reference);

					// decimal.Parse uses the current culture, so Importe must be written in that
					// culture's number format.
					var paymentAmount = decimal.Parse(paymentData.TransacionData.Importe);
					// Paying 25.00 against 22.50 pending closes the ticket with a 2.50 tip. Paying
					// 10.00 instead adds a partial payment and leaves 12.50 for the next frame.
					if (paymentAmount >= ticket.PendingAmount)
					{
						CloseTicket(ticket, reference, paymentMethod, paymentData);
					}
					else
					{
						AddPayment(ticket, paymentMethod, paymentAmount, reference, paymentData);
					}

					stream.SendFrame(new AckFrame());
				}
				catch (Exception e)
				{
					log.Error("No ha sido posible procesar el pago", e);
					stream.SendFrame(new NackFrame(e.Message));
					break;
				}
			}
		}

		private void AddPayment(TicketDTO ticket, PaymentMethodDTO paymentMethod, decimal paymentAmount, TablePaymentReferenceDTO reference, TablePaymentToken payment)
		{
			var request = CreateRequest<AddTicketTablePaymentRequest>(reference);
			request.TicketId = ticket.Id;
			// The prepaid amount equals the payment amount, and a partial payment never carries a
			// tip.
			request.PrepayAmount = paymentAmount;
			request.Payment = CreatePaymentDTO(paymentMethod, paymentAmount, decimal.Zero, payment);
			ProcessRequest(request);
		}

		private void CloseTicket(TicketDTO ticket, TablePaymentReferenceDTO reference, PaymentMethodDTO method, TablePaymentToken payment)
		{
			// Importe is at least PendingAmount here, so the tip is zero or positive.
			var tip = decimal.Parse(payment.TransacionData.Importe) - ticket.PendingAmount;

			var request = CreateRequest<CloseTicketFromTablePaymentRequest>(reference);
			request.TicketId = ticket.Id;
			// The payment covers exactly the pending amount, and the excess travels separately as
			// the tip.
			request.Payment = CreatePaymentDTO(method, ticket.PendingAmount, tip, payment);
			ProcessRequest(request);
		}

		private AbstractMessage ProcessRequest(AbstractMessage request)
		{
			var response = bus.Process(request);

			// Error responses are turned into exceptions, so callers rely on their catch blocks to
			// send the error or Nack frame.
			ErrorResponseChecker.ThrowIfError(response);

			return response;
		}

		/// <summary>
		/// Every request carries the user and POS from the table reference as its sender, so bus
		/// handlers act for that user and POS.
		/// </summary>
		private T CreateRequest<T>(TablePaymentReferenceDTO reference)
			where T : AbstractMessage, new()
		{
			var message = messageFactory.Create<T>();
			message.Sender.UserId = reference.UserId;
			message.Sender.UserName = reference.UserName;
			message.Sender.PosId = reference.PosId;
			message.Sender.PosName = reference.PosName;
			return message;
		}

		private static PaymentDTO CreatePaymentDTO(PaymentMethodDTO method, decimal amount, decimal tipAmount, TablePaymentToken payment)
		{
			// Card-processor methods get a new id from CardProcessorTransactionId.Create(20) and
			// the terminal's transaction data serialized as XML. Other methods get an empty card
			// transaction.
			var cardTransaction = method.UseCardProcessor
				                      ? new CardTransactionDTO
					                      {
						                      TransactionId = CardProcessorTransactionId.Create(20),
						                      XmlDetails = XmlSerializer<ClearOneTransactionData>.Serialize(payment.TransacionData),
											  TransactionType = CardTransactionType.ClearOne
					                      }
				                      : new CardTransactionDTO();

			return new PaymentDTO
				{
					AllowExtraInformation = method.AllowExtraInformation,
					AllowOverPaid = method.AllowOverPaid,
					Amount = amount,
					CardTransaction = cardTransaction,
					ExtraInformation = "",
					GiveChange = method.GiveChange,
					IsCash = method.IsCash,
					MethodId = method.Id,
					MethodName = method.Name,
					RegisterTip = tipAmount > decimal.Zero || method.RegisterTip,
					TipAmount = tipAmount,
					UseCardProcessor = method.UseCardProcessor,
					IsRefundVoucher = method.IsRefundVoucher
				};
		}
	}
}
