/*
 * Checks a point-of-sale terminal's edit form before it is saved and collects every problem into
 * one Notification, each message keyed by the name of the form property it concerns. Validate runs
 * all checks one after another on the same notification, and none of them stops the others. Most
 * checks read only the DTO. Some also load stored terminals, warehouses, groups or sale centers
 * from the repositories to enforce rules across records, such as unique names, workplace
 * boundaries and master/slave pairing. A Lite license adds limits on kitchen printers and on
 * terminal type.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.Services.Impl;
public class PosForEditionDTOValidator : IPosForEditionDTOValidator
{
	/// <summary>
	/// Limit on kitchen printers under a Lite license; ValidateLiteRestrictions compares against a
	/// literal 1 rather than this constant.
	/// </summary>
	public const int MAX_KITCHEN_PRINTERS_IN_LITE = 1;

	private readonly IPosRepository posRepository;

	private readonly IWarehouseRepository warehouseRepository;

	private readonly IPosGroupRepository posGroupRepository;

	private readonly LicenseContainer licenseContainer;

	private readonly ISaleCenterRepository saleCenterRepository;

	public PosForEditionDTOValidator(IPosRepository posRepository, IWarehouseRepository warehouseRepository,
		IPosGroupRepository posGroupRepository, LicenseContainer licenseContainer, ISaleCenterRepository saleCenterRepository)
	{
		this.posRepository = posRepository;
		this.warehouseRepository = warehouseRepository;
		this.posGroupRepository = posGroupRepository;
		this.licenseContainer = licenseContainer;
		this.saleCenterRepository = saleCenterRepository;
	}

	/// <summary>
	/// Every check runs even after earlier ones fail, so a caller gets all messages at once. The
	/// call order decides only the order of the messages.
	/// </summary>
	public Notification Validate(PosForEditionDTO dto)
	{
		Notification notification = new Notification();
		ValidatePosSettings(notification, dto);
		ValidatePaymentOptions(notification, dto);
		ValidateTicketPrintSettings(notification, dto);
		ValidateBasicInvoicePrintSettings(notification, dto);
		ValidateStandardInvoicePrintSettings(notification, dto);
		ValidateDeliveryNotePrintSettings(notification, dto);
		ValidateKitchenPrintSettings(notification, dto);
		ValidateScaleConfiguration(notification, dto);
		ValidateActionDisplayProfile(notification, dto);
		ValidatePosGroup(notification, dto);
		ValidateAutoCloseSession(notification, dto);
		ValidateLiteRestrictions(notification, dto);
		ValidateMaster(notification, dto);
		ValidateSaleFlowSettings(notification, dto);
		ValidateScreenSaverConfiguration(notification, dto);
		return notification;
	}

	private void ValidateSaleFlowSettings(Notification notification, PosForEditionDTO dto)
	{
		// The check is skipped when no sale center is chosen (id 0) or no group is set;
		// ValidatePosGroup reports the missing group.
		if (dto.DefaultLocation.SaleCenterId == 0 || dto.Group == null)
		{
			return;
		}

		// Sale centers are matched by center name and location name, not by id. The location is
		// rejected if any match is limited to specific groups and none of them has the DTO's group
		// id.
		bool isLocationOfOtherGroup = saleCenterRepository.FindAll().Where((SaleCenter x) =>
			x.Name.Equals(dto.DefaultLocation.SaleCenterName) &&
			x.Locations.Any((SaleLocation l) => l.Name.Equals(dto.DefaultLocation.SaleLocationName))).Any((SaleCenter x) =>
			!x.ValidForAllPosGroups && x.ValidPosGroups.All((PosGroup g) => g.Id != dto.Group.Id));
		if (isLocationOfOtherGroup)
		{
			notification.AddMessage("DefaultLocation", Localize.Text(Res.Msg.MSG_CANNOT_SET_A_LOCATION_OF_OTHER_WORKPLACE));
		}
	}

	private void ValidateMaster(Notification notification, PosForEditionDTO dto)
	{
		PosBase posBase = posRepository.FindById(dto.Id);
		bool isDayOpened = posBase != null && posBase.IsDayOpened;
		// Zero means the stored terminal has no master now, either because it is new or because it
		// is not a slave.
		int currentMasterId = ((posBase != null && posBase.IsSlave) ? posBase.Master.Id : 0);
		// A terminal whose day is open cannot gain, lose or switch its master. For example, stored
		// master 4 against a form master of 0 is rejected.
		if (isDayOpened && currentMasterId != dto.Master.Id)
		{
			notification.AddMessage("Master", Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_MASTER_FOR_OPENED_POS, dto.Name));
		}

		// A master id of 0 means the terminal is standalone, so the remaining master rules do not
		// apply.
		if (dto.Master.Id == 0)
		{
			return;
		}

		PosBase master = posRepository.FindById(dto.Master.Id);
		// An open master is rejected only when it would be a new master; keeping the current open
		// master passes.
		if (master.IsDayOpened && master.Id != currentMasterId)
		{
			notification.AddMessage("Master", Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_MASTER_WITH_OPENED_MASTER_POS, master.Name));
		}

		// Only one level of master/slave is allowed, so a master must not be a slave itself.
		if (master.IsSlave)
		{
			notification.AddMessage("Master", Localize.Text(Res.Msg.MSG_INVALID_MASTER, master.Name, master.Master.Name));
		}

		if (dto.Group != null && master.Workplace.Id != dto.Group.WorkplaceId)
		{
			notification.AddMessage("Master", Localize.Text(Res.Msg.MSG_INVALID_MASTER_WORKPLACE, master.Name));
		}

		// Cash control and having a master cannot be combined.
		if (dto.UseCashControl)
		{
			notification.AddMessage("Master", Localize.Text(Res.Msg.MSG_CANNOT_USE_CASH_CONTROL_WITH_MASTER));
		}
	}

	private void ValidateLiteRestrictions(Notification notification, PosForEditionDTO dto)
	{
		if (licenseContainer.LicenseType != LicenseType.Lite)
		{
			return;
		}

		// A Lite license allows at most one kitchen printer, and only the plain POS type.
		if (dto.KitchenPrinters.Length > 1)
		{
			notification.AddMessage("KitchenPrinters", Localize.Text(Res.Msg.MSG_INVALID_KITCHEN_PRINTERS_IN_LITE));
		}

		if (dto.Type != PosType.POS)
		{
			notification.AddMessage("Type", Localize.Text(Res.Msg.MSG_INVALID_POS_TYPE_IN_LITE, dto.Type.GetDescription()));
		}
	}

	private void ValidateAutoCloseSession(Notification notification, PosForEditionDTO dto)
	{
		if (dto.Type != PosType.POS)
		{
			return;
		}

		// Auto-close applies only to the POS type and needs a timeout of at least one second when
		// it is enabled.
		if (dto.EnableAutoCloseSession && dto.SecondsToAutoCloseSession < 1)
		{
			notification.AddMessage("SecondsToAutoCloseSession",
				Localize.Text(Res.Msg.MSG_SECONDS_TO_AUTOCLOSE_SESSION_MUST_BE_GREATER_THAN_ZERO));
		}
	}

	private void ValidatePosGroup(Notification notification, PosForEditionDTO dto)
	{
		// Without a group the later workplace and warehouse checks have nothing to compare
		// against, so the method returns after one message.
		if (dto.Group == null || dto.Group.Id == 0)
		{
			notification.AddMessage("Group", Localize.Text(Res.Msg.MSG_POS_MUST_HAVE_A_POS_GROUP));
			return;
		}

		// An existing terminal (non-zero id) may change group only within the same workplace. The
		// stored workplace is compared with the new group's workplace through object.Equals.
		if (dto.Id != 0)
		{
			Workplace workplace = posRepository.FindById(dto.Id).Group.Workplace;
			Workplace newGroupWorkplace = posGroupRepository.FindById(dto.Group.Id).Workplace;
			if (!object.Equals(workplace, newGroupWorkplace))
			{
				notification.AddMessage("Group", Localize.Text(Res.Msg.MSG_POS_CANNOT_CHANGE_WORKPLACE));
			}
		}

		// A chosen warehouse must accept the selected group; a warehouse id of 0 or less means
		// none is chosen.
		if (dto.Warehouse != null && dto.Warehouse.Id > 0)
		{
			CALVILIO.POS.Domain.Warehouse.Warehouse warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
			PosGroup posGroup = posGroupRepository.FindById(dto.Group.Id);
			if (!warehouse.IsValidForPosGroup(posGroup.Id))
			{
				notification.AddMessage("Group", Localize.Text(Res.Msg.MSG_POS_MUST_HAVE_A_VALID_POS_GROUP));
			}
		}
	}

	private void ValidateKitchenPrintSettings(Notification notification, PosForEditionDTO dto)
	{
		// Names are compared after ToLowerInvariant, so "Bar" and "bar" count as duplicates.
		if (dto.KitchenPrinters.GroupBy((KitchenPrinterForEditionDTO x) => x.Name.ToLowerInvariant()).Any((x) => x.Count() > 1))
		{
			notification.AddMessage("KitchenPrinters", Localize.Text(Res.Msg.MSG_POS_KITCHEN_PRINTER_NAMES_SHOULD_BE_DIFFERENT));
		}

		IList<SaleCenter> allSaleCenters = saleCenterRepository.FindAll();
		// Only printers restricted to particular sale centers are checked. The message names just
		// the first offending printer, even when several fail.
		KitchenPrinterForEditionDTO[] array = dto.KitchenPrinters.Where((KitchenPrinterForEditionDTO kp) =>
			!kp.ValidForAllSaleCenters && HasSomeSaleCenterInOtherWorkplace(kp, allSaleCenters, dto)).ToArray();
		if (array.Any())
		{
			notification.AddMessage("KitchenPrinters",
				Localize.Text(Res.Msg.MSG_POS_KITCHEN_PRINTER_IS_BEEN_USED_FOR_SOME_SALE_CENTER, array.First().Name));
		}
	}

	/// <summary>
	/// Returns true when any sale center listed on the printer is limited to groups and at least
	/// one of those groups lies in a workplace other than the DTO group's. Example: a center valid
	/// for groups in workplaces 1 and 2, with a DTO group in workplace 1, returns true. Without a
	/// group the result is false.
	/// </summary>
	private static bool HasSomeSaleCenterInOtherWorkplace(KitchenPrinterForEditionDTO printer, IEnumerable<SaleCenter> allSaleCenters, PosForEditionDTO dto)
	{
		if (dto.Group == null)
		{
			return false;
		}

		return (from sc in allSaleCenters.Where((SaleCenter sc) => printer.ValidSaleCenters.Any((SaleCenterInListDTO vsc) => vsc.Id == sc.Id)).ToArray()
				select sc).Any((SaleCenter sc) => !sc.ValidForAllPosGroups &&
		                                  sc.ValidPosGroups.Any((PosGroup vpg) => vpg.Workplace.Id != dto.Group.WorkplaceId));
	}

	private void ValidatePosSettings(Notification notification, PosForEditionDTO dto)
	{
		IList<PosBase> list = posRepository.FindAll();
		// Blank or whitespace-only names are rejected. Otherwise the trimmed name is compared
		// case-insensitively with every stored name except the terminal's own id, so " Bar"
		// clashes with a stored "bar".
		if (string.IsNullOrEmpty(dto.Name.Trim()))
		{
			notification.AddMessage("Name", Localize.Text(Res.Msg.MSG_POS_NAME_SHOULD_NOT_BE_EMPTY));
		}
		else if (list.Any((PosBase p) => p.Name.ToLower() == dto.Name.Trim().ToLower() && dto.Id != p.Id))
		{
			notification.AddMessage("Name", Localize.Text(Res.Msg.MSG_POS_NAME_SHOULD_BE_UNIQUE));
		}
	}

	private void ValidatePaymentOptions(Notification notification, PosForEditionDTO dto)
	{
		int maxDefaultInitialAmount = 999999999;
		IList<PosBase> source = posRepository.FindAll();
		// Turning cash off is rejected when no other stored terminal allows cash, which keeps at
		// least one cash terminal in the system. The terminal's own stored record is excluded by
		// id.
		if (!dto.AllowCashTransactions && source.Where((PosBase x) => x.Id != dto.Id).Count((PosBase x) => x.AllowCashTransactions) == 0)
		{
			notification.AddMessage("AllowCashTransactions", Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_POST_MUST_ALLOW_CASH_TRANSACTIONS));
		}

		// A cash-drawer printer is required only for POS-type terminals that take cash. A coupon
		// printer is required for every type.
		if (dto.CashdrawerPrinterName.IsNullOrWhiteSpace() && dto.Type == PosType.POS && dto.AllowCashTransactions)
		{
			notification.AddMessage("CashdrawerPrinterName", Localize.Text(Res.Msg.MSG_CASH_DRAWER_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.CouponPrinterName.IsNullOrWhiteSpace())
		{
			notification.AddMessage("CouponPrinterName", Localize.Text(Res.Msg.MSG_COUPON_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.Type == PosType.POS && dto.UseCashControl && (dto.CashControlSettingsFile == null || dto.CashControlSettingsFile.Id == 0))
		{
			notification.AddMessage("CashControlSettingsFile", Localize.Text(Res.Msg.MSG_CASH_CONTROL_SETTINGS_FILE_CANNOT_BE_NULL));
		}

		if (dto.UseCardProcessor && (dto.CardProcessorSettingsFile == null || dto.CardProcessorSettingsFile.Id == 0))
		{
			notification.AddMessage("CardProcessorSettingsFile", Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_SETTINGS_FILE_CANNOT_BE_NULL));
		}

		// Cash control depends on cash transactions being allowed.
		if (dto.UseCashControl && !dto.AllowCashTransactions)
		{
			notification.AddMessage("UseCashControl", Localize.Text(Res.Msg.MSG_USE_CASH_CONTROL_MUST_ALLOW_CASH_TRANSACTIONS));
		}

		decimal? defaultInitialAmount = dto.DefaultInitialAmount;
		// A null amount is accepted. The nine-digit cap rejects 1,000,000,000 and accepts
		// 999,999,999.
		if (defaultInitialAmount.GetValueOrDefault() > maxDefaultInitialAmount && defaultInitialAmount.HasValue)
		{
			notification.AddMessage("DefaultInitialAmount", Localize.Text(Res.Msg.MSG_DEFAULT_INITIAL_AMOUNT_MUST_HAVE_AT_MOST_9_DIGITS));
		}
	}

	private void ValidateStandardInvoicePrintSettings(Notification notification, PosForEditionDTO dto)
	{
		if (dto.StandardInvoicePrinterName.IsNullOrWhiteSpace())
		{
			notification.AddMessage("StandardInvoicePrinterName", Localize.Text(Res.Msg.MSG_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.StandardInvoiceTemplate == null || dto.StandardInvoiceTemplate.Id == 0)
		{
			notification.AddMessage("StandardInvoiceTemplate", Localize.Text(Res.Msg.MSG_POS_INVOICE_TEMPLATE_SHOULD_NOT_BE_EMPTY));
		}

		ValidateNumberOfCopies(notification, "StandardInvoice", dto.StandardInvoiceDefaultWhenPrint, dto.StandardInvoiceNumberOfCopies);
	}

	private void ValidateBasicInvoicePrintSettings(Notification notification, PosForEditionDTO dto)
	{
		if (dto.BasicInvoicePrinterName.IsNullOrWhiteSpace())
		{
			notification.AddMessage("BasicInvoicePrinterName", Localize.Text(Res.Msg.MSG_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.BasicInvoiceTemplate == null || dto.BasicInvoiceTemplate.Id == 0)
		{
			notification.AddMessage("BasicInvoiceTemplate", Localize.Text(Res.Msg.MSG_POS_BASIC_INVOICE_TEMPLATE_SHOULD_NOT_BE_EMPTY));
		}

		ValidateNumberOfCopies(notification, "BasicInvoice", dto.BasicInvoiceDefaultWhenPrint, dto.BasicInvoiceNumberOfCopies);
	}

	private void ValidateDeliveryNotePrintSettings(Notification notification, PosForEditionDTO dto)
	{
		// For non-POS types the printer name and copy count are not checked. A null template is
		// reported for every type, but a template id of 0 is reported only for the POS type.
		if (dto.DeliveryNotePrinterName.IsNullOrWhiteSpace() && dto.Type == PosType.POS)
		{
			notification.AddMessage("DeliveryNotePrinterName", Localize.Text(Res.Msg.MSG_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.DeliveryNoteTemplate == null || (dto.DeliveryNoteTemplate.Id == 0 && dto.Type == PosType.POS))
		{
			notification.AddMessage("DeliveryNoteTemplate", Localize.Text(Res.Msg.MSG_POS_DELIVERYNOTE_TEMPLATE_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.Type == PosType.POS)
		{
			ValidateNumberOfCopies(notification, "DeliveryNote", dto.DeliveryNoteDefaultWhenPrint, dto.DeliveryNoteNumberOfCopies);
		}
	}

	private void ValidateTicketPrintSettings(Notification notification, PosForEditionDTO dto)
	{
		if (dto.TicketPrinterName.IsNullOrWhiteSpace())
		{
			notification.AddMessage("TicketPrinterName", Localize.Text(Res.Msg.MSG_PRINTER_NAME_SHOULD_NOT_BE_EMPTY));
		}

		if (dto.TicketTemplate == null || dto.TicketTemplate.Id == 0)
		{
			notification.AddMessage("TicketTemplate", Localize.Text(Res.Msg.MSG_POS_TICKET_TEMPLATE_SHOULD_NOT_BE_EMPTY));
		}

		ValidateNumberOfCopies(notification, "Ticket", dto.TicketDefaultWhenPrint, dto.TicketNumberOfCopies);
	}

	private void ValidateActionDisplayProfile(Notification notification, PosForEditionDTO dto)
	{
		// The missing-profile and type-mismatch messages can both appear for one profile, for
		// example one with id 0 and a different type.
		if (dto.ActionDisplayProfile == null || dto.ActionDisplayProfile.Id == 0)
		{
			notification.AddMessage("ActionDisplayProfile", Localize.Text(Res.Msg.MSG_POS_MUST_HAVE_AN_ACTION_DISPLAY_PROFILE));
		}

		if (dto.ActionDisplayProfile != null && dto.ActionDisplayProfile.Type != dto.Type)
		{
			notification.AddMessage("ActionDisplayProfile", Localize.Text(Res.Msg.MSG_POS_MUST_HAVE_AN_ACTION_DISPLAY_PROFILE_OF_THE_SAME_TYPE));
		}
	}

	private void ValidateScaleConfiguration(Notification notification, PosForEditionDTO dto)
	{
		// With a serial customer display and an enabled scale on the same port name, both port
		// fields are flagged. Each message names the shared port and the other device.
		if (dto.ScaleConfiguration.ScaleEnabled && dto.CustomerDisplayConfiguration.DisplayType == CustomerDisplayType.Serie
		    && dto.CustomerDisplayConfiguration.PortConfig.PortName == dto.ScaleConfiguration.PortConfig.PortName)
		{
			notification.AddMessage("CustomerDisplayConfiguration.PortConfig", Localize.Text(Res.Msg.MSG_PORT_ALREADY_ASSIGNED_TO_DISPLAY, dto.CustomerDisplayConfiguration.PortConfig.PortName, "la báscula"));
			notification.AddMessage("ScaleConfiguration.PortConfig", Localize.Text(Res.Msg.MSG_PORT_ALREADY_ASSIGNED_TO_SCALE, dto.CustomerDisplayConfiguration.PortConfig.PortName, "el visor"));
		}
	}

	private void ValidateNumberOfCopies(Notification notification, string propertyPrefix, string whenPrint, int numberOfCopies)
	{
		// The setting arrives as a string and is converted to WhenPrint. When printing is Never,
		// the copy count is ignored.
		if (whenPrint.ToEnum<WhenPrint>() == WhenPrint.Never)
		{
			return;
		}

		// Any other print mode needs at least one copy, so 0 or a negative count is flagged under
		// the prefix plus "NumberOfCopies", for example "TicketNumberOfCopies".
		if (numberOfCopies < 1)
		{
			notification.AddMessage(propertyPrefix + "NumberOfCopies",
				Localize.Text(Res.Msg.MSG_POS_NUMBER_OF_COPIES_MUST_BE_GREATER_THAN_ONE));
		}
	}

	private void ValidateScreenSaverConfiguration(Notification notification, PosForEditionDTO dto)
	{
		POS.Bus.Sales.Restaurant.DTOs.CustomerDisplayConfigurationDTO customerDisplayConfiguration = dto.CustomerDisplayConfiguration;
		// Screen-saver settings are checked only for a serial display with the screen saver turned
		// on.
		if (customerDisplayConfiguration.DisplayType == CustomerDisplayType.Serie && customerDisplayConfiguration.ShowScreenSaver)
		{
			if (customerDisplayConfiguration.ScreenSaverWaitTimeInSeconds <= 0)
			{
				notification.AddMessage("CustomerDisplayConfiguration.ScreenSaverWaitTimeInSeconds", Localize.Text(Res.Msg.MSG_POS_SCREEN_SAVER_WAIT_TIME_MUST_BE_GREATER_THAN_ZERO));
			}

			// A database-image screen saver needs image bytes of non-zero length.
			if (customerDisplayConfiguration.ScreenSaverType == ScreenSaverType.DBImage
			    && customerDisplayConfiguration.ScreenSaverImageContent.Length == 0)
			{
				notification.AddMessage("CustomerDisplayConfiguration.ScreenSaverImageContent",
					Localize.Text(Res.Msg.MSG_POS_SCREEN_SAVER_IMAGE_CONTENT_SHOULD_NOT_BE_EMPTY));
			}

			// URL-based screen savers compare the URL with string.Empty, so only a zero-length URL
			// is flagged.
			if ((customerDisplayConfiguration.ScreenSaverType == ScreenSaverType.ImageURL
			     || customerDisplayConfiguration.ScreenSaverType == ScreenSaverType.VideoURL)
			    && customerDisplayConfiguration.ScreenSaverUrl == string.Empty)
			{
				notification.AddMessage("CustomerDisplayConfiguration.ScreenSaverUrl",
					Localize.Text(Res.Msg.MSG_POS_SCREEN_SAVER_URL_SHOULD_NOT_BE_EMPTY));
			}
		}
	}
}
