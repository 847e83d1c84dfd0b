/*
 * Sends server metrics and events to Application Insights, using per-name sampling rates and a
 * connection string downloaded over HTTP from a settings endpoint addressed by machine id and
 * application version. Start loads the settings and starts an hourly timer that re-checks them; a
 * download only happens when four hours have passed since the last successful one, and the
 * TelemetryClient is rebuilt whenever the downloaded connection string changes. Most public
 * reporting methods record a metric and an event, and each of the two passes separately through
 * ShouldTrack, which drops names whose rate is zero or unconfigured, always sends the first
 * occurrence of any other name, and samples later ones at the configured rate. Events also carry
 * installation, license and version properties added by AddCommonProperties. Until a non-empty
 * connection string has arrived the client is null and every report is skipped; Telemetry.Null
 * offers an implementation that does nothing.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Licensing;
using Microsoft.ApplicationInsights;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Timers;
using Timer = System.Timers.Timer;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    /// <summary>
    /// Start must run before anything is reported: until it does, the settings are empty, so
    /// ShouldTrack rejects every name and the client stays null.
    /// </summary>
    public class Telemetry : ITelemetry
    {
        #region Telemetry Classes

        /// <summary>
        /// Implements every ITelemetry member as a no-op, returning an empty connection string and
        /// empty sequences, so callers can hold an ITelemetry that sends nothing.
        /// </summary>
        private class NullTelemetry : ITelemetry
        {
            public string GetConnectionString() => string.Empty;

            public IEnumerable<(string, double)> GetSettings() => Enumerable.Empty<(string, double)>();

            public IEnumerable<(string, string)> GetDefaultProperties() => Enumerable.Empty<(string, string)>();

            public void Start()
            {
            }

            public void Stop()
            {
            }

            public void Request<T>(T request, long duration) where T : AbstractMessage
            {
            }

            public void DomainEvent<T>(T @event, long duration) where T : DomainEvent
            {
            }

            public void UnhandledException<T>(T exception) where T : Exception
            {
            }

            public void TicketBAISubmissionRejected(Invoice invoice)
            {
            }

            public void TicketBAISubmissionTransientError(Invoice invoice)
            {
            }

            public void TicketBAISubmissionAcceptedWithWarnings(Invoice invoice)
            {
            }

            public void VerifactuSubmissionRejected(Invoice invoice)
            {
            }

            public void VerifactuSubmissionTransientError(Invoice invoice)
            {
            }

            public void HubClientMessage(UploadMessageDTO message, long duration)
            {
            }

            public void HubClientMessageError(UploadMessageDTO message, Exception exception)
            {
            }

            public void HubClientUpdate()
            {
            }

            public void CALVILIOUpdate()
            {
            }

            public void HubMessage(UploadMessageDTO message, long duration)
            {
            }

            public void HubMessageError(UploadMessageDTO message, Exception exception)
            {
            }

            public void SmartMenuUpload(int bytesSent, long duration)
            {
            }

            public void MyAgoraUpload(int bytesSent, long duration)
            {
            }

            public void SystemStats(KeyValuePair<string, string>[] stats)
            {
            }

            public void ExternalDeliveryPlatformAssignDeliveryPerson(string url, bool success, string errorMessage, long duration)
            {
            }

            public void ExternalDeliveryPlatformUnassignDeliveryPerson(string url, bool success, string errorMessage, long duration)
            {
            }

            public void DocumentExternallySubmitted(string url, DocumentExternalInfoAction action, DocumentType documentType, string submissionStatus, long duration)
            {
            }

            public void LoyaltyMemberFound(string url, long duration)
            {
            }

            public void LoyaltyInvoiceSubmitted(string url, string submissionStatus, long duration)
            {
            }

            public void IntegrationServicesDocumentsProcessed(int documentsCount, long duration)
            {
            }

            public void IntegrationServicesPrinted(HttpHandlerPrintFormat format, long duration)
            {
            }

            public void IntegrationServicesWorkplaceDataGenerated(int workplacesCount, long duration)
            {
            }

            public void IntegrationServicesTicketPaymentAdded(SerializationFormat format, long duration)
            {
            }

            public void IntegrationServicesDeliveryNoteCreated(SerializationFormat format, long duration)
            {
            }

            public void IntegrationServicesCustomQueryExecuted(int rowsCount, long duration)
            {
            }

            public void IntegrationServicesDataImported(SerializationFormat format, int dataLength, bool success, long duration)
            {
            }

            public void IntegrationServicesDocumentsExported(string url, SerializationFormat format, int dataLength, long duration)
            {
            }

            public void IntegrationServicesMasterDataExported(string url, SerializationFormat format, int dataLength, long duration)
            {
            }

            public void IntegrationServicesOpenedTicketsExported(string url, SerializationFormat format, int dataLength, long duration)
            {
            }

            public void IntegrationServicesProductImagesExported(SerializationFormat format, int productsCount, int dataLength, long duration)
            {
            }

            public void IntegrationServicesDocumentByIdSearched(SerializationFormat format, long duration)
            {
            }
        }

        /// <summary>
        /// Holds the sampling rates and the connection string from the last successful download,
        /// and decides when a new download is due.
        /// </summary>
        private class Settings
        {
            private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Settings));

            #region Constants

            /// <summary>
            /// With the hourly timer, a new download therefore happens on the first tick at least
            /// four hours after the last success.
            /// </summary>
            private const int HOURS_BETWEEN_UPDATES = 4;
            private const string SETTINGS_URL_TEMPLATE = "https://analytics.example/api/settings/{machineId}/{version}";

            #endregion

            #region Attributes

            private readonly string machineId;
            private readonly string version;

            /// <summary>
            /// Replaced as a whole on each successful download and never changed in place; it is
            /// empty until the first success, so GetValue returns 0 for every name.
            /// </summary>
            private List<(string, double)> config = new List<(string, double)>();
            private string connectionString = string.Empty;
            /// <summary>
            /// MinValue makes the very first UpdateIfNeeded call download at once.
            /// </summary>
            private DateTime lastUpdate = DateTime.MinValue;

            /// <summary>
            /// Static, so one HttpClient is shared by every Settings instance.
            /// </summary>
            private static readonly HttpClient httpClient = HttpClientFactory.Create();

            #endregion 

            #region Methods

            public Settings(string machineId, string version)
            {
                this.machineId = machineId;
                this.version = version;
            }

            public void UpdateIfNeeded()
            {
                // Example: last success at 10:00, tick at 13:00 gives 14:00 > 13:00, so nothing is
                // done; a tick at 14:30 downloads again. A failed download leaves lastUpdate
                // unchanged, so every following hourly tick retries.
                if (lastUpdate.AddHours(HOURS_BETWEEN_UPDATES) > SystemTime.Now())
                {
                    return;
                }

                DownloadSettings();
            }

            private void DownloadSettings()
            {
                try
                {
                    // Both placeholders are replaced by plain string substitution, with no URL
                    // escaping of the machine id or the version.
                    string url = SETTINGS_URL_TEMPLATE.Replace("{machineId}", machineId).Replace("{version}", version);

                    using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        // Send is synchronous and blocks the calling thread (Start, or the timer's
                        // thread) until the response arrives.
                        using (var response = httpClient.Send(request))
                        {
                            string content;
                            
                            using (var stream = response.Content.ReadAsStream())
                            {
                                using (var reader = new StreamReader(stream, detectEncodingFromByteOrderMarks: true))
                                {
                                    content = reader.ReadToEnd();
                                }
                            }

                            // The body is read before the status is checked; a non-success status
                            // throws here, and the catch below keeps the previous config,
                            // connection string and timestamp.
                            response.EnsureSuccessStatusCode();
                            // A body that is not a JSON object fails the cast, and a JSON null
                            // makes doc null, so Properties() below throws; both cases end in the
                            // catch like any other failure.
                            JObject doc = (JObject)JsonConvert.DeserializeObject(content);

                            // Only properties with integer or float values become rates (an
                            // integer 1 is stored as 1.0); strings and booleans are skipped.
                            // Sorting by name length, longest first, makes GetValue's first prefix
                            // match the most specific one.
                            this.config = doc.Properties()
                                .Where(p => p.Value.Type == JTokenType.Float || p.Value.Type == JTokenType.Integer)
                                .Select(p => (p.Name, p.Value.ToObject<double>()))
                                .OrderByDescending(x => x.Name.Length)
                                .Select(x => (x.Name, x.Item2))
                                .ToList();

                            // The connection string is a string property, so the numeric filter
                            // above has already left it out of config; a missing key gives an
                            // empty string.
                            this.connectionString = doc.GetValue("Config:ConnectionString")?.ToString() ?? string.Empty;

                            // Set only after both fields have been assigned, so a failure at any
                            // earlier step leaves the old timestamp and the download is retried.
                            this.lastUpdate = SystemTime.Now();
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure is only logged; telemetry keeps running with whatever settings it
                    // had before, which on the first attempt means none.
                    log.Warn("No ha sido posible descargar la configuración de telemetría", e);
                }
            }

            /// <summary>
            /// Returns the rate of the longest configured name that is a case-insensitive prefix of
            /// eventName, or 0 when none matches. Example: with "Server:Request" = 0.1 and
            /// "Server:Request:Executed:Ping" = 1, the name "Server:Request:Executed:Ping" gets 1
            /// and "Server:Request:Executed:Pong" gets 0.1.
            /// </summary>
            public double GetValue(string eventName)
            {
                return config.Where(item => eventName.StartsWith(item.Item1, StringComparison.InvariantCultureIgnoreCase))
                    .Select(item => item.Item2)
                    .FirstOrDefault();
            }

            public IEnumerable<(string, double)> GetAll()
            {
                return config;
            }

            public string GetConnectionString()
            {
                return connectionString;
            }

            #endregion
        }

        #endregion

        #region Attributes

        /// <summary>
        /// A shared instance of NullTelemetry for callers that need an ITelemetry that reports
        /// nothing.
        /// </summary>
        public static readonly ITelemetry Null = new NullTelemetry();

        private readonly log4net.ILog log;
        private readonly CALVILIO.POS.Licensing.IMachineIdGenerator machineIdGenerator;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly CALVILIO.POS.Licensing.LicenseContainer licenseContainer;
        /// <summary>
        /// Created disabled and only started by Start; each Elapsed re-runs UpdateSettings.
        /// </summary>
        private readonly Timer updateSettingsTimer;

        private readonly Settings settings;
        private TelemetryClient client;
        /// <summary>
        /// Sampling names already sent at least once in this process; it only grows, with one entry
        /// per distinct name.
        /// </summary>
        private readonly HashSet<string> trackedEvents;
        /// <summary>
        /// Serialises access to trackedEvents, because reports can come in on any thread while
        /// HashSet is not safe for concurrent writes.
        /// </summary>
        private readonly object shouldTrackLock = new object();

        #endregion

        #region Methods

        public Telemetry(log4net.ILog log, CALVILIO.POS.Licensing.IMachineIdGenerator machineIdGenerator, ISystemEnvironment systemEnvironment, CALVILIO.POS.Licensing.LicenseContainer licenseContainer)
        {
            this.log = log;
            this.machineIdGenerator = machineIdGenerator;
            this.systemEnvironment = systemEnvironment;
            this.licenseContainer = licenseContainer;

            this.trackedEvents = new HashSet<string>();

            // 1000 * 60 * 60 = 3,600,000 ms; AutoReset keeps it firing every hour once it has been
            // started.
            this.updateSettingsTimer = new Timer(interval: 1000 * 60 * 60) // Cada hora
            {
                Enabled = false,
                AutoReset = true,
            };

            // The machine id is generated once here for the settings URL; GetDefaultProperties
            // calls Generate again for every event.
            this.settings = new Settings(machineIdGenerator.Generate(), systemEnvironment.ApplicationVersion);

            // System.Timers raises Elapsed on a thread-pool thread, so periodic downloads and
            // client rebuilds run away from the callers' threads.
            this.updateSettingsTimer.Elapsed += (x, y) => UpdateSettings();
        }

        public string GetConnectionString()
        {
            return settings.GetConnectionString();
        }
        
        public IEnumerable<(string, double)> GetSettings()
        {
            return settings.GetAll();
        }

        /// <summary>
        /// Called by AddCommonProperties for every tracked event as well. IsBundle is formatted
        /// with the invariant culture, giving "True" or "False".
        /// </summary>
        public IEnumerable<(string, string)> GetDefaultProperties()
        {
            return new (string, string)[]
            {
                ("InstallationId", machineIdGenerator.Generate()),
                ("LicenseType", licenseContainer.LicenseType.ToString()),
                ("IsBundle", (licenseContainer.GetWorkplaceLicenseType() == WorkplaceLicenseType.Bundle).ToString(CultureInfo.InvariantCulture)),
                ("Version", systemEnvironment.ApplicationVersion),
                ("Application", "Server"),
            };
        }

        public void Start()
        {
            log.Info("Inicializando sistema de telemetría...");
            // The first call downloads at once because lastUpdate starts at MinValue, so Start
            // waits for that synchronous HTTP request.
            UpdateSettings();
            updateSettingsTimer.Start();
        }

        private void UpdateSettings()
        {
            // The connection string is captured before and after the update, so the client is only
            // rebuilt when a download actually changes it.
            string prevConnString = settings.GetConnectionString();

            settings.UpdateIfNeeded();

            string newConnString = settings.GetConnectionString();

            // Example: the first successful download moves the string from empty to a value, so a
            // client is created; later downloads returning the same string keep the existing
            // client.
            if (prevConnString != newConnString)
            {
                var configuration = Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration.CreateDefault();
                configuration.ConnectionString = newConnString;

                // Assigning a new client makes later metric and event calls go to the new
                // connection string.
                this.client = new TelemetryClient(configuration);
            }
        }

        public void Stop()
        {
            log.Info("Deteniendo sistema de telemetría...");
            updateSettingsTimer.Stop();
            // The null check covers a server that never received a connection string; Flush pushes
            // out anything the client still holds in its buffers.
            client?.Flush();
        }

        /// <summary>
        /// The name is the runtime type of the message, so each concrete message type is tagged and
        /// sampled under its own name, e.g. "Server:Request:Executed:PingMessage". The duration is
        /// recorded both as the metric value and as an event property.
        /// </summary>
        public void Request<T>(T request, long duration) where T : AbstractMessage
        {
            string name = GetNameFromType(request);
            TrackMetric("Server:Request:ExecutionDuration", name, duration);
            TrackEvent("Server:Request:Executed", name, new Dictionary<string, string>
            {
                { "Duration", duration.ToString() },
            });
        }

        public void DomainEvent<T>(T @event, long duration) where T : DomainEvent
        {
            string name = GetNameFromType(@event);
            TrackMetric("Server:Event:ExecutionDuration", name, duration);
            TrackEvent("Server:Event:Executed", name, new Dictionary<string, string>
            {
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// Each occurrence adds 1 to a metric tagged with the exception's type name. The event
        /// carries the message and stack trace, and the trace is null for an exception that was
        /// never thrown.
        /// </summary>
        public void UnhandledException<T>(T exception) where T : Exception
        {
            string name = GetNameFromType(exception);
            TrackMetric("Server:UnhandledException", name, 1);
            TrackEvent("Server:UnhandledException:Raised", name, new Dictionary<string, string>
            {
                { "Message", exception.Message },
                { "StackTrace", exception.StackTrace },
            });
        }

        /// <summary>
        /// With no tag, the sampling names are just "Metric:Server:TicketBAI:Error" and
        /// "Server:TicketBAI:Error". invoice.TicketBAIData is dereferenced, so it must be set.
        /// Unlike the other TicketBAI methods, the details are stored under "Reason".
        /// </summary>
        public void TicketBAISubmissionRejected(Invoice invoice)
        {
            TrackMetric("Server:TicketBAI:Error", 1);
            TrackEvent("Server:TicketBAI:Error", new Dictionary<string, string>
            {
                { "Invoice", invoice.SerialNumber.ToString() },
                { "Reason", invoice.TicketBAIData.StatusDetails }
            });
        }

        public void TicketBAISubmissionTransientError(Invoice invoice)
        {
            TrackMetric("Server:TicketBAI:TransientError", 1);
            TrackEvent("Server:TicketBAI:TransientError", new Dictionary<string, string>
            {
                { "Invoice", invoice.SerialNumber.ToString() },
                { "Details", invoice.TicketBAIData.StatusDetails }
            });
        }

        public void TicketBAISubmissionAcceptedWithWarnings(Invoice invoice)
        {
            TrackMetric("Server:TicketBAI:AcceptedWithWarnings", 1);
            TrackEvent("Server:TicketBAI:AcceptedWithWarnings", new Dictionary<string, string>
            {
                { "Invoice", invoice.SerialNumber.ToString() },
                { "Details", invoice.TicketBAIData.StatusDetails }
            });
        }

        /// <summary>
        /// The same pattern as the TicketBAI methods, but the details are read from
        /// invoice.VerifactuData, which must be set.
        /// </summary>
        public void VerifactuSubmissionRejected(Invoice invoice)
        {
            TrackMetric("Server:Verifactu:Error", 1);
            TrackEvent("Server:Verifactu:Error", new Dictionary<string, string>
            {
                { "Invoice", invoice.SerialNumber.ToString() },
                { "Details", invoice.VerifactuData.StatusDetails }
            });
        }

        public void VerifactuSubmissionTransientError(Invoice invoice)
        {
            TrackMetric("Server:Verifactu:TransientError", 1);
            TrackEvent("Server:Verifactu:TransientError", new Dictionary<string, string>
            {
                { "Invoice", invoice.SerialNumber.ToString() },
                { "Details", invoice.VerifactuData.StatusDetails }
            });
        }

        /// <summary>
        /// Tagging with message.Type lets the settings give a separate rate to each hub message
        /// type, e.g. "Server:HubClientMessage:Executed:" followed by that type.
        /// </summary>
        public void HubClientMessage(UploadMessageDTO message, long duration)
        {
            TrackMetric("Server:HubClientMessage:ExecutionDuration", message.Type, duration);
            TrackEvent("Server:HubClientMessage:Executed", message.Type, new Dictionary<string, string>
            {
                { "Duration", duration.ToString() },
            });
        }

        public void HubClientMessageError(UploadMessageDTO message, Exception exception)
        {
            TrackMetric("Server:HubClientMessage:Error", message.Type, 1);
            // By type and message: under Mono the text of an exception from the hub proxy's generic Process<T> throws.
            TrackEvent("Server:HubClientMessage:Error", message.Type, new Dictionary<string, string>
            {
                { "Details", exception.GetType() + ": " + exception.Message },
            });
        }

        /// <summary>
        /// An empty property dictionary is passed, so the event carries only the common properties.
        /// </summary>
        public void HubClientUpdate()
        {
            TrackMetric("Server:HubClientUpdate", 1);
            TrackEvent("Server:HubClientUpdate", new Dictionary<string, string>());
        }

        public void CALVILIOUpdate()
        {
            TrackMetric("Server:CALVILIOUpdate", 1);
            TrackEvent("Server:CALVILIOUpdate", new Dictionary<string, string>());
        }

        public void HubMessage(UploadMessageDTO message, long duration)
        {
            TrackMetric("Server:HubMessage:ExecutionDuration", message.Type, duration);
            TrackEvent("Server:HubMessage:Executed", message.Type, new Dictionary<string, string>
            {
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// exception.ToString() includes the type, message, inner exceptions and stack trace, which
        /// is more than HubClientMessageError records.
        /// </summary>
        public void HubMessageError(UploadMessageDTO message, Exception exception)
        {
            TrackMetric("Server:HubMessage:Error", message.Type, 1);
            TrackEvent("Server:HubMessage:Error", message.Type, new Dictionary<string, string>
            {
                { "Details", exception.ToString() },
            });
        }

        /// <summary>
        /// The metric and the event use different base names, so their sampling rates are
        /// configured under separate keys that both end in ":Upload".
        /// </summary>
        public void SmartMenuUpload(int bytesSent, long duration)
        {
            TrackMetric("Server:SmartMenu:ExecutionDuration", "Upload", duration);
            TrackEvent("Server:SmartMenu", "Upload", new Dictionary<string, string>
            {
                { "BytesSent", bytesSent.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void MyAgoraUpload(int bytesSent, long duration)
        {
            TrackMetric("Server:MyAgora:ExecutionDuration", "Upload", duration);
            TrackEvent("Server:MyAgora", "Upload", new Dictionary<string, string>
            {
                { "BytesSent", bytesSent.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// The metric is tagged with the operation ("AssignDeliveryPerson") and the event with its
        /// outcome ("DeliveryPersonAssigned"), so their rates are set independently. A null
        /// errorMessage is stored as a null property value.
        /// </summary>
        public void ExternalDeliveryPlatformAssignDeliveryPerson(string url, bool success, string errorMessage, long duration)
        {
            TrackMetric("Server:ExternalDeliveryPlatform:ExecutionDuration", "AssignDeliveryPerson", duration);
            TrackEvent("Server:ExternalDeliveryPlatform", "DeliveryPersonAssigned", new Dictionary<string, string>
            {
                { "Url", url },
                { "Success", success.ToString() },
                { "ErrorMessage", errorMessage },
                { "Duration", duration.ToString() },
            });
        }

        public void ExternalDeliveryPlatformUnassignDeliveryPerson(string url, bool success, string errorMessage, long duration)
        {
            TrackMetric("Server:ExternalDeliveryPlatform:ExecutionDuration", "UnassignDeliveryPerson", duration);
            TrackEvent("Server:ExternalDeliveryPlatform", "DeliveryPersonUnassigned", new Dictionary<string, string>
            {
                { "Url", url },
                { "Success", success.ToString() },
                { "ErrorMessage", errorMessage },
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// The enum arguments are recorded by their names through ToString.
        /// </summary>
        public void DocumentExternallySubmitted(string url, DocumentExternalInfoAction action, DocumentType documentType, string submissionStatus, long duration)
        {
            TrackMetric("Server:ExternalDocumentInfo:ExecutionDuration", "Submission", duration);
            TrackEvent("Server:ExternalDocumentInfo", "Submitted", new Dictionary<string, string>
            {
                { "Url", url },
                { "Action", action.ToString() },
                { "DocumentType", documentType.ToString() },
                { "SubmissionStatus", submissionStatus },
                { "Duration", duration.ToString() },
            });
        }

        public void LoyaltyMemberFound(string url, long duration)
        {
            TrackMetric("Server:Loyalty:ExecutionDuration", "MemberSearch", duration);
            TrackEvent("Server:Loyalty", "MemberFound", new Dictionary<string, string>
            {
                { "Url", url },
                { "Duration", duration.ToString() },
            });
        }

        public void LoyaltyInvoiceSubmitted(string url, string submissionStatus, long duration)
        {
            TrackMetric("Server:Loyalty:ExecutionDuration", "InvoiceSubmission", duration);
            TrackEvent("Server:Loyalty", "InvoiceSubmitted", new Dictionary<string, string>
            {
                { "Url", url },
                { "SubmissionStatus", submissionStatus },
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// Every IntegrationServices method records into the one metric
        /// "Server:IntegrationServices:ExecutionDuration", told apart only by the Tag dimension,
        /// while each has its own event tag.
        /// </summary>
        public void IntegrationServicesDocumentsProcessed(int documentsCount, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "DocumentsProcessing", duration);
            TrackEvent("Server:IntegrationServices", "DocumentsProcessed", new Dictionary<string, string>
            {
                { "DocumentsCount", documentsCount.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesPrinted(HttpHandlerPrintFormat format, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "Printing", duration);
            TrackEvent("Server:IntegrationServices", "Printed", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesWorkplaceDataGenerated(int workplacesCount, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "WorkplaceDataGeneration", duration);
            TrackEvent("Server:IntegrationServices", "WorkplaceDataGenerated", new Dictionary<string, string>
            {
                { "WorkplacesCount", workplacesCount.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesTicketPaymentAdded(SerializationFormat format, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "TicketPaymentAddition", duration);
            TrackEvent("Server:IntegrationServices", "TicketPaymentAdded", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesDeliveryNoteCreated(SerializationFormat format, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "DeliveryNoteCreation", duration);
            TrackEvent("Server:IntegrationServices", "DeliveryNoteCreated", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesCustomQueryExecuted(int rowsCount, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "CustomQueryExecution", duration);
            TrackEvent("Server:IntegrationServices", "CustomQueryExecuted", new Dictionary<string, string>
            {
                { "RowsCount", rowsCount.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesDataImported(SerializationFormat format, int dataLength, bool success, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "DataImport", duration);
            TrackEvent("Server:IntegrationServices", "DataImported", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Success", success.ToString() },
                { "DataLength", dataLength.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesDocumentsExported(string url, SerializationFormat format, int dataLength, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "DocumentsExport", duration);
            TrackEvent("Server:IntegrationServices", "DocumentsExported", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Url", url },
                { "DataLength", dataLength.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesMasterDataExported(string url, SerializationFormat format, int dataLength, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "MasterDataExport", duration);
            TrackEvent("Server:IntegrationServices", "MasterDataExported", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Url", url },
                { "DataLength", dataLength.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesOpenedTicketsExported(string url, SerializationFormat format, int dataLength, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "OpenedTicketsExport", duration);
            TrackEvent("Server:IntegrationServices", "OpenedTicketsExported", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Url", url },
                { "DataLength", dataLength.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesProductImagesExported(SerializationFormat format, int productsCount, int dataLength, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "ProductImagesExport", duration);
            TrackEvent("Server:IntegrationServices", "ProductImagesExported", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "ProductsCount", productsCount.ToString() },
                { "DataLength", dataLength.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        public void IntegrationServicesDocumentByIdSearched(SerializationFormat format, long duration)
        {
            TrackMetric("Server:IntegrationServices:ExecutionDuration", "SearchDocumentById", duration);
            TrackEvent("Server:IntegrationServices", "DocumentByIdSearched", new Dictionary<string, string>
            {
                { "Format", format.ToString() },
                { "Duration", duration.ToString() },
            });
        }

        /// <summary>
        /// Merges values that share a key, joined with ", ", so the event dictionary has no
        /// duplicate keys. Example: [Disk=C, Disk=D, Cpu=4] becomes {Disk: "C, D", Cpu: "4"}. Only
        /// an event is sent, sampled under "Server:SystemStats".
        /// </summary>
        public void SystemStats(KeyValuePair<string, string>[] stats)
        {
            var statsByKey = stats.GroupBy(x => x.Key).ToDictionary(x => x.Key, x => string.Join(", ", x.Select(kv => kv.Value).ToArray()));
            TrackEvent("Server:SystemStats", statsByKey);
        }

        /// <summary>
        /// An empty tag makes both the sampling name and the metric key have no dimension.
        /// </summary>
        private void TrackMetric(string metricName, double value)
        {
            TrackMetric(metricName, string.Empty, value);
        }

        private void TrackMetric(string metricName, string tag, double value)
        {
            // The "Metric:" prefix keeps metric rates separate from event rates that have the same
            // name.
            if (!ShouldTrack("Metric:" + metricName, tag))
            {
                return;
            }

            if (string.IsNullOrEmpty(tag))
            {
                client?.GetMetric(metricName).TrackValue(value);
            }
            else
            {
                // Records the value under the single dimension "Tag", so one metric name splits
                // into a series per tag; the Application Insights client aggregates these values
                // before sending them.
                client?.GetMetric(metricName, "Tag").TrackValue(value, tag);
            }
        }

        private void TrackEvent(string eventName, IDictionary<string, string> properties)
        {
            TrackEvent(eventName, string.Empty, properties);
        }

        private void TrackEvent(string eventName, string tag, IDictionary<string, string> properties)
        {
            // Sampled on its own, so an event may be dropped while the metric from the same call
            // is sent, or the other way round.
            if (!ShouldTrack(eventName, tag))
            {
                return;
            }

            // The tag is also added as a "Tag" property; null means that no metric values are
            // attached to the event.
            client?.TrackEvent(eventName, AddCommonProperties(tag, properties), null);
        }

        /// <summary>
        /// Builds the sampling name and decides whether to send. Rate 0, which includes any name
        /// with no matching setting, never sends; otherwise the first call for a full name always
        /// sends and later calls send at random with the configured rate.
        /// </summary>
        private bool ShouldTrack(string samplingRateBaseName, string tag)
        {
            string fullName = samplingRateBaseName;

            // A tag that is only whitespace counts as no tag here.
            if (!string.IsNullOrWhiteSpace(tag))
            {
                fullName += ":" + tag;
            }

            double samplingRate = settings.GetValue(fullName);

            if (samplingRate == 0)
            {
                return false;
            }

            lock (shouldTrackLock)
            {
                // HashSet.Add returns true only the first time a name is seen, and only names with
                // a non-zero rate get this far.
                if (trackedEvents.Add(fullName))
                {
                    // se envía siempre el mensaje la primera vez, de forma que al menos haya uno
                    return true;
                }
            }

            // NextDouble is in [0, 1): a rate of 0.25 sends roughly one in four later calls, a
            // rate of 1 or more always sends, and a negative rate sends nothing after the first
            // call.
            return Random.Shared.NextDouble() < samplingRate;
        }

        /// <summary>
        /// Builds a new dictionary with the default properties, then "Tag", then the caller's
        /// properties. Dictionary.Add throws on a repeated key, so callers must not use
        /// InstallationId, LicenseType, IsBundle, Version, Application, or Tag when a tag is given.
        /// Null properties are treated as empty.
        /// </summary>
        private IDictionary<string, string> AddCommonProperties(string tag, IDictionary<string, string> properties)
        {
            var list = new Dictionary<string, string>();

            foreach (var commonProperty in GetDefaultProperties())
            {
                list.Add(commonProperty.Item1, commonProperty.Item2);
            }

            if (!string.IsNullOrEmpty(tag))
            {
                list.Add("Tag", tag);
            }

            foreach (var kv in (properties ?? Enumerable.Empty<KeyValuePair<string, string>>()))
            {
                list.Add(kv.Key, kv.Value);
            }

            return list;
        }

        /// <summary>
        /// Uses the runtime type's short name, without its namespace; a generic type shows its
        /// arity, such as "List`1".
        /// </summary>
        private static string GetNameFromType(object eventType)
        {
            return eventType.GetType().Name;
        }

        #endregion
    }
}
