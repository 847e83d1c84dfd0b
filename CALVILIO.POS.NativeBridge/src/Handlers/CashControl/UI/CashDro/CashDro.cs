/*
 * Drives a cash machine through an external connector program by exchanging files. Each operation
 * starts the connector, writes a request file into the request directory and renames it to .txt,
 * then blocks while polling the response directory for a matching .OK, .KO or .cd file.
 * CashDroResult parses that file's XML, and the response files are deleted afterwards. Connect
 * must run before Disconnect, since it creates the file watcher and starts the timer. Between
 * operations, the timer and the watcher call AutoImport, which resynchronizes the POS amount when
 * unrequested .cd files appear.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.Windows.Forms;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDro
{
	using Environment = global::System.Environment;

	public class CashDro : ICashControl
	{
		/// <summary>
		/// Settings are loaded from the store on the first access to Value and reused afterwards,
		/// so every path below comes from the same snapshot.
		/// </summary>
		private readonly CALVILIO.POS.Common.Lazy<CashControlSettings> settings;
		private readonly ILog log;
		private FileSystemWatcher fileWatcher;
		/// <summary>
		/// The single-argument Timer constructor creates the timer stopped; Connect starts it and
		/// Disconnect stops it again.
		/// </summary>
		private readonly System.Threading.Timer timer;
		private readonly ICashControlActionRegistry actionRegistry;
		private readonly IMessageBoxProvider messageBox;
		/// <summary>
		/// Serializes AutoImport, which can run at the same time on a timer thread and on a watcher
		/// thread.
		/// </summary>
		private readonly object lockObject;


		public CashDro(ICashControlSettingsStore settingsStore, ILog log, IMessageBoxProvider messageBox, ICashControlActionRegistry actionRegistry)
		{
			this.log = log;
			this.messageBox = messageBox;
			this.actionRegistry = actionRegistry;
			lockObject = new object();
			settings = new CALVILIO.POS.Common.Lazy<CashControlSettings>(settingsStore.GetSettings);
			timer = new System.Threading.Timer(AutoImport);
		}

		/// <summary>
		/// Clears leftover request and response files before launching the connector. It then
		/// watches the response directory for new .cd files and polls the same directory every 10
		/// seconds, starting immediately.
		/// </summary>
		public void Connect()
		{
			log.Debug("CashDro: Ejecutando Connect");
			DeletePendingOperations();
			ConnectIfNeeded();

			fileWatcher = new FileSystemWatcher(settings.Value["cashdro.connector-response-path"], "*.cd")
			{
				EnableRaisingEvents = false,
				NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
			};

			// The handler is attached before raising is enabled, so no Created event can fire
			// without it.
			fileWatcher.Created += OnCDFileCreated;
			fileWatcher.EnableRaisingEvents = true;

			timer.Change(TimeSpan.Zero, TimeSpan.FromSeconds(10.0));

			log.Debug("CashDro: Connect ejecutado");
		}

		/// <summary>
		/// Launches the configured connector executable on every call. Any failure to start it is
		/// logged and rethrown as a COMUNICATION CashControlException.
		/// </summary>
		private void ConnectIfNeeded()
		{
			try
			{
				Process.Start(settings.Value["cashdro.connector-file-path"]);
			}
			catch (Exception ex)
			{
				log.Error("Error al conectar con CashDro", ex);
				throw new CashControlException("COMUNICATION", Localize.Text(Res.Msg.MSG_CASHDRO_OPEN_CONNECTION_FAILURE), "", ex);
			}
		}

		/// <summary>
		/// Stops the timer (-1 means infinite), disables the watcher and kills the first running
		/// process named after the connector file. Because of the finally block, pending files are
		/// removed even when this step throws.
		/// </summary>
		public void Disconnect()
		{
			try
			{
				log.Debug("CashDro: Ejecutando Disconnect");
				timer.Change(-1, -1);
				fileWatcher.EnableRaisingEvents = false;
				var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(settings.Value["cashdro.connector-file-path"]));
				if (processes != null && processes.Any())
				{
					processes[0].Kill();
				}

				log.Debug("CashDro: Ejecutando Disconnect");
			}
			catch (Exception ex)
			{
				log.Error("Error al desconectar con CashDro", ex);
				throw new CashControlException("COMUNICATION", Localize.Text(Res.Msg.MSG_CASHDRO_CLOSE_CONNECTION_FAILURE), "", ex);
			}
			finally
			{
				DeletePendingOperations();
			}
		}

		/// <summary>
		/// Reads only the first H*.cd file in the response directory and returns its single Importe
		/// value passed through Currency.ToEuros. It returns 0 when there is no such file, and
		/// Single throws if Importe is missing or repeated.
		/// </summary>
		private decimal GetNotRefundAmount()
		{
			var directoryInfo = new DirectoryInfo(settings.Value["cashdro.connector-response-path"]);
			var files = directoryInfo.GetFiles("H*.cd");
			if (files.Any())
			{
				log.DebugFormat("CashDro: Calculando cantidad no devuelta. Procesando fichero: {0}", files.First().FullName);

				var fileContent = TryGetFileContent(files.First().FullName);
				log.DebugFormat("CashDro: Contenido del fichero: {0}", fileContent);
				var doc = System.Xml.Linq.XDocument.Parse(fileContent);

				return Currency.ToEuros(Convert.ToInt32(doc.Descendants("Importe").Single().Value));
			}

			return 0;
		}

		/// <summary>
		/// The amount is sent in cents and the call blocks until the connector answers. On a KO
		/// response, a partial intake can lead to an automatic refund instead of onSuccess.
		/// </summary>
		public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
		{
			log.Debug("CashDro: Ejecutando Collect");
			ConnectIfNeeded();
			var fileName = string.Format("V_{0:N}", Guid.NewGuid());
			SendRequest(fileName, Currency.ToCents(quantity));
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: Collect OK. Contenido del fichero: {0}", okFileContent);
					var result = new CashDroResult(okFileContent);
					var incomingAmount = result.GetIncomingAmount();
					var changeAmount = result.GetChangeAmount();
					var roundAmount = result.GetRoundAmount();
					// Must run inside the callback: WaitResponse deletes all H*.cd files in its
					// finally block, only after the callback returns.
					var notRefundAmount = GetNotRefundAmount();
					// When an H file reports a positive amount, the difference is refunded and
					// onSuccess is not called. Example: incoming 20, change 5 and not refunded 2
					// give a refund of 13.
					if (notRefundAmount > 0)
					{
						Refund(incomingAmount - changeAmount - notRefundAmount, x => { });
					}
					else
					{
						onSuccess.Invoke(new CashControlResult(incomingAmount));
						// For these exact amounts, or any nonzero rounding, the POS amount is
						// resynchronized with the machine after reporting success.
						if (changeAmount == 0.01M || changeAmount == 0.03M || incomingAmount == 0.01M || roundAmount != 0)
						{
							UpdateCurrentPosAmount();
						}
					}
				},
				koFileContent =>
				{
					log.DebugFormat("CashDro: Collect KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					// An error message or incidence aborts with an exception and no refund.
					if (result.HasError)
					{
						log.ErrorFormat("CashDro: Collect KO. Contenido del fichero: {0}", koFileContent);
						throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_COLLECT_FAILURE), result.GetErrorMessage());
					}

					// Nothing was taken in and no change was given, so the cancelled collect needs
					// no refund.
					if (result.GetChangeAmount() + result.GetIncomingAmount() == 0M)
					{
						return;
					}

					// A negative incoming amount is refunded by its absolute value. Otherwise the
					// refund is incoming minus change, e.g. 10 taken with 3 given back refunds 7.
					if (result.GetIncomingAmount() < 0)
					{
						Refund(Math.Abs(result.GetIncomingAmount()), _ => { });
					}
					else
					{
						Refund(result.GetIncomingAmount() - result.GetChangeAmount(), x => { });
					}
				});
		}

		/// <summary>
		/// The callback receives the paid amount negated, so a refund of 5 is reported as -5.
		/// </summary>
		public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
		{
			ConnectIfNeeded();
			var fileName = string.Format("P_{0:N}", Guid.NewGuid());
			SendRequest(fileName, Currency.ToCents(quantity));
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: Refund OK. Contenido del fichero: {0}", okFileContent);
					var doc = new CashDroResult(okFileContent);
					onSuccess.Invoke(new CashControlResult(-1 * doc.GetRefundAmount()));
				},
				koFileContent =>
				{
					log.DebugFormat("CashDro: Refund KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					// A KO without an error that still paid something counts as a partial success.
					// It is reported, and the POS amount is resynced when the paid amount differs
					// from the requested quantity.
					if (result.HasError || result.GetRefundAmount() == 0M)
					{
						throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_REFUND_FAILURE), result.GetErrorMessage());
					}

					onSuccess(new CashControlResult(-1 * result.GetRefundAmount()));
					if (result.GetRefundAmount() != quantity)
					{
						UpdateCurrentPosAmount();
					}
				});
		}

		public void ShowStatus()
		{
			ConnectIfNeeded();
			var fileName = string.Format("N_{0:N}", Guid.NewGuid());
			SendRequest(fileName);
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: ShowStatus OK. Contenido del fichero: {0}", okFileContent);
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: ShowStatus KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_SHOW_STATUS_FAILURE), result.GetErrorMessage());
				});
		}

		/// <summary>
		/// total is captured by the callback; WaitResponse runs the callback before returning, so
		/// the value is set by the return statement.
		/// </summary>
		public decimal GetTotalAmount()
		{
			ConnectIfNeeded();
			// Unlike the GUID-named requests, this name is built from the current time.
			var fileName = string.Format("I_{0:ddMMyyy_HHmmss}", DateTime.Now);
			SendRequest(fileName);
			decimal total = 0;
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: GetTotalAmount OK. Contenido del fichero: {0}", okFileContent);
					var result = new CashDroResult(okFileContent);
					total = result.GetTotalAmount();
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: GetTotalAmount KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_GET_TOTAL_FAILURE), result.GetErrorMessage());
				});

			return total;
		}

		public void AddChange()
		{
			ConnectIfNeeded();
			var fileName = string.Format("L_{0:ddMMyyy_HHmmss}", DateTime.Now);
			SendRequest(fileName);
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: AddChange OK. Contenido del fichero: {0}", okFileContent);
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: AddChange KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_ADD_CHANGE_FAILURE), result.GetErrorMessage());
				});
		}

		public void GiveChange()
		{
			ConnectIfNeeded();
			var fileName = string.Format("C_{0:N}", Guid.NewGuid());
			SendRequest(fileName);
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: GiveChange OK. Contenido del fichero: {0}", okFileContent);
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: GiveChange KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_GIVE_CHANGE_FAILURE), result.GetErrorMessage());
				});
		}

		/// <summary>
		/// onSuccess is never invoked. A KO response throws, using the machine's own error text
		/// when it has one and the generic close-day message otherwise.
		/// </summary>
		public void CloseDay(Action<CashControlStatusResult> onSuccess)
		{
			ConnectIfNeeded();
			var fileName = string.Format("Z_{0:N}", Guid.NewGuid());
			SendRequest(fileName);
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: CloseDay OK. Contenido del fichero: {0}", okFileContent);
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: CloseDay KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					var message = result.HasError
						? result.GetErrorMessage()
						: Localize.Text(Res.Msg.MSG_CASHDRO_CLOSE_DAY_FAILURE);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_CLOSE_DAY_FAILURE), message);
				});
		}

		public void ShowAdvancedOptions()
		{
			ConnectIfNeeded();
			var fileName = string.Format("M_{0:N}", Guid.NewGuid());
			SendRequest(fileName);
			WaitResponse(fileName,
				okFileContent =>
				{
					log.DebugFormat("CashDro: ShowAdvancedOptions OK. Contenido del fichero: {0}", okFileContent);
				},
				koFileContent =>
				{
					log.ErrorFormat("CashDro: ShowAdvancedOptions KO. Contenido del fichero: {0}", koFileContent);
					var result = new CashDroResult(koFileContent);
					throw new CashControlException("OPERATION", Localize.Text(Res.Msg.MSG_CASHDRO_SHOW_ADVANCED_OPTIONS_FAILURE), result.GetErrorMessage());
				});
		}

		/// <summary>
		/// Only shows a warning box; nothing is sent to the machine.
		/// </summary>
		public void Reset()
		{
			messageBox.Show(Localize.Text(Res.Msg.MSG_CASHDRO_OPERATION_NOT_SUPPORTED), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Removes every subdirectory and file in the request directory and every file in the
		/// response directory.
		/// </summary>
		private void DeletePendingOperations()
		{
			var requestDirectoryInfo = new DirectoryInfo(settings.Value["cashdro.connector-request-path"]);
			foreach (var directory in requestDirectoryInfo.GetDirectories())
			{
				SafeDirectoryDelete(directory);
			}

			foreach (var file in requestDirectoryInfo.GetFiles("*.*"))
			{
				SafeFileDelete(file.FullName);
			}

			var responseDirectoryInfo = new DirectoryInfo(settings.Value["cashdro.connector-response-path"]);
			foreach (var file in responseDirectoryInfo.GetFiles("*.*"))
			{
				SafeFileDelete(file.FullName);
			}
		}

		/// <summary>
		/// The request body is the amount on the first line and 1 on the second, separated by CRLF.
		/// </summary>
		private void SendRequest(string fileName, int amount)
		{
			var requestFile = string.Format("{0}.rqs", Path.Combine(settings.Value["cashdro.connector-request-path"], fileName));
			File.WriteAllText(requestFile, string.Format("{0}\r\n{1}", amount, 1));
			ConfirmRequest(requestFile);
		}

		private void SendRequest(string fileName)
		{
			var requestFile = string.Format("{0}.rqs", Path.Combine(settings.Value["cashdro.connector-request-path"], fileName));
			File.WriteAllText(requestFile, "");
			ConfirmRequest(requestFile);
		}

		/// <summary>
		/// Writing under .rqs first and only then renaming to .txt means a .txt request appears
		/// only after its content is fully written.
		/// </summary>
		private void ConfirmRequest(string requestFile)
		{
			var confirmRequestFile = Path.ChangeExtension(requestFile, ".txt");
			File.Move(requestFile, confirmRequestFile);
		}

		/// <summary>
		/// Busy-waits in 10 ms steps and pumps Windows messages between them, so a UI thread stays
		/// responsive while an operation blocks.
		/// </summary>
		private void Wait(int ms)
		{
			var start = Environment.TickCount;
			var now = 0;
			while (now < ms)
			{
				Thread.Sleep(10);
				Application.DoEvents();
				now = Environment.TickCount - start;
			}
		}

		/// <summary>
		/// Returns an empty string if every read attempt fails, and CashDroResult turns that into
		/// its default error document.
		/// </summary>
		private string TryGetFileContent(string fileName)
		{
			var fileContent = "";
			log.DebugFormat("CashDro: Procesando fichero {0}", fileName);
			SafeIOOperation(() =>
			{
				fileContent = File.ReadAllText(fileName);
			});

			return fileContent;
		}

		private void SafeFileDelete(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return;
			}

			log.DebugFormat("CashDro: Borrando fichero {0}", fileName);

			SafeIOOperation(() =>
			{
				File.Delete(fileName);
			});
		}

		private void SafeDirectoryDelete(DirectoryInfo directory)
		{
			log.DebugFormat("CashDro: Borrando directorio {0}", directory.FullName);
			SafeIOOperation(() =>
			{
				directory.Delete(true);
			});
		}

		/// <summary>
		/// Each failure adds 100 to count and waits 100 ms, so with max = 5000 the action is tried
		/// at most 50 times, about 5 seconds in all.
		/// </summary>
		private void SafeIOOperation(Action action)
		{
			var max = (int) TimeSpan.FromSeconds(5).TotalMilliseconds;
			var count = 0;
			var success = false;
			while (max > count && !success)
			{
				try
				{
					action.Invoke();
					success = true;
				}
				catch (Exception)
				{
					if (count >= max)
					{
						throw;
					}

					count += 100;
					Wait(100);
				}
			}
		}

		/// <summary>
		/// Polls every 100 ms with no timeout until the .OK, .KO or .cd file for this request
		/// exists. If only the .cd file shows up, neither callback runs.
		/// </summary>
		private void WaitResponse(string fileName, Action<string> onSuccess, Action<string> onFailure)
		{
			log.DebugFormat("CashDro: Procesando fichero {0}", fileName);
			var okFile = Path.Combine(settings.Value["cashdro.connector-response-path"], string.Format("{0}.OK", fileName));
			var koFile = Path.Combine(settings.Value["cashdro.connector-response-path"], string.Format("{0}.KO", fileName));
			var hFile = Path.Combine(settings.Value["cashdro.connector-response-path"], string.Format("{0}.cd", fileName));
			while (!File.Exists(okFile) && !File.Exists(koFile) && !File.Exists(hFile))
			{
				Wait(100);
			}
			try
			{
				// Both files are checked, so if both exist both callbacks run, with success first.
				if (File.Exists(okFile))
				{
					onSuccess(TryGetFileContent(okFile));
				}

				if (File.Exists(koFile))
				{
					onFailure(TryGetFileContent(koFile));
				}
			}
			finally
			{
				// The cleanup runs even when a callback throws, so later operations and AutoImport
				// do not see stale responses for this request.
				SafeFileDelete(hFile);
				var directoryInfo = new DirectoryInfo(settings.Value["cashdro.connector-response-path"]);
				var noRefundFiles = directoryInfo.GetFiles("H*.cd");
				foreach (var noRefundFile in noRefundFiles)
				{
					SafeFileDelete(noRefundFile.FullName);
				}

				SafeFileDelete(okFile);
				SafeFileDelete(koFile);
			}
		}

		/// <summary>
		/// Picks .cd files whose second character is not '_' and which do not start with H. For
		/// example, V_x.cd and H1.cd are skipped, and any remaining file triggers a single resync
		/// before all of them are deleted.
		/// </summary>
		private void AutoImport(object state)
		{
			lock (lockObject)
			{
				var hFileDirectoryInfo = new DirectoryInfo(settings.Value["cashdro.connector-response-path"]);
				var hFiles = hFileDirectoryInfo.GetFiles("*.cd")
					.Where(x => x.Name.Length >= 2 && x.Name[1] != '_' && !x.Name.StartsWith("H")).ToArray();
				if (hFiles.Any())
				{
					UpdateCurrentPosAmount();
					foreach (var hFile in hFiles)
					{
						SafeFileDelete(hFile.FullName);
					}
				}
			}
		}

		private void OnCDFileCreated(object source, FileSystemEventArgs e)
		{
			AutoImport(null);
		}

		/// <summary>
		/// Failures are logged and swallowed, so a resync problem never breaks a cash operation or
		/// the timer callback.
		/// </summary>
		private void UpdateCurrentPosAmount()
		{
			try
			{
				actionRegistry.UpdatePosAmountToCashControlAmount();
			}
			catch (Exception e)
			{
				log.Error("No se ha podido registrar variación de efectivo", e);
			}
		}
	}

	/// <summary>
	/// Wraps one XML response from the connector. Amount fields are integers converted with
	/// Currency.ToEuros, and a missing element raises ArgumentException.
	/// </summary>
	public class CashDroResult
	{
		private readonly System.Xml.Linq.XDocument doc;

		public CashDroResult(string xmlContent)
		{
			// Null or empty content becomes a document with a non-empty MensajeError, so HasError
			// is true for it.
			doc = string.IsNullOrEmpty(xmlContent) ? System.Xml.Linq.XDocument.Parse("<Result><MensajeError>Desconocido</MensajeError></Result>") : System.Xml.Linq.XDocument.Parse(xmlContent);
		}

		private int GetIntValue(System.Xml.Linq.XElement node, string elementName)
		{
			var element = node.Element(elementName);
			if (element == null)
			{
				throw new ArgumentException(string.Format("No existe el elemento '{0}'", elementName));
			}

			return Convert.ToInt32(element.Value);
		}

		private bool GetBoolValue(System.Xml.Linq.XElement node, string elementName)
		{
			var element = node.Element(elementName);
			if (element == null)
			{
				throw new ArgumentException(string.Format("No existe el elemento '{0}'", elementName));
			}

			return Convert.ToBoolean(element.Value);
		}

		private string GetStringValue(System.Xml.Linq.XElement node, string elementName)
		{
			var element = node.Element(elementName);
			if (element == null)
			{
				throw new ArgumentException(string.Format("No existe el elemento '{0}'", elementName));
			}

			return element.Value;
		}

		/// <summary>
		/// Joins the MensajeError text and the incidence description with CRLF; either part is
		/// empty when absent. SingleOrDefault throws if an element occurs more than once.
		/// </summary>
		public string GetErrorMessage()
		{
			var errorMessageElement = doc.Descendants("MensajeError").SingleOrDefault();
			var incidenceElement = doc.Descendants("Incidencia").SingleOrDefault();
			var incidenceMessage = incidenceElement != null && incidenceElement.HasElements ? Create(incidenceElement).ToString() : "";
			var errorMessage = errorMessageElement != null ? GetStringValue(doc.Root, "MensajeError") : "";

			return string.Format("{0}\r\n{1}", errorMessage, incidenceMessage);
		}

		public decimal GetRefundAmount()
		{
			return Currency.ToEuros(GetIntValue(doc.Root, "ImportePagado"));
		}

		public decimal GetIncomingAmount()
		{
			return Currency.ToEuros(GetIntValue(doc.Root, "ImporteCobrado"));
		}

		public decimal GetRoundAmount()
		{
			return Currency.ToEuros(GetIntValue(doc.Root, "ImporteRedondeado"));
		}

		public decimal GetChangeAmount()
		{
			return Currency.ToEuros(GetIntValue(doc.Root, "ImporteCambio"));
		}

		public decimal GetTotalAmount()
		{
			return GetCurrencyLevels().Sum(x => x.Total);
		}

		/// <summary>
		/// The projection is deferred, so a missing Valor or Cantidad throws only when the sequence
		/// is enumerated, for example inside GetTotalAmount's Sum.
		/// </summary>
		public IEnumerable<CurrencyLevel> GetCurrencyLevels()
		{
			var detailElement = doc.Descendants("DetallePiezas").SingleOrDefault();
			if (detailElement == null)
			{
				throw new ArgumentException(string.Format("No existe el elemento '{0}'", "DetallePiezas"));
			}

			return detailElement.Descendants("Pieza").Select(x => new CurrencyLevel
			{
				Denomination = Currency.ToEuros(GetIntValue(x, "Valor")),
				Qty = GetIntValue(x, "Cantidad"),
				CassetteLevel = GetIntValue(x, "NivelCassette"),
				RecyclerLevel = GetIntValue(x, "NivelReciclador"),
			});
		}

		/// <summary>
		/// True when MensajeError has text or Incidencia has child elements; an empty Incidencia
		/// element alone is not an error.
		/// </summary>
		public bool HasError
		{
			get
			{
				var errorMessageElement = doc.Descendants("MensajeError").SingleOrDefault();
				var incidenceElement = doc.Descendants("Incidencia").SingleOrDefault();
				return errorMessageElement != null && !string.IsNullOrEmpty(errorMessageElement.Value) ||
					incidenceElement != null && incidenceElement.HasElements;
			}
		}

		public bool IsRoundedToCustomer
		{
			get
			{
				return GetBoolValue(doc.Root, "RedondeoFavorCliente");
			}
		}

		/// <summary>
		/// All four child elements are required; a missing one throws ArgumentException from
		/// GetIntValue.
		/// </summary>
		private Incidence Create(System.Xml.Linq.XElement xIncidence)
		{
			return new Incidence
			{
				IncidenceId = GetIntValue(xIncidence, "IdIncidencia"),
				DeviceId = GetIntValue(xIncidence, "IdDispositivo"),
				ErrorCode1 = GetIntValue(xIncidence, "CodError1"),
				ErrorCode2 = GetIntValue(xIncidence, "CodError2")
			};
		}
	}

	public class Incidence
	{
		public Incidence()
		{
			IncidenceId = 0;
			DeviceId = 0;
			ErrorCode1 = 0;
			ErrorCode2 = 0;
		}

		public int IncidenceId { get; set; }
		public int DeviceId { get; set; }
		public int ErrorCode1 { get; set; }
		public int ErrorCode2 { get; set; }

		public override string ToString()
		{
			return string.Format("Incidencia: [Id: {0}, Dispositivo: {1}, Error1: {2}, Error{3}]", IncidenceId, DeviceId, ErrorCode1, ErrorCode2);
		}
	}

	/// <summary>
	/// One denomination's count and fill levels as reported in a Pieza element.
	/// </summary>
	public class CurrencyLevel
	{
		public CurrencyLevel()
		{
			Denomination = 0;
			Qty = 0;
			CassetteLevel = 0;
			RecyclerLevel = 0;
		}

		public decimal Denomination { get; set; }
		public int Qty { get; set; }
		public int CassetteLevel { get; set; }
		public int RecyclerLevel { get; set; }

		/// <summary>
		/// Example: Qty 3 at Denomination 2 gives a Total of 6.
		/// </summary>
		public decimal Total => Qty * Denomination;
	}
}
