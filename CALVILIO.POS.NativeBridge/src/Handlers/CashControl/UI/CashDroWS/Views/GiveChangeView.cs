/*
 * A popup dialog where the operator chooses how many of each euro coin and note to hand out as
 * change for a fixed amount, with the drawer stock shown beside each input. ConfigureView ties
 * fourteen quantity boxes, a running total, the stock labels and the amount to a ChangeModel
 * through a ScreenBinder, and registers this view as that binder's validator. Typing or pressing a
 * denomination button copies screen values into the model and rebinds, so the total follows each
 * edit. The updating flag keeps those rebinds from feeding back into the change handler. After the
 * dialog closes with OK, callers read the chosen quantities through GetChangeValues.
 */
using System.Collections.Generic;
using CALVILIO.Common.Validation;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

public partial class GiveChangeView : PopupForm, IValidator<ChangeModel> {
	/// <summary>
	/// Created only in ConfigureView, which only the two-argument constructor reaches; every
	/// handler below goes through it.
	/// </summary>
	private ScreenBinder<ChangeModel> binder;

	/// <summary>
	/// Re-entrancy guard. It is true while this view writes values into its own text boxes, so
	/// HandleQuantityChanged ignores the TextChanged events those writes raise.
	/// </summary>
	private bool updating = false;
	/// <summary>
	/// Assigned only in the two-argument constructor and handed to the binder, which uses it to
	/// report validation messages.
	/// </summary>
	private readonly IErrorProvider errorProvider;

	/// <summary>
	/// Builds the designer controls and then sets the OK, Cancel and Clear button styles again.
	/// </summary>
	public GiveChangeView() {
		InitializeComponent();
		this.btnOK.Style = ButtonStyle.Secondary;
		this.btnCancel.Style = ButtonStyle.Secondary;
        this.btnClear.Style = ButtonStyle.Danger;
	}

	/// <summary>
	/// Chains to the parameterless constructor first so the controls exist before binding. The
	/// error provider must be set before ConfigureView, because the binder is built with it.
	/// </summary>
	public GiveChangeView(CurrencyLevel[] levels, decimal amountToChange) : this() {
		this.errorProvider = new DefaultErrorProvider();
		this.ConfigureView(levels, amountToChange);
	}

	/// <summary>
	/// The order matters: bindings, events, images and texts are set up first, and the model is
	/// bound last. That way the first population already runs with the guard set.
	/// </summary>
	private void ConfigureView(CurrencyLevel[] levels, decimal amountToChange) {
		this.binder = new ScreenBinder<ChangeModel>(this.errorProvider);
		// Quantity properties map to the numeric boxes, which UpdateModel reads back. Read-only
		// values are formatted for display: a total of 12.5 shows "12.50 €", a drawer stock of 3
		// shows "(3)", and the amount uses the current culture's currency format.
		Configure.The(this.binder)
			.And.BindProperty(nameof(ChangeModel.ChangeQty200)).To(this.ntxt200)
			.And.BindProperty(nameof(ChangeModel.ChangeQty100)).To(this.ntxt100)
			.And.BindProperty(nameof(ChangeModel.ChangeQty50)).To(this.ntxt50)
			.And.BindProperty(nameof(ChangeModel.ChangeQty20)).To(this.ntxt20)
			.And.BindProperty(nameof(ChangeModel.ChangeQty10)).To(this.ntxt10)
			.And.BindProperty(nameof(ChangeModel.ChangeQty5)).To(this.ntxt5)
			.And.BindProperty(nameof(ChangeModel.ChangeQty2)).To(this.ntxt2)
			.And.BindProperty(nameof(ChangeModel.ChangeQty1)).To(this.ntxt1)
			.And.BindProperty(nameof(ChangeModel.ChangeQty050)).To(this.ntxt050)
			.And.BindProperty(nameof(ChangeModel.ChangeQty020)).To(this.ntxt020)
			.And.BindProperty(nameof(ChangeModel.ChangeQty010)).To(this.ntxt010)
			.And.BindProperty(nameof(ChangeModel.ChangeQty005)).To(this.ntxt005)
			.And.BindProperty(nameof(ChangeModel.ChangeQty002)).To(this.ntxt002)
			.And.BindProperty(nameof(ChangeModel.ChangeQty001)).To(this.ntxt001)
			.And.BindProperty(nameof(ChangeModel.TotalChangeAmount)).To(this.lblTotal).FormatWith(x => $"{x:F2} €")
			.And.BindProperty(x => x.ChangeDrawer001).To(this.lbl1CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer002).To(this.lbl2CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer005).To(this.lbl5CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer010).To(this.lbl10CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer020).To(this.lbl20CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer050).To(this.lbl50CentQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer1).To(this.lbl1EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer2).To(this.lbl2EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer5).To(this.lbl5EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer10).To(this.lbl10EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer20).To(this.lbl20EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer50).To(this.lbl50EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer100).To(this.lbl100EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.ChangeDrawer200).To(this.lbl200EuroQuantity).FormatWith(x => $"({x})")
			.And.BindProperty(x => x.AmountToChange).To(this.lblAmount).FormatWith(x => $"{x:c}")
			.And.ValidateWith(this);

        // Every quantity box feeds the same handler. Each denomination button passes its model
        // property name as a string, so renaming a ChangeModel property must keep these nameof
        // references in step.
        Configure.TheScreen()
			.And.On(this.btnOK).Click.Do(this.GiveChange)
			.And.On(this.btnCancel).Click.Do(this.Cancel)
			.And.On(this.btnClear).Click.Do(this.Clear)

            .And.On(this.ntxt001).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt002).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt005).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt010).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt020).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt050).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt1).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt2).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt5).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt10).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt20).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt50).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt100).TextChanged.Do(this.HandleQuantityChanged)
            .And.On(this.ntxt200).TextChanged.Do(this.HandleQuantityChanged)

			.And.On(this.btn200).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty200)))
			.And.On(this.btn100).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty100)))
			.And.On(this.btn50).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty50)))
			.And.On(this.btn20).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty20)))
			.And.On(this.btn10).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty10)))
			.And.On(this.btn5).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty5)))
			.And.On(this.btn2).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty2)))
			.And.On(this.btn1).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty1)))
			.And.On(this.btn050).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty050)))
			.And.On(this.btn020).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty020)))
			.And.On(this.btn010).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty010)))
			.And.On(this.btn005).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty005)))
			.And.On(this.btn002).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty002)))
			.And.On(this.btn001).Click.Do(() => this.IncrementDecimalProperty(nameof(ChangeModel.ChangeQty001)));

		Configure.TheScreen()
			.And.The(this.btn200).HasImage(SkinManager.CurrentSkin.Icons.EuroNote200_66)
			.And.The(this.btn100).HasImage(SkinManager.CurrentSkin.Icons.EuroNote100_66)
			.And.The(this.btn50).HasImage(SkinManager.CurrentSkin.Icons.EuroNote50_66)
			.And.The(this.btn20).HasImage(SkinManager.CurrentSkin.Icons.EuroNote20_66)
			.And.The(this.btn10).HasImage(SkinManager.CurrentSkin.Icons.EuroNote10_66)
			.And.The(this.btn5).HasImage(SkinManager.CurrentSkin.Icons.EuroNote5_66)
			.And.The(this.btn2).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin200_66)
			.And.The(this.btn1).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin100_66)
			.And.The(this.btn050).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin050_66)
			.And.The(this.btn020).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin020_66)
			.And.The(this.btn010).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin010_66)
			.And.The(this.btn005).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin005_66)
			.And.The(this.btn002).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin002_66)
			.And.The(this.btn001).HasImage(SkinManager.CurrentSkin.Icons.EuroCoin001_66)

			.And.The(this.btnOK).HasImage(SkinManager.CurrentSkin.Icons.OK)
			.And.The(this.btnCancel).HasImage(SkinManager.CurrentSkin.Icons.Cancel)
            .And.The(this.btnClear).HasImage(SkinManager.CurrentSkin.Icons.Clear16);

        this.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW);
		this.lblInfo.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_DENOMINATIONS_INFO_LBL);
		this.lblQuantityToChange.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_QUANTITY_TO_CHANGE_LBL);

		// Lets the on-screen keypad type into this form's NumericTextBox controls.
		this.amountKeyPadControl.UseInputControlsFrom(this, typeof(NumericTextBox));
		// The model gets the currency levels and the target amount. BindTo sets the guard, so
		// filling the boxes does not trigger HandleQuantityChanged.
		this.BindTo(new ChangeModel(levels, amountToChange));
    }

	/// <summary>
	/// Reads every box into the model and then rebinds, so derived values such as the total
	/// refresh. The guard stays set through both calls, so the TextChanged events the rebind raises
	/// return at once.
	/// </summary>
	private void HandleQuantityChanged() {
		if (!this.updating) {
			this.updating = true;
            this.binder.UpdateModel();
            this.binder.ReBind();
			this.updating = false;
        }
	}

    /// <summary>
    /// Resets the model through its own Reset and redraws the screen without reading the boxes
    /// first, so typed values are discarded rather than kept.
    /// </summary>
    private void Clear() {
		this.binder.GetModel().Reset();
        this.Rebind();
    }

    /// <summary>
    /// Redraws the screen from the model with the guard set, so the redraw does not re-read the
    /// boxes.
    /// </summary>
    private void Rebind() {
		this.updating = true;
        this.binder.ReBind();
		this.updating = false;
    }

    private void BindTo(ChangeModel model) {
		this.updating = true;
        this.binder.BindTo(model);
		this.updating = false;
    }

	/// <summary>
	/// Sets the dialog result only when UpdateModel reports success; otherwise the dialog stays
	/// open and the binder's messages show the problem.
	/// </summary>
	private void GiveChange() {
		if (this.binder.UpdateModel()) {
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}

	/// <summary>
	/// Returns each denomination with its chosen quantity, taken from the model's current state. It
	/// is meant to be read after the dialog closes with OK.
	/// </summary>
	public IEnumerable<(decimal currencyLevel, int quantity)> GetChangeValues() {
		return this.binder.GetModel().GetChangeValues();
	}

	private void Cancel() {
		this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
	}

    /// <summary>
    /// Reads the screen into the model first, so a quantity typed but not yet stored is not
    /// overwritten when Rebind redraws the boxes. UpdateModel's result is ignored, so the increment
    /// happens even when validation fails. The property is looked up by name and cast to int, so it
    /// must be an int. For example, ChangeQty20 at 2 becomes 3 and its box shows 3.
    /// </summary>
    private void IncrementDecimalProperty(string propertyName) {
        this.binder.UpdateModel();
        var property = typeof(ChangeModel).GetProperty(propertyName);
        var currentValue = (int)property.GetValue(this.binder.GetModel());
        currentValue++;
        property.SetValue(this.binder.GetModel(), currentValue);

        this.Rebind();
    }

	/// <summary>
	/// The checks run in order. The first three stop at the first failure and report against
	/// AmountToChange. The per-denomination stock checks after them all run and add their messages
	/// together.
	/// </summary>
	public Notification Validate(ChangeModel entity) {
		var notification = new Notification();

		// If DecimalDigits is 2, an amount of 10.005 has 3 decimal places and is rejected before
		// any other check.
		if(entity.AmountToChange.DecimalPlaces() > Currency.DecimalDigits) {
			notification.AddMessage(nameof(entity.AmountToChange), Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_DECIMAL_PLACES_LBL, Currency.DecimalDigits));
			return notification;
		}

		// A zero amount is rejected before the totals are compared, so choosing no coins for a
		// zero amount never passes as an exact match.
		if (entity.AmountToChange == decimal.Zero) {
			notification.AddMessage(nameof(entity.AmountToChange), Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_AMOUNT_TO_CHANGE_MUST_BET_GREATER_THAN_ZERO_LBL));
			return notification;
		}

        // For an amount of 20 with one 10 € note and one 5 € note chosen, the total is 15. The
        // message includes both values, and the stock checks are skipped.
        if (entity.TotalChangeAmount != entity.AmountToChange) {
            notification.AddMessage(nameof(entity.AmountToChange), Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_AMOUNT_TO_CHANGE_MUST_BE_EQUAL_TO_REQUIRED_AMOUNT_LBL, entity.AmountToChange, entity.TotalChangeAmount));
            return notification;
        }

		// Each chosen quantity is compared with the drawer stock of that denomination. Every one
		// that exceeds its stock gets its own message, keyed to its own property.
		if (entity.ChangeQty001 > entity.ChangeDrawer001) {
			notification.AddMessage(nameof(entity.ChangeQty001), "No hay suficiente cambio disponible");
		}
        if (entity.ChangeQty002 > entity.ChangeDrawer002) {
            notification.AddMessage(nameof(entity.ChangeQty002), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty005 > entity.ChangeDrawer005) {
            notification.AddMessage(nameof(entity.ChangeQty005), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty010 > entity.ChangeDrawer010) {
            notification.AddMessage(nameof(entity.ChangeQty010), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty020 > entity.ChangeDrawer020) {
            notification.AddMessage(nameof(entity.ChangeQty020), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty050 > entity.ChangeDrawer050) {
            notification.AddMessage(nameof(entity.ChangeQty050), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty1 > entity.ChangeDrawer1) {
            notification.AddMessage(nameof(entity.ChangeQty1), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty2 > entity.ChangeDrawer2) {
            notification.AddMessage(nameof(entity.ChangeQty2), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty5 > entity.ChangeDrawer5) {
            notification.AddMessage(nameof(entity.ChangeQty5), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty10 > entity.ChangeDrawer10) {
            notification.AddMessage(nameof(entity.ChangeQty10), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty20 > entity.ChangeDrawer20) {
            notification.AddMessage(nameof(entity.ChangeQty20), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty50 > entity.ChangeDrawer50) {
            notification.AddMessage(nameof(entity.ChangeQty50), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty100 > entity.ChangeDrawer100) {
            notification.AddMessage(nameof(entity.ChangeQty100), "No hay suficiente cambio disponible");
        }
        if (entity.ChangeQty200 > entity.ChangeDrawer200) {
            notification.AddMessage(nameof(entity.ChangeQty200), "No hay suficiente cambio disponible");
        }

        // The notification comes back with no messages only when every check passed.
        return notification;
    }
}
