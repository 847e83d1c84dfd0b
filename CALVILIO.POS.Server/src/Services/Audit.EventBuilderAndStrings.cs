/*
 * Records audit events and renders domain objects and settings as short texts for audit messages,
 * with every localized text in the default application language. EventBuilder collects the sender,
 * event type, optional ticket ids, date, action and details through chained calls, then turns into
 * an AuditEventDTO by implicit conversion. The String overloads reduce an entity to a name or
 * identifier, or expand a settings object into a multi-line summary, and some of them call the
 * others. BackupStateDTOBuilder works out whether to warn about backups from the newest automatic
 * backup date and its age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using JetBrains.Annotations;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.Common.System;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System.Impl;

namespace CALVILIO.POS.Server.Services
{
	public static partial class Audit
	{
		/// <summary>
		/// Read from the file system once, when the Audit type is first used, so later changes to
		/// the stored default are not seen by this process; if the read throws, any later use of
		/// Audit fails with a TypeInitializationException.
		/// </summary>
		private static readonly string DEFAULT_LANGUAGE_CODE = new DefaultApplicationLanguageStore(new FileSystem()).GetDefaultLanguageCode();

		/// <summary>
		/// Each setter returns the same instance so calls can be chained, and the last call to a
		/// setter wins; there is no Build method, because assigning the builder to an AuditEventDTO
		/// runs the implicit operator below.
		/// </summary>
		public class EventBuilder
		{
			
			private readonly SenderDTO sender;
			/// <summary>
			/// The ticket ids stay null unless a constructor taking them is used; the four-argument
			/// constructor sets both ids.
			/// </summary>
			private readonly Guid? ticketGlobalId;
			private readonly Guid? sourceTicketGlobalId;
			/// <summary>
			/// Stays null unless On is called, in which case the conversion stamps the event with
			/// the time of conversion, not the time of construction.
			/// </summary>
			private DateTime? date;
			/// <summary>
			/// details starts empty, while action stays null until Text is called; the conversion
			/// maps a null action to an empty string.
			/// </summary>
			private string details = string.Empty, action;
			/// <summary>
			/// Every constructor chains to the first one, which assigns type, so the Low
			/// initializer is always overwritten.
			/// </summary>
			private readonly AuditEventType type = AuditEventType.Low;
			
			public EventBuilder(SenderDTO sender, AuditEventType type)
			{
				// The sender is not checked here; its properties are read only during conversion,
				// so a null sender throws at that point.
				this.sender = sender;
				this.type = type;
			}

			public EventBuilder(SenderDTO sender, AuditEventType type, Guid ticketGlobalId )
				: this(sender,type)
			{
				this.ticketGlobalId = ticketGlobalId;
			}

			public EventBuilder(SenderDTO sender, AuditEventType type, Guid ticketGlobalId, Guid sourceTicketGlobalId)
				: this(sender, type, ticketGlobalId)
			{
				this.sourceTicketGlobalId = sourceTicketGlobalId;
			}

			/// <summary>
			/// The action text is localized with its arguments in the default language; calling
			/// Text again replaces it.
			/// </summary>
			public EventBuilder Text(LocalizableString localizableString, params object[] args)
			{
				this.action = Localize.Text(DEFAULT_LANGUAGE_CODE,localizableString, args);
				return this;
			}

			/// <summary>
			/// The date is taken as given, while the default used by the conversion is the current
			/// time truncated to whole seconds.
			/// </summary>
			public EventBuilder On(DateTime date)
			{
				this.date = date;
				return this;
			}

			/// <summary>
			/// Replaces any details set earlier by either Details overload.
			/// </summary>
			public EventBuilder Details(LocalizableString localizableString, params object[] args)
			{
				this.details = Localize.Text(DEFAULT_LANGUAGE_CODE,localizableString, args);
				return this;
			}

			/// <summary>
			/// The attribute lets JetBrains analyzers check that args match the placeholders in
			/// format.
			/// </summary>
			[StringFormatMethod("format")]
			public EventBuilder Details(string format, params object[] args)
			{
				// Without arguments the text is kept as it is, so braces in a ready-made text are
				// not read as placeholders.
				this.details = args.Length == 0 ? format : string.Format(format, args);
				return this;
			}

			/// <summary>
			/// The event as registered: who and where from the sender, when (now unless On set
			/// it), what, and on which tickets.
			/// </summary>
			public static implicit operator AuditEventDTO(EventBuilder builder) =>
				new AuditEventDTO(builder.date ?? SystemTime.NowTruncToSeconds(), builder.sender.UserId, builder.sender.UserName,
					builder.sender.PosId, builder.sender.PosName, builder.sender.MachineName, builder.sender.ApplicationName,
					builder.action ?? string.Empty, builder.details, builder.type, builder.ticketGlobalId, builder.sourceTicketGlobalId);

		}

		/// <summary>
		/// Localized yes/no, used by the settings summaries below to print their flags.
		/// </summary>
		public static string String(bool value)
		{
			if(!value)
				return Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NO);

			return Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_YES);
		}

		/// <summary>
		/// Most overloads from here on print one property through interpolation, which turns a null
		/// property into an empty string; the argument itself is dereferenced, so a null argument
		/// throws NullReferenceException.
		/// </summary>
		public static string String(Lot lot)
		{
			return $"{lot.Number}";
		}

		public static string String(Domain.Restaurant.Customer customer)
		{
			return $"{customer.FiscalName}";
		}

		public static string String(CustomerType customerType)
		{
			return $"{customerType.Name}";
		}

		public static string String(Allergen allergen)
		{
			return $"{allergen.Name}";
		}

		public static string String(MyAgoraAccount myAgoraAccount)
		{
			return $"{myAgoraAccount.Email}";
		}

		public static string String(ProductTag tag)
		{
			return $"{tag.Name}";
		}

		public static string String(PrintTemplate template)
		{
			return $"{template.Name}";
		}

		public static string String(Family family)
		{
			return $"{family.Name}";
		}

		public static string String(Label label)
		{
			return $"{label.Name}";
		}

		/// <summary>
		/// Layout is "Street - ZipCode City (Region)", and a null part leaves its slot empty.
		/// </summary>
		public static string String(Common.Restaurant.Address address)
		{
			return $"{address.Street} - {address.ZipCode} {address.City} ({address.Region})";
		}

		public static string String(PosGroup group)
		{
			return $"{group.Name}";
		}

		public static string String(PaymentMethod payment)
		{
			return $"{payment.Name}";
		}

		/// <summary>
		/// Series name and number joined by a hyphen, e.g. series "A" and number 15 give "A-15".
		/// </summary>
		public static string String(SerialNumber serial)
		{
			return $"{serial.SerieName}-{serial.Number}";
		}

		public static string String(CustomActionButton button)
		{
			return $"{button.Text}";
		}

		/// <summary>
		/// A slave POS also shows its master after "::", e.g. a slave "Bar2" of master "Bar1" gives
		/// "Bar2::Bar1 (type)"; Master is only read when IsSlave is true.
		/// </summary>
		public static string String(PosBase pos)
		{
			return $"{pos.Name}{(pos.IsSlave ? $"::{pos.Master.Name}" : "")} ({pos.Type.GetDescription(DEFAULT_LANGUAGE_CODE)})";
		}

		public static string String(NamedDiscount discount)
		{
			return $"{(discount.Name)} ({discount.Type.GetDescription(DEFAULT_LANGUAGE_CODE)})";
		}

		public static string String(PreparationPrintData preparation)
		{
			return $"{preparation.PreparationOrder} - {preparation.Location}";
		}

		public static string String(SmartMenuOrderSettings settings)
		{
			// Unlike the neighbouring overloads, the type description here is fetched without the
			// default language code.
			return $"{settings.Name}/{settings.Type.GetDescription()}";
		}

		public static string String(PredefinedNote predefinedNote)
		{
			return $"{predefinedNote.Text}";
		}

		public static string String(LineCancellationReason reason)
		{
			return $"{reason.Text}";
		}

		public static string String(MajorGroup majorGroup)
		{
			return $"{majorGroup.Name}";
		}

		public static string String(ScaleCounter counter)
		{
			return $"{counter.Name}";
		}

		public static string String(PriceList priceList)
		{
			return $"{priceList.Name}";
		}

		public static string String(Supplier supplier)
		{
			return $"{supplier.FiscalName}";
		}

		/// <summary>
		/// Both this overload and the next use the object's own ToString.
		/// </summary>
		public static string String(InternalSupplier internalSupplier)
		{
			return $"{internalSupplier}";
		}

		public static string String(InternalCustomer internalCustomer)
		{
			return $"{internalCustomer}";
		}

		public static string String(Warehouse warehouse)
		{
			return $"{warehouse.Name}";
		}

		public static string String(Domain.Restaurant.Company company)
		{
			return $"{company.FiscalName} ({company.Cif})";
		}

		public static string String(Domain.Restaurant.User user)
		{
			return $"{user.Name}";
		}

		public static string String(PreparationType type)
		{
			return $"{type.Name}";
		}

		public static string String(IncomingDeliveryNote incomingDeliveryNote)
		{
			return $"{incomingDeliveryNote.SupplierDocumentNumber}";
		}

		public static string String(PurchaseInvoice invoice)
		{
			return $"{invoice.SupplierDocumentNumber}";
		}

		public static string String(PurchaseOrder purchaseOrder)
		{
			return $"{purchaseOrder.SupplierDocumentNumber}";
		}

		public static string String(Inventory inventory)
		{
			return $"{inventory.Reason}";
		}

		public static string String(SaleCenter saleCenter)
		{
			return $"{saleCenter.Name}";
		}

		public static string String(StockChange stockChange)
		{
			return $"{stockChange.Reason}";
		}

		public static string String(Production production)
		{
			return $"{production.DocumentNumber}";
		}

		/// <summary>
		/// Shows the group name followed by the localized description of its type in parentheses.
		/// </summary>
		private static string String(IProductGroup productGroup)
		{
			return $"{productGroup.Name} ({productGroup.Type.GetDescription(DEFAULT_LANGUAGE_CODE)})";
		}

		public static string String(PurchasedProduct product)
		{
			return $"{product.Name}";
		}

		public static string String(StockedProduct product)
		{
			return $"{product.Name}";
		}

		public static string String(ProducedOrConsumedProduct product)
		{
			return $"{product.Name}";
		}

		/// <summary>
		/// The DTO overload and the domain TicketLocation overload below both print
		/// "center/location".
		/// </summary>
		public static string String(TicketLocationDTO location)
		{
			return $"{location.SaleCenterName}/{location.SaleLocationName}";
		}

		public static string String(AddressLocationDTO location)
		{
			// Interpolation formats the coordinates with the current culture, so the decimal
			// separator follows the server's culture.
			return $"({location.Latitude}, {location.Longitude})";
		}

		public static string String(TicketLocation location)
		{
			return $"{location.SaleCenterName}/{location.SaleLocationName}";
		}

		/// <summary>
		/// Returns the property directly, without interpolation, so a null name stays null rather
		/// than becoming empty; the same holds for the IAuditQuery and PreparationOrder overloads.
		/// </summary>
		public static string String(MapForEditionDTO map)
		{
			return map.Name;
		}

		public static string String(IAuditQuery query)
		{
			return query.Name;
		}
		
		private static string String(SupplierDetails supplier)
		{
			return $"{supplier.FiscalName}";
		}

		public static string String(SerieForEditionDTO serie)
		{
			return $"{serie.Name}";
		}

		public static string String(SifSettingsForEditionDTO sifSettings)
		{
			return $"{sifSettings.FiscalName} ({sifSettings.Cif})";
		}

		private static string String(Serie serie)
		{
			return $"{serie.Name}";
		}

		/// <summary>
		/// Only hours, minutes and seconds are kept, so days and fractions are dropped, e.g.
		/// 1.02:03:04.9 gives "02:03:04"; null gives an empty string. A negative span has negative
		/// components, which the DateTime constructor rejects with ArgumentOutOfRangeException.
		/// </summary>
		private static string String(TimeSpan? timeSpan)
		{
			if(!timeSpan.HasValue)
				return string.Empty;

			var ts = timeSpan.Value;
			var dt = new DateTime(1900, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);
			return dt.ToString("HH:mm:ss");
		}

		public static string String(PreparationOrder preparationOrder)
		{
			return preparationOrder.Name;
		}

		public static string String(ActionDisplayProfile displayProfile)
		{
			return $"{displayProfile.Name} ({displayProfile.Type.GetDescription(DEFAULT_LANGUAGE_CODE)})";
		}

		public static string String(KitchenDisplay kitchenDisplay)
		{
			return $"{kitchenDisplay.Name} ({kitchenDisplay.Type.GetDescription(DEFAULT_LANGUAGE_CODE)})";
		}

		public static string String(Offer offer)
		{
			return $"{offer.Name}";
		}

		public static string String(Workplace workplace)
		{
			return $"{workplace.Name}";
		}

		public static string String(SmartMenuWorkplaceGroupSettings settings)
		{
			return $"{settings.Name}";
		}

		/// <summary>
		/// Each localized message is a format string that takes one value, and every line ends with
		/// a newline, including the last.
		/// </summary>
		public static string String(DigitalMenuByWorkplaceSettings settings)
		{
			return new System.Text.StringBuilder()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WORKPLACE_ID), settings.WorkplaceGlobalId)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SMART_MENU_ID), settings.DigitalMenuGlobalId)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDITIONAL_INFO), settings.AdditionalInfo)
				.AppendLine()
				.ToString();
		}

		/// <summary>
		/// Rates are fractions shown as percentages with two decimals, e.g. 0.05 gives "5.00%"; the
		/// trailing ", " is trimmed, so with no rates only the heading remains, and any spaces or
		/// commas at the end of the heading are trimmed too.
		/// </summary>
		public static string String(SuggestedTipsSettings suggestedTipsSettings)
		{
			var result = new System.Text.StringBuilder();

			result.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TIP_SETTINGS_SUGGESTED_VALUES));

			foreach(var tipRate in suggestedTipsSettings.NonZeroTipRates)
			{
				result.AppendFormat("{0:F2}%, ", tipRate * 100M);
			}

			return result.ToString().TrimEnd(' ', ',');
		}
		
		/// <summary>
		/// A null argument gives an empty string; the fiscal name, CIF and activation date are
		/// inserted by Localize.Text as message arguments.
		/// </summary>
		public static string String(SifSettings sifSettings)
		{
			if (sifSettings == null) return string.Empty;
			
			return new System.Text.StringBuilder()
				.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_FISCAL_NAME, sifSettings.FiscalName))
				.AppendLine()
				.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_CIF, sifSettings.Cif))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_ACTIVATION_DATE, sifSettings.VerifactuScheduleActivation) )
				.AppendLine()
				.ToString();
		}

		/// <summary>
		/// Without a CIF nothing is reported, whatever the enable flag says; otherwise there is one
		/// localized line per setting, with flags printed as yes/no.
		/// </summary>
		public static string String(TicketBAISettings ticketBAISettings, bool enableTicketBaiConfiguration)
		{
			if(string.IsNullOrEmpty(ticketBAISettings.Cif))
				return string.Empty;
			
			return new System.Text.StringBuilder()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_COMMUNICATIONS_ENABLED), String(enableTicketBaiConfiguration))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_REGION), ticketBAISettings.FiscalRegion)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_CIF), ticketBAISettings.Cif)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_FISCAL_NAME), ticketBAISettings.FiscalName)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_CERT_FILE_NAME), ticketBAISettings.CertFileName)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_TYPE), ticketBAISettings.CertType)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_EPIGRAPH), ticketBAISettings.Epigraph)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_TAX_REGIME), ticketBAISettings.TaxRegime)
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION_SKIP_CERT_VALIDATION), String(ticketBAISettings.SkipCertVerification))
				.AppendLine()
				.ToString();
		}
		
		/// <summary>
		/// The accounts are shown by email, each on its own tab-indented line with commas between,
		/// e.g. two accounts give "\n\ta, \n\tb"; an empty list leaves just "\n\t".
		/// </summary>
		public static string String(MyAgoraConfiguration myAgoraConfiguration, bool enabled)
		{
			return new System.Text.StringBuilder()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION_ENABLE), String(enabled))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION_SEND_POS_CLOSE_OUT), String(myAgoraConfiguration.SendPosCloseOut))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION_SEND_SYSTEM_CLOSE_OUT), String(myAgoraConfiguration.SendSystemCloseOut))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION_SEND_TICKET_PREVIEW), String(myAgoraConfiguration.SendTicketPreview))
				.AppendLine()
				.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION_ACCOUNTS), "\n\t" + string.Join(", \n\t", myAgoraConfiguration.MyAgoraAccounts.Select(String).ToArray()))
				.AppendLine()
				.ToString();
		}
		
		/// <summary>
		/// The rate is a fraction multiplied by 100 for the message, e.g. 0.1 gives 10.0; the
		/// ignore-discounts and VAT sentences are added after a space, the VAT sentence only when
		/// TipVat is not Vat.Null.
		/// </summary>
		public static string String(FixedTipSettings fixedTipSettings)
		{
			var result = new System.Text.StringBuilder();

			result.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TIP_SETTINGS, fixedTipSettings.TipRate * 100M, fixedTipSettings.ApplyTo.GetDescription(DEFAULT_LANGUAGE_CODE)));

			if(fixedTipSettings.IgnoreTicketDiscounts)
			{
				result.Append(" ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TIP_SETTINGS_IGNORE_TICKET_DISCOUNTS));
			}

			if(fixedTipSettings.TipVat != Vat.Null)
			{
				result.Append(" ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TIP_SETTINGS_TIP_VAT, fixedTipSettings.TipVat.VatPercentage));
			}

			return result.ToString();
		}
		
		/// <summary>
		/// The rate is scaled to a percentage as for fixed tips; the VAT rate sentence is only
		/// added along with the ignore-discounts sentence, when IgnoreTicketDiscounts is set.
		/// </summary>
		public static string String(AppliedServiceCharge settings)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			
			result.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SERVICE_CHARGE_SETTINGS, settings.Rate * 100M, settings.ApplyTo.GetDescription(DEFAULT_LANGUAGE_CODE)));
			
			if(settings.IgnoreTicketDiscounts)
			{
				result.Append(" ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SERVICE_CHARGE_SETTINGS_IGNORE_TICKET_DISCOUNTS)).Append(" ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SERVICE_CHARGE_SETTINGS_TIP_VAT, settings.VatRate * 100M));
			}
			
			return result.ToString();
		}
		
		public static string String(CouponSettings couponSettings)
		{
			return $"{couponSettings.Name}";
		}

		public static string String(SystemOfMeasurement som)
		{
			return $"{som.Name}";
		}
		
		public static string String(TimeFrameGroup timeFrameGroup)
		{
			return $"{timeFrameGroup.Name}";
		}

		public static string String(SettingsFile settingsFile)
		{
			return $"{settingsFile.Name}";
		}
	}

	/// <summary>
	/// Starts with no backups and an empty result; Build reassigns lastResult, so calling Build
	/// twice wraps the message a second time.
	/// </summary>
	public class BackupStateDTOBuilder
	{
		private IEnumerable<CALVILIO.POS.Infrastructure.Backup.BackupInfo> automaticBackups = Enumerable.Empty<CALVILIO.POS.Infrastructure.Backup.BackupInfo>();
		private string lastResult = string.Empty;

		public BackupStateDTOBuilder TheAutomaticBackupsAre(IEnumerable<CALVILIO.POS.Infrastructure.Backup.BackupInfo> automaticBackups)
		{
			this.automaticBackups = automaticBackups;
			return this;
		}

		public BackupStateDTOBuilder TheLastResultIs(string lastResult)
		{
			this.lastResult = lastResult;
			return this;
		}

		public BackupStateDTO Build()
		{

			// The newest date is found by sorting and taking the last entry, and the source
			// sequence is enumerated twice, once by Any and once by OrderBy; with no backups the
			// date is null.
			var lastDate = automaticBackups.Any() ? automaticBackups.OrderBy(x => x.Date).Last().Date : (DateTime?)null;
			var warnUser = false;

			if (!lastDate.HasValue)
			{
				warnUser = true;

				// Localize.Text is called here without a language code, unlike the Audit helpers.
				lastResult = Localize.Text(Msg.MSG_LAST_BACKUP_CANNOT_BE_FOUND, lastResult);
			}

			// A lifted comparison with a null date is false, so only one of the two messages ever
			// applies; the limit is 1.1 days, that is 26.4 hours, so a backup 27 hours old
			// triggers the warning.
			if (lastDate < (SystemTime.Now() - TimeSpan.FromDays(1.1)))
			{
				warnUser = true;

				lastResult = Localize.Text(Msg.MSG_LAST_BACKUP_IS_TOO_OLD, lastResult);
			}

			return new BackupStateDTO
			{
				LastDate = lastDate,
				WarnUser = warnUser,
				LastResult = lastResult
			};
		}
	}
}
