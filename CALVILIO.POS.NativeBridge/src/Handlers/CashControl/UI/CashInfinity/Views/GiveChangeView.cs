/*
 * Lets a cashier pick how many of each of the fourteen euro coins and notes to hand out as change,
 * either by typing counts or by tapping a denomination button that adds one. A ScreenBinder ties
 * the ChangeModel counts to the text boxes and the drawer stock, total and amount to labels. It
 * uses this class as the validator, so Validate decides whether OK is accepted. The updating flag
 * is shared by HandleQuantityChanged, Rebind and BindTo and keeps the binder's own text writes
 * from being read back into the model. Only the constructor that takes statuses and an amount
 * produces a working screen. A valid OK raises OnGiveChange and Cancel raises OnCancel, both
 * through the base view's InTryCatch.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Cashier screen for choosing how many of each euro coin and note to hand out, from 1 cent to
    /// 200 euro. The total must match the amount to change, and no count may exceed what the drawer
    /// holds.
    /// </summary>
    public class GiveChangeView : CashInfinityView, IValidator<ChangeModel>
    {
        /// <summary>
        /// Created in ConfigureView. Every handler below dereferences it, so it must be set before
        /// any button or text box event can fire.
        /// </summary>
        private ScreenBinder<ChangeModel> binder;

        /// <summary>
        /// Set while the binder is writing into the text boxes. Those writes raise TextChanged, and
        /// the flag keeps HandleQuantityChanged from feeding them back into the model.
        /// </summary>
        private bool updating;

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action OnCancel = delegate { };

        /// <summary>
        /// Raised with the amount to change and the model's Denominations, and only after the
        /// binder has accepted the model.
        /// </summary>
        public event Action<decimal, Denomination[]> OnGiveChange = delegate { };

        /// <summary>
        /// Readonly, so it can only be assigned in a constructor. The parameterless constructor
        /// leaves it null.
        /// </summary>
        private readonly IErrorProvider errorProvider;

        /// <summary>
        /// This constructor only builds the controls. The binder, the error provider and the
        /// bindings come from the other constructor, so a view made with this one alone has a null
        /// binder.
        /// </summary>
        public GiveChangeView()
        {
            // Creates every control field. The style lines below would hit null buttons if they
            // ran before this call.
            InitializeComponent();

            // The designer code already gives btnOK and btnCancel Emphesized and btnClear Basic,
            // so these three lines restate those values after InitializeComponent.
            btnOK.Style = ButtonStyle.Emphesized;
            btnCancel.Style = ButtonStyle.Emphesized;
            btnClear.Style = ButtonStyle.Basic;
        }

        /// <summary>
        /// Both arguments go unchanged into the ChangeModel constructor at the end of
        /// ConfigureView. This view does not read them in any other place.
        /// </summary>
        public GiveChangeView(DenominationStatus[] statuses, decimal amountToChange) : this()
        {
            // Must come before ConfigureView, because the binder is constructed with this
            // provider. Swapping the two lines would hand the binder a null provider.
            this.errorProvider = new DefaultErrorProvider();
            // Runs after the chained parameterless constructor, so every control already exists
            // when the bindings and handlers are attached.
            this.ConfigureView(statuses, amountToChange);
        }

        /// <summary>
        /// Order matters here. Properties are bound and validation is attached first, then the
        /// event handlers and images are set, and the model is bound last. The text writes from
        /// that final bind then meet a fully wired screen.
        /// </summary>
        private void ConfigureView(DenominationStatus[] statuses, decimal amountToChange)
        {
            // A new binder is made on each call and replaces any earlier one in the field.
            this.binder = new ScreenBinder<ChangeModel>(this.errorProvider);

            // The string property names must match ChangeModel exactly, because nothing checks
            // them at compile time. The lambda bindings for the drawer counts and AmountToChange
            // are checked.
            Configure.The(this.binder)
                .And.BindProperty("ChangeQty200").To(this.ntxt200)
                .And.BindProperty("ChangeQty100").To(this.ntxt100)
                .And.BindProperty("ChangeQty50").To(this.ntxt50)
                .And.BindProperty("ChangeQty20").To(this.ntxt20)
                .And.BindProperty("ChangeQty10").To(this.ntxt10)
                .And.BindProperty("ChangeQty5").To(this.ntxt5)
                .And.BindProperty("ChangeQty2").To(this.ntxt2)
                .And.BindProperty("ChangeQty1").To(this.ntxt1)
                .And.BindProperty("ChangeQty050").To(this.ntxt050)
                .And.BindProperty("ChangeQty020").To(this.ntxt020)
                .And.BindProperty("ChangeQty010").To(this.ntxt010)
                .And.BindProperty("ChangeQty005").To(this.ntxt005)
                .And.BindProperty("ChangeQty002").To(this.ntxt002)
                .And.BindProperty("ChangeQty001").To(this.ntxt001)
                .And.BindProperty("TotalChangeAmount").To(this.lblTotal).FormatWith(x => string.Format("{0:F2} €", x))

                .And.BindProperty(x => x.ChangeDrawer001).To(this.lbl1CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer002).To(this.lbl2CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer005).To(this.lbl5CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer010).To(this.lbl10CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer020).To(this.lbl20CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer050).To(this.lbl50CentQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer1).To(this.lbl1EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer2).To(this.lbl2EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer5).To(this.lbl5EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer10).To(this.lbl10EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer20).To(this.lbl20EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer50).To(this.lbl50EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer100).To(this.lbl100EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.ChangeDrawer200).To(this.lbl200EuroQuantity).FormatWith(x => string.Format("({0})", x))
                .And.BindProperty(x => x.AmountToChange).To(this.lblAmount).FormatWith(x => string.Format("{0:c}", x))
                .And.ValidateWith(this);

            // All fourteen boxes share one handler, and it reads every box back, not only the one
            // that changed. Each button lambda captures its own property name for
            // IncrementDecimalProperty.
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

                .And.On(this.btn200).Click.Do(() => this.IncrementDecimalProperty("ChangeQty200"))
                .And.On(this.btn100).Click.Do(() => this.IncrementDecimalProperty("ChangeQty100"))
                .And.On(this.btn50).Click.Do(() => this.IncrementDecimalProperty("ChangeQty50"))
                .And.On(this.btn20).Click.Do(() => this.IncrementDecimalProperty("ChangeQty20"))
                .And.On(this.btn10).Click.Do(() => this.IncrementDecimalProperty("ChangeQty10"))
                .And.On(this.btn5).Click.Do(() => this.IncrementDecimalProperty("ChangeQty5"))
                .And.On(this.btn2).Click.Do(() => this.IncrementDecimalProperty("ChangeQty2"))
                .And.On(this.btn1).Click.Do(() => this.IncrementDecimalProperty("ChangeQty1"))
                .And.On(this.btn050).Click.Do(() => this.IncrementDecimalProperty("ChangeQty050"))
                .And.On(this.btn020).Click.Do(() => this.IncrementDecimalProperty("ChangeQty020"))
                .And.On(this.btn010).Click.Do(() => this.IncrementDecimalProperty("ChangeQty010"))
                .And.On(this.btn005).Click.Do(() => this.IncrementDecimalProperty("ChangeQty005"))
                .And.On(this.btn002).Click.Do(() => this.IncrementDecimalProperty("ChangeQty002"))
                .And.On(this.btn001).Click.Do(() => this.IncrementDecimalProperty("ChangeQty001"));

            // The icons are taken from SkinManager.CurrentSkin at the moment the view is
            // configured. The three action buttons get icons here as well.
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

            // Sets the window icon of the base view, as ErrorView does with its own icon.
            this.Image = SkinManager.CurrentSkin.Icons.CashInfinity;

            // Replaces the designer title set in InitializeComponent. The same applies to the two
            // label texts below.
            this.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW);

            this.lblInfo.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_DENOMINATIONS_INFO_LBL);
            this.lblQuantityToChange.Text = Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_QUANTITY_TO_CHANGE_LBL);

            // The keypad writes into NumericTextBox controls of this form. Its key presses change
            // box text, which raises TextChanged and so goes through HandleQuantityChanged like
            // typed input.
            this.amountKeyPadControl.UseInputControlsFrom(this, typeof(CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox));

            // This goes through BindTo so that filling the boxes with the initial counts does not
            // start an update cycle.
            BindTo(new ChangeModel(statuses, amountToChange));
        }

        /// <summary>
        /// Reads every box into the model, then rebinds so the derived total follows each
        /// keystroke. Without the guard, ReBind rewriting the boxes would re-enter this method for
        /// each one.
        /// </summary>
        private void HandleQuantityChanged()
        {
            // While the flag is set, the TextChanged events raised by the binder's own writes do
            // nothing.
            if (!updating)
            {
                this.updating = true;
                // The result is ignored here. A rejected entry still lets the rebind below refresh
                // the total label.
                this.binder.UpdateModel();
                // Rewrites all bound controls, including lblTotal. Each box text write raises
                // TextChanged again and reaches the guard above.
                this.binder.ReBind();
                this.updating = false;
            }
        }

        /// <summary>
        /// Reset clears the cashier's counts in the model. The rebind then pushes the cleared
        /// values back into the boxes and the total.
        /// </summary>
        private void Clear()
        {
            // GetModel hands back the same instance the binder is bound to, so Reset acts on the
            // values the rebind will show.
            this.binder.GetModel().Reset();
            this.Rebind();
        }

        /// <summary>
        /// Same guard pattern as BindTo. It is used after the model was changed in code, by Clear
        /// and by IncrementDecimalProperty.
        /// </summary>
        private void Rebind()
        {
            this.updating = true;
            this.binder.ReBind();
            this.updating = false;
        }

        /// <summary>
        /// The flag is raised for the whole bind, so the TextChanged events from the initial text
        /// writes are ignored.
        /// </summary>
        private void BindTo(ChangeModel model)
        {
            // Raised before the binder touches any control, because BindTo writes every box at
            // once.
            this.updating = true;
            this.binder.BindTo(model);
            this.updating = false;
        }

        /// <summary>
        /// Nothing is raised unless UpdateModel succeeds. It runs the Validate rules below, so a
        /// mismatched total or a count above drawer stock stops here.
        /// </summary>
        private void GiveChange()
        {
            // The binder runs Validate here. It returns false while the total differs from the
            // amount or any count exceeds its drawer stock, and the screen then stays open for
            // correction.
            if (this.binder.UpdateModel())
            {
                // The model and its Denominations are read before the button is disabled, so the
                // handler gets the validated values.
                var model = this.binder.GetModel();
                // Taken from the model, not built in this view. The view only forwards it.
                var denominations = model.Denominations;

                // Disabled before raising, so a second tap while the handler runs cannot raise
                // OnGiveChange twice.
                this.btnOK.Enabled = false;
                // AmountToChange and TotalChangeAmount are equal at this point, because validation
                // rejected any mismatch. For example, an amount of 7.50 is passed as 7.50. Nothing
                // in this file enables btnOK again after it is disabled.
                InTryCatch(() => this.OnGiveChange(model.AmountToChange, denominations));
            }
        }

        /// <summary>
        /// No validation runs here. OnCancel is raised whatever counts the boxes hold.
        /// </summary>
        private void Cancel()
        {
            // Disabled before raising, so a second tap cannot raise OnCancel twice.
            this.btnCancel.Enabled = false;
            // The subscriber decides what follows. This view does not close itself.
            InTryCatch(() => this.OnCancel());
        }

        /// <summary>
        /// Each tap on a coin or note image adds one to its count. propertyName must name an int
        /// property of ChangeModel. If it does not, GetProperty returns null or the cast throws.
        /// </summary>
        private void IncrementDecimalProperty(string propertyName)
        {
            // Pulls in anything typed into the boxes first, so the rebind below does not overwrite
            // typed counts with stale model values.
            this.binder.UpdateModel();
            // Lookup is by exact, case-sensitive name on public instance properties.
            var prop = typeof(ChangeModel).GetProperty(propertyName);
            // Reads from the bound model, which UpdateModel has just refreshed from the boxes.
            var value = (int)prop.GetValue(this.binder.GetModel(), null);
            // There is no upper limit here. A count above drawer stock is only reported when OK
            // runs Validate. In the default unchecked context, an increment past int.MaxValue
            // wraps to int.MinValue.
            value++;
            // The new value reaches the screen only through the rebind on the next line.
            prop.SetValue(this.binder.GetModel(), value, null);
            // Rebind, not HandleQuantityChanged, so the model is not read back from the boxes
            // again before they show the incremented count.
            this.Rebind();
        }

        #region IValidator<ChangeModel> Members

        /// <summary>
        /// The checks run in order, and the first three each return at once with a single message.
        /// For example, with two currency digits, an amount of 12.345 fails the first check and
        /// nothing after it is checked.
        /// </summary>
        public Notification Validate(ChangeModel entity)
        {
            // The same notification is returned on every path. Messages are added to it by key.
            Notification notification = new Notification();

            // DecimalPlaces comes from the extensions namespace. With two currency digits, 12.34
            // passes and 12.345 stops here.
            if (entity.AmountToChange.DecimalPlaces() > Currency.DecimalDigits)
            {
                // Currency.DecimalDigits is passed as the format argument, so the message states
                // the allowed number of places.
                notification.AddMessage("AmountToChange", Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_DECIMAL_PLACES_LBL, Currency.DecimalDigits));

                return notification;
            }

            // Compares the decimal value, so 0, 0.0 and 0.00 all count as zero and stop here.
            if (entity.AmountToChange == 0)
            {
                notification.AddMessage("AmountToChange", Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_AMOUNT_TO_CHANGE_MUST_BET_GREATER_THAN_ZERO_LBL));

                return notification;
            }

            // Decimal equality ignores trailing zeros, so 7.5 and 7.50 match. For an amount of
            // 7.50, one 5 € note and one 2 € coin give 7.00 and are rejected. Adding one 50 ct.
            // coin makes 7.50, which passes.
            if (entity.TotalChangeAmount != entity.AmountToChange)
            {
                // Keyed to AmountToChange, which is bound to lblAmount, so this message is tied to
                // the amount label rather than to a quantity box.
                notification.AddMessage("AmountToChange", Localize.Text(Res.Web.CASHINFINITY_GIVE_CHANGE_VIEW_AMOUNT_TO_CHANGE_MUST_BE_EQUAL_TO_REQUIRED_AMOUNT_LBL, entity.AmountToChange, entity.TotalChangeAmount));

                // Stock is not checked while the totals differ, so an over-stock count shows no
                // message until the total matches.
                return notification;
            }

            // Stock checks run only once the total matches. Unlike the checks above, they do not
            // return early, so every short denomination gets its own message. Each message is
            // keyed by the ChangeQty name, so it lands on that denomination's box.
            if (entity.ChangeQty001 > entity.ChangeDrawer001)
                notification.AddMessage("ChangeQty001", "No hay suficiente cambio disponible");
            // Each check compares the requested count with the drawer count shown in parentheses
            // beside the same box.
            if (entity.ChangeQty002 > entity.ChangeDrawer002)
                notification.AddMessage("ChangeQty002", "No hay suficiente cambio disponible");
            if (entity.ChangeQty005 > entity.ChangeDrawer005)
                notification.AddMessage("ChangeQty005", "No hay suficiente cambio disponible");
            if (entity.ChangeQty010 > entity.ChangeDrawer010)
                notification.AddMessage("ChangeQty010", "No hay suficiente cambio disponible");
            if (entity.ChangeQty020 > entity.ChangeDrawer020)
                notification.AddMessage("ChangeQty020", "No hay suficiente cambio disponible");
            if (entity.ChangeQty050 > entity.ChangeDrawer050)
                notification.AddMessage("ChangeQty050", "No hay suficiente cambio disponible");
            // From here on the checks cover the euro coins and notes, in rising value up to 200 €.
            if (entity.ChangeQty1 > entity.ChangeDrawer1)
                notification.AddMessage("ChangeQty1", "No hay suficiente cambio disponible");
            if (entity.ChangeQty2 > entity.ChangeDrawer2)
                notification.AddMessage("ChangeQty2", "No hay suficiente cambio disponible");
            if (entity.ChangeQty5 > entity.ChangeDrawer5)
                notification.AddMessage("ChangeQty5", "No hay suficiente cambio disponible");
            if (entity.ChangeQty10 > entity.ChangeDrawer10)
                notification.AddMessage("ChangeQty10", "No hay suficiente cambio disponible");
            if (entity.ChangeQty20 > entity.ChangeDrawer20)
                notification.AddMessage("ChangeQty20", "No hay suficiente cambio disponible");
            if (entity.ChangeQty50 > entity.ChangeDrawer50)
                notification.AddMessage("ChangeQty50", "No hay suficiente cambio disponible");
            if (entity.ChangeQty100 > entity.ChangeDrawer100)
                notification.AddMessage("ChangeQty100", "No hay suficiente cambio disponible");
            if (entity.ChangeQty200 > entity.ChangeDrawer200)
                notification.AddMessage("ChangeQty200", "No hay suficiente cambio disponible");

            // Empty when every check passes, and that is what lets UpdateModel report success.
            return notification;
        }

        #endregion

        /// <summary>
        /// components is only disposed when it was created. The child controls are released by the
        /// base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent in this file never assigns components, so the field stays null
            // and this branch is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two rows of seven denomination buttons in panel1, spaced 88 px apart. The top
        /// row runs from 1 ct. to 1 €, with buttons at y 12 and boxes at y 104. The second row runs
        /// from 2 € to 200 €, with buttons at y 152 and boxes at y 244. Each stock label sits 48 px
        /// left of its box, for example at x 12 and 60. Every box forbids decimals and negatives
        /// and takes at most ten characters.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GiveChangeView));
            this.lblInfo = new System.Windows.Forms.Label();
            this.panel1 = new CALVILIO.UI.SkinnableControls.Panel();
            this.lbl1CentQuantity = new System.Windows.Forms.Label();
            this.ntxt001 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn001 = new CALVILIO.UI.SkinnableControls.Button();
            this.lbl200EuroQuantity = new System.Windows.Forms.Label();
            this.lbl100EuroQuantity = new System.Windows.Forms.Label();
            this.lbl50EuroQuantity = new System.Windows.Forms.Label();
            this.lbl20EuroQuantity = new System.Windows.Forms.Label();
            this.lbl10EuroQuantity = new System.Windows.Forms.Label();
            this.lbl5EuroQuantity = new System.Windows.Forms.Label();
            this.lbl2EuroQuantity = new System.Windows.Forms.Label();
            this.lbl1EuroQuantity = new System.Windows.Forms.Label();
            this.lbl50CentQuantity = new System.Windows.Forms.Label();
            this.lbl20CentQuantity = new System.Windows.Forms.Label();
            this.lbl10CentQuantity = new System.Windows.Forms.Label();
            this.lbl5CentQuantity = new System.Windows.Forms.Label();
            this.lbl2CentQuantity = new System.Windows.Forms.Label();
            this.ntxt200 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn200 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt100 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn100 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt50 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn50 = new CALVILIO.UI.SkinnableControls.Button();
            this.btn2 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt002 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.ntxt005 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.ntxt010 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.ntxt020 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn5 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt050 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.ntxt1 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.ntxt2 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn1 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt20 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn050 = new CALVILIO.UI.SkinnableControls.Button();
            this.btn20 = new CALVILIO.UI.SkinnableControls.Button();
            this.btn002 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt10 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn020 = new CALVILIO.UI.SkinnableControls.Button();
            this.btn10 = new CALVILIO.UI.SkinnableControls.Button();
            this.btn005 = new CALVILIO.UI.SkinnableControls.Button();
            this.ntxt5 = new CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox();
            this.btn010 = new CALVILIO.UI.SkinnableControls.Button();
            this.btnOK = new CALVILIO.UI.SkinnableControls.Button();
            this.btnCancel = new CALVILIO.UI.SkinnableControls.Button();
            this.lblQuantityToChange = new System.Windows.Forms.Label();
            this.lblTotal = new CALVILIO.UI.SkinnableControls.TitleLabel();
            this.lblAmount = new System.Windows.Forms.Label();
            this.btnClear = new CALVILIO.UI.SkinnableControls.Button();
            this.amountKeyPadControl = new CALVILIO.POS.ApplicationCore.UI.Controls.KeyPadControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // lblInfo
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(16, 132);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(460, 44);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "Introduzca la cantidad de monedas y billetes que desea como cambio. Entre paréntes" +
    "is se muestra la cantidad disponible:";
            // panel1
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.lbl1CentQuantity);
            this.panel1.Controls.Add(this.ntxt001);
            this.panel1.Controls.Add(this.btn001);
            this.panel1.Controls.Add(this.lbl200EuroQuantity);
            this.panel1.Controls.Add(this.lbl100EuroQuantity);
            this.panel1.Controls.Add(this.lbl50EuroQuantity);
            this.panel1.Controls.Add(this.lbl20EuroQuantity);
            this.panel1.Controls.Add(this.lbl10EuroQuantity);
            this.panel1.Controls.Add(this.lbl5EuroQuantity);
            this.panel1.Controls.Add(this.lbl2EuroQuantity);
            this.panel1.Controls.Add(this.lbl1EuroQuantity);
            this.panel1.Controls.Add(this.lbl50CentQuantity);
            this.panel1.Controls.Add(this.lbl20CentQuantity);
            this.panel1.Controls.Add(this.lbl10CentQuantity);
            this.panel1.Controls.Add(this.lbl5CentQuantity);
            this.panel1.Controls.Add(this.lbl2CentQuantity);
            this.panel1.Controls.Add(this.ntxt200);
            this.panel1.Controls.Add(this.btn200);
            this.panel1.Controls.Add(this.ntxt100);
            this.panel1.Controls.Add(this.btn100);
            this.panel1.Controls.Add(this.ntxt50);
            this.panel1.Controls.Add(this.btn50);
            this.panel1.Controls.Add(this.btn2);
            this.panel1.Controls.Add(this.ntxt002);
            this.panel1.Controls.Add(this.ntxt005);
            this.panel1.Controls.Add(this.ntxt010);
            this.panel1.Controls.Add(this.ntxt020);
            this.panel1.Controls.Add(this.btn5);
            this.panel1.Controls.Add(this.ntxt050);
            this.panel1.Controls.Add(this.ntxt1);
            this.panel1.Controls.Add(this.ntxt2);
            this.panel1.Controls.Add(this.btn1);
            this.panel1.Controls.Add(this.ntxt20);
            this.panel1.Controls.Add(this.btn050);
            this.panel1.Controls.Add(this.btn20);
            this.panel1.Controls.Add(this.btn002);
            this.panel1.Controls.Add(this.ntxt10);
            this.panel1.Controls.Add(this.btn020);
            this.panel1.Controls.Add(this.btn10);
            this.panel1.Controls.Add(this.btn005);
            this.panel1.Controls.Add(this.ntxt5);
            this.panel1.Controls.Add(this.btn010);
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.panel1.Location = new System.Drawing.Point(16, 221);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 280);
            this.panel1.TabIndex = 6;
            // lbl1CentQuantity
            this.lbl1CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl1CentQuantity.Location = new System.Drawing.Point(12, 104);
            this.lbl1CentQuantity.Name = "lbl1CentQuantity";
            this.lbl1CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl1CentQuantity.TabIndex = 40;
            // ntxt001
            this.ntxt001.AllowDecimal = false;
            this.ntxt001.AllowNegative = false;
            this.ntxt001.BackColor = System.Drawing.Color.White;
            this.ntxt001.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt001.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt001.Location = new System.Drawing.Point(60, 104);
            this.ntxt001.MaxLength = 10;
            this.ntxt001.Name = "ntxt001";
            this.ntxt001.Size = new System.Drawing.Size(32, 26);
            this.ntxt001.TabIndex = 39;
            // btn001
            this.btn001.AutoEllipsis = true;
            this.btn001.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn001.BackgroundImage")));
            this.btn001.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn001.FlatAppearance.BorderSize = 0;
            this.btn001.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn001.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn001.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn001.Image = null;
            this.btn001.KeepOriginalImageSize = false;
            this.btn001.Location = new System.Drawing.Point(12, 12);
            this.btn001.Name = "btn001";
            this.btn001.Size = new System.Drawing.Size(80, 86);
            this.btn001.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn001.TabIndex = 38;
            this.btn001.Text = "1 ct.";
            this.btn001.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn001.UseVisualStyleBackColor = true;
            // lbl200EuroQuantity
            this.lbl200EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl200EuroQuantity.Location = new System.Drawing.Point(540, 244);
            this.lbl200EuroQuantity.Name = "lbl200EuroQuantity";
            this.lbl200EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl200EuroQuantity.TabIndex = 37;
            // lbl100EuroQuantity
            this.lbl100EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl100EuroQuantity.Location = new System.Drawing.Point(452, 244);
            this.lbl100EuroQuantity.Name = "lbl100EuroQuantity";
            this.lbl100EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl100EuroQuantity.TabIndex = 36;
            // lbl50EuroQuantity
            this.lbl50EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl50EuroQuantity.Location = new System.Drawing.Point(364, 244);
            this.lbl50EuroQuantity.Name = "lbl50EuroQuantity";
            this.lbl50EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl50EuroQuantity.TabIndex = 35;
            // lbl20EuroQuantity
            this.lbl20EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl20EuroQuantity.Location = new System.Drawing.Point(276, 244);
            this.lbl20EuroQuantity.Name = "lbl20EuroQuantity";
            this.lbl20EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl20EuroQuantity.TabIndex = 34;
            // lbl10EuroQuantity
            this.lbl10EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl10EuroQuantity.Location = new System.Drawing.Point(188, 244);
            this.lbl10EuroQuantity.Name = "lbl10EuroQuantity";
            this.lbl10EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl10EuroQuantity.TabIndex = 33;
            // lbl5EuroQuantity
            this.lbl5EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl5EuroQuantity.Location = new System.Drawing.Point(100, 244);
            this.lbl5EuroQuantity.Name = "lbl5EuroQuantity";
            this.lbl5EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl5EuroQuantity.TabIndex = 32;
            // lbl2EuroQuantity
            this.lbl2EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2EuroQuantity.Location = new System.Drawing.Point(12, 244);
            this.lbl2EuroQuantity.Name = "lbl2EuroQuantity";
            this.lbl2EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl2EuroQuantity.TabIndex = 31;
            // lbl1EuroQuantity
            this.lbl1EuroQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl1EuroQuantity.Location = new System.Drawing.Point(540, 104);
            this.lbl1EuroQuantity.Name = "lbl1EuroQuantity";
            this.lbl1EuroQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl1EuroQuantity.TabIndex = 30;
            // lbl50CentQuantity
            this.lbl50CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl50CentQuantity.Location = new System.Drawing.Point(452, 104);
            this.lbl50CentQuantity.Name = "lbl50CentQuantity";
            this.lbl50CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl50CentQuantity.TabIndex = 29;
            // lbl20CentQuantity
            this.lbl20CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl20CentQuantity.Location = new System.Drawing.Point(364, 104);
            this.lbl20CentQuantity.Name = "lbl20CentQuantity";
            this.lbl20CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl20CentQuantity.TabIndex = 28;
            // lbl10CentQuantity
            this.lbl10CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl10CentQuantity.Location = new System.Drawing.Point(276, 104);
            this.lbl10CentQuantity.Name = "lbl10CentQuantity";
            this.lbl10CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl10CentQuantity.TabIndex = 27;
            // lbl5CentQuantity
            this.lbl5CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl5CentQuantity.Location = new System.Drawing.Point(188, 104);
            this.lbl5CentQuantity.Name = "lbl5CentQuantity";
            this.lbl5CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl5CentQuantity.TabIndex = 26;
            // lbl2CentQuantity
            this.lbl2CentQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2CentQuantity.Location = new System.Drawing.Point(100, 104);
            this.lbl2CentQuantity.Name = "lbl2CentQuantity";
            this.lbl2CentQuantity.Size = new System.Drawing.Size(44, 28);
            this.lbl2CentQuantity.TabIndex = 9;
            // ntxt200
            this.ntxt200.AllowDecimal = false;
            this.ntxt200.AllowNegative = false;
            this.ntxt200.BackColor = System.Drawing.Color.White;
            this.ntxt200.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt200.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt200.Location = new System.Drawing.Point(588, 244);
            this.ntxt200.MaxLength = 10;
            this.ntxt200.Name = "ntxt200";
            this.ntxt200.Size = new System.Drawing.Size(32, 26);
            this.ntxt200.TabIndex = 0;
            // btn200
            this.btn200.AutoEllipsis = true;
            this.btn200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn200.BackgroundImage")));
            this.btn200.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn200.FlatAppearance.BorderSize = 0;
            this.btn200.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn200.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn200.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn200.Image = null;
            this.btn200.KeepOriginalImageSize = false;
            this.btn200.Location = new System.Drawing.Point(540, 152);
            this.btn200.Name = "btn200";
            this.btn200.Size = new System.Drawing.Size(80, 86);
            this.btn200.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn200.TabIndex = 25;
            this.btn200.Text = "200 €";
            this.btn200.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn200.UseVisualStyleBackColor = true;
            // ntxt100
            this.ntxt100.AllowDecimal = false;
            this.ntxt100.AllowNegative = false;
            this.ntxt100.BackColor = System.Drawing.Color.White;
            this.ntxt100.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt100.Location = new System.Drawing.Point(500, 244);
            this.ntxt100.MaxLength = 10;
            this.ntxt100.Name = "ntxt100";
            this.ntxt100.Size = new System.Drawing.Size(32, 26);
            this.ntxt100.TabIndex = 24;
            // btn100
            this.btn100.AutoEllipsis = true;
            this.btn100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn100.BackgroundImage")));
            this.btn100.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn100.FlatAppearance.BorderSize = 0;
            this.btn100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn100.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn100.Image = null;
            this.btn100.KeepOriginalImageSize = false;
            this.btn100.Location = new System.Drawing.Point(452, 152);
            this.btn100.Name = "btn100";
            this.btn100.Size = new System.Drawing.Size(80, 86);
            this.btn100.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn100.TabIndex = 23;
            this.btn100.Text = "100 €";
            this.btn100.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn100.UseVisualStyleBackColor = true;
            // ntxt50
            this.ntxt50.AllowDecimal = false;
            this.ntxt50.AllowNegative = false;
            this.ntxt50.BackColor = System.Drawing.Color.White;
            this.ntxt50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt50.Location = new System.Drawing.Point(412, 244);
            this.ntxt50.MaxLength = 10;
            this.ntxt50.Name = "ntxt50";
            this.ntxt50.Size = new System.Drawing.Size(32, 26);
            this.ntxt50.TabIndex = 22;
            // btn50
            this.btn50.AutoEllipsis = true;
            this.btn50.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn50.BackgroundImage")));
            this.btn50.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn50.FlatAppearance.BorderSize = 0;
            this.btn50.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn50.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn50.Image = null;
            this.btn50.KeepOriginalImageSize = false;
            this.btn50.Location = new System.Drawing.Point(364, 152);
            this.btn50.Name = "btn50";
            this.btn50.Size = new System.Drawing.Size(80, 86);
            this.btn50.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn50.TabIndex = 21;
            this.btn50.Text = "50 €";
            this.btn50.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn50.UseVisualStyleBackColor = true;
            // btn2
            this.btn2.AutoEllipsis = true;
            this.btn2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn2.BackgroundImage")));
            this.btn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn2.FlatAppearance.BorderSize = 0;
            this.btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn2.Image = null;
            this.btn2.KeepOriginalImageSize = false;
            this.btn2.Location = new System.Drawing.Point(12, 152);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(80, 86);
            this.btn2.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn2.TabIndex = 13;
            this.btn2.Text = "2 €";
            this.btn2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn2.UseVisualStyleBackColor = true;
            // ntxt002
            this.ntxt002.AllowDecimal = false;
            this.ntxt002.AllowNegative = false;
            this.ntxt002.BackColor = System.Drawing.Color.White;
            this.ntxt002.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt002.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt002.Location = new System.Drawing.Point(148, 104);
            this.ntxt002.MaxLength = 10;
            this.ntxt002.Name = "ntxt002";
            this.ntxt002.Size = new System.Drawing.Size(32, 26);
            this.ntxt002.TabIndex = 2;
            // ntxt005
            this.ntxt005.AllowDecimal = false;
            this.ntxt005.AllowNegative = false;
            this.ntxt005.BackColor = System.Drawing.Color.White;
            this.ntxt005.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt005.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt005.Location = new System.Drawing.Point(236, 104);
            this.ntxt005.MaxLength = 10;
            this.ntxt005.Name = "ntxt005";
            this.ntxt005.Size = new System.Drawing.Size(32, 26);
            this.ntxt005.TabIndex = 4;
            // ntxt010
            this.ntxt010.AllowDecimal = false;
            this.ntxt010.AllowNegative = false;
            this.ntxt010.BackColor = System.Drawing.Color.White;
            this.ntxt010.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt010.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt010.Location = new System.Drawing.Point(324, 104);
            this.ntxt010.MaxLength = 10;
            this.ntxt010.Name = "ntxt010";
            this.ntxt010.Size = new System.Drawing.Size(32, 26);
            this.ntxt010.TabIndex = 6;
            // ntxt020
            this.ntxt020.AllowDecimal = false;
            this.ntxt020.AllowNegative = false;
            this.ntxt020.BackColor = System.Drawing.Color.White;
            this.ntxt020.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt020.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt020.Location = new System.Drawing.Point(412, 104);
            this.ntxt020.MaxLength = 10;
            this.ntxt020.Name = "ntxt020";
            this.ntxt020.Size = new System.Drawing.Size(32, 26);
            this.ntxt020.TabIndex = 8;
            // btn5
            this.btn5.AutoEllipsis = true;
            this.btn5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn5.BackgroundImage")));
            this.btn5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn5.FlatAppearance.BorderSize = 0;
            this.btn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn5.Image = null;
            this.btn5.KeepOriginalImageSize = false;
            this.btn5.Location = new System.Drawing.Point(100, 152);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(80, 86);
            this.btn5.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn5.TabIndex = 15;
            this.btn5.Text = "5 €";
            this.btn5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn5.UseVisualStyleBackColor = true;
            // ntxt050
            this.ntxt050.AllowDecimal = false;
            this.ntxt050.AllowNegative = false;
            this.ntxt050.BackColor = System.Drawing.Color.White;
            this.ntxt050.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt050.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt050.Location = new System.Drawing.Point(500, 104);
            this.ntxt050.MaxLength = 10;
            this.ntxt050.Name = "ntxt050";
            this.ntxt050.Size = new System.Drawing.Size(32, 26);
            this.ntxt050.TabIndex = 10;
            // ntxt1
            this.ntxt1.AllowDecimal = false;
            this.ntxt1.AllowNegative = false;
            this.ntxt1.BackColor = System.Drawing.Color.White;
            this.ntxt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt1.Location = new System.Drawing.Point(588, 104);
            this.ntxt1.MaxLength = 10;
            this.ntxt1.Name = "ntxt1";
            this.ntxt1.Size = new System.Drawing.Size(32, 26);
            this.ntxt1.TabIndex = 12;
            // ntxt2
            this.ntxt2.AllowDecimal = false;
            this.ntxt2.AllowNegative = false;
            this.ntxt2.BackColor = System.Drawing.Color.White;
            this.ntxt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt2.Location = new System.Drawing.Point(60, 244);
            this.ntxt2.MaxLength = 10;
            this.ntxt2.Name = "ntxt2";
            this.ntxt2.Size = new System.Drawing.Size(32, 26);
            this.ntxt2.TabIndex = 14;
            // btn1
            this.btn1.AutoEllipsis = true;
            this.btn1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn1.BackgroundImage")));
            this.btn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn1.FlatAppearance.BorderSize = 0;
            this.btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn1.Image = null;
            this.btn1.KeepOriginalImageSize = false;
            this.btn1.Location = new System.Drawing.Point(540, 12);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(80, 86);
            this.btn1.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn1.TabIndex = 11;
            this.btn1.Text = "1 €";
            this.btn1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn1.UseVisualStyleBackColor = true;
            // ntxt20
            this.ntxt20.AllowDecimal = false;
            this.ntxt20.AllowNegative = false;
            this.ntxt20.BackColor = System.Drawing.Color.White;
            this.ntxt20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt20.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt20.Location = new System.Drawing.Point(324, 244);
            this.ntxt20.MaxLength = 10;
            this.ntxt20.Name = "ntxt20";
            this.ntxt20.Size = new System.Drawing.Size(32, 26);
            this.ntxt20.TabIndex = 20;
            // btn050
            this.btn050.AutoEllipsis = true;
            this.btn050.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn050.BackgroundImage")));
            this.btn050.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn050.FlatAppearance.BorderSize = 0;
            this.btn050.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn050.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn050.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn050.Image = null;
            this.btn050.KeepOriginalImageSize = false;
            this.btn050.Location = new System.Drawing.Point(452, 12);
            this.btn050.Name = "btn050";
            this.btn050.Size = new System.Drawing.Size(80, 86);
            this.btn050.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn050.TabIndex = 9;
            this.btn050.Text = "50 cts.";
            this.btn050.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn050.UseVisualStyleBackColor = true;
            // btn20
            this.btn20.AutoEllipsis = true;
            this.btn20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn20.BackgroundImage")));
            this.btn20.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn20.FlatAppearance.BorderSize = 0;
            this.btn20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn20.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn20.Image = null;
            this.btn20.KeepOriginalImageSize = false;
            this.btn20.Location = new System.Drawing.Point(276, 152);
            this.btn20.Name = "btn20";
            this.btn20.Size = new System.Drawing.Size(80, 86);
            this.btn20.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn20.TabIndex = 19;
            this.btn20.Text = "20 €";
            this.btn20.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn20.UseVisualStyleBackColor = true;
            // btn002
            this.btn002.AutoEllipsis = true;
            this.btn002.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn002.BackgroundImage")));
            this.btn002.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn002.FlatAppearance.BorderSize = 0;
            this.btn002.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn002.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn002.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn002.Image = null;
            this.btn002.KeepOriginalImageSize = false;
            this.btn002.Location = new System.Drawing.Point(100, 12);
            this.btn002.Name = "btn002";
            this.btn002.Size = new System.Drawing.Size(80, 86);
            this.btn002.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn002.TabIndex = 1;
            this.btn002.Text = "2 cts.";
            this.btn002.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn002.UseVisualStyleBackColor = true;
            // ntxt10
            this.ntxt10.AllowDecimal = false;
            this.ntxt10.AllowNegative = false;
            this.ntxt10.BackColor = System.Drawing.Color.White;
            this.ntxt10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt10.Location = new System.Drawing.Point(236, 244);
            this.ntxt10.MaxLength = 10;
            this.ntxt10.Name = "ntxt10";
            this.ntxt10.Size = new System.Drawing.Size(32, 26);
            this.ntxt10.TabIndex = 18;
            // btn020
            this.btn020.AutoEllipsis = true;
            this.btn020.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn020.BackgroundImage")));
            this.btn020.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn020.FlatAppearance.BorderSize = 0;
            this.btn020.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn020.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn020.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn020.Image = null;
            this.btn020.KeepOriginalImageSize = false;
            this.btn020.Location = new System.Drawing.Point(364, 12);
            this.btn020.Name = "btn020";
            this.btn020.Size = new System.Drawing.Size(80, 86);
            this.btn020.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn020.TabIndex = 7;
            this.btn020.Text = "20 cts.";
            this.btn020.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn020.UseVisualStyleBackColor = true;
            // btn10
            this.btn10.AutoEllipsis = true;
            this.btn10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn10.BackgroundImage")));
            this.btn10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn10.FlatAppearance.BorderSize = 0;
            this.btn10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn10.Image = null;
            this.btn10.KeepOriginalImageSize = false;
            this.btn10.Location = new System.Drawing.Point(188, 152);
            this.btn10.Name = "btn10";
            this.btn10.Size = new System.Drawing.Size(80, 86);
            this.btn10.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn10.TabIndex = 17;
            this.btn10.Text = "10 €";
            this.btn10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn10.UseVisualStyleBackColor = true;
            // btn005
            this.btn005.AutoEllipsis = true;
            this.btn005.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn005.BackgroundImage")));
            this.btn005.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn005.FlatAppearance.BorderSize = 0;
            this.btn005.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn005.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn005.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn005.Image = null;
            this.btn005.KeepOriginalImageSize = false;
            this.btn005.Location = new System.Drawing.Point(188, 12);
            this.btn005.Name = "btn005";
            this.btn005.Size = new System.Drawing.Size(80, 86);
            this.btn005.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn005.TabIndex = 3;
            this.btn005.Text = "5 cts.";
            this.btn005.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn005.UseVisualStyleBackColor = true;
            // ntxt5
            this.ntxt5.AllowDecimal = false;
            this.ntxt5.AllowNegative = false;
            this.ntxt5.BackColor = System.Drawing.Color.White;
            this.ntxt5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ntxt5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ntxt5.Location = new System.Drawing.Point(148, 244);
            this.ntxt5.MaxLength = 10;
            this.ntxt5.Name = "ntxt5";
            this.ntxt5.Size = new System.Drawing.Size(32, 26);
            this.ntxt5.TabIndex = 16;
            // btn010
            this.btn010.AutoEllipsis = true;
            this.btn010.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn010.BackgroundImage")));
            this.btn010.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn010.FlatAppearance.BorderSize = 0;
            this.btn010.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn010.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btn010.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btn010.Image = null;
            this.btn010.KeepOriginalImageSize = false;
            this.btn010.Location = new System.Drawing.Point(276, 12);
            this.btn010.Name = "btn010";
            this.btn010.Size = new System.Drawing.Size(80, 86);
            this.btn010.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Highlighted_No_Icon;
            this.btn010.TabIndex = 5;
            this.btn010.Text = "10 cts.";
            this.btn010.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn010.UseVisualStyleBackColor = true;
            // btnOK
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AutoEllipsis = true;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btnOK.Image = null;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.KeepOriginalImageSize = false;
            this.btnOK.Location = new System.Drawing.Point(663, 508);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(116, 40);
            this.btnOK.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Emphesized;
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "Aceptar";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            // btnCancel
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoEllipsis = true;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btnCancel.Image = null;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.KeepOriginalImageSize = false;
            this.btnCancel.Location = new System.Drawing.Point(787, 508);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 40);
            this.btnCancel.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Emphesized;
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // lblQuantityToChange
            this.lblQuantityToChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuantityToChange.Location = new System.Drawing.Point(16, 84);
            this.lblQuantityToChange.Name = "lblQuantityToChange";
            this.lblQuantityToChange.Size = new System.Drawing.Size(264, 28);
            this.lblQuantityToChange.TabIndex = 0;
            this.lblQuantityToChange.Text = "Cantidad que se va a cambiar:\r\n";
            // lblTotal
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(73)))), ((int)(((byte)(94)))));
            this.lblTotal.Location = new System.Drawing.Point(160, 180);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(120, 36);
            this.lblTotal.TabIndex = 4;
            this.lblTotal.Text = "titleLabel1";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblAmount
            this.lblAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmount.Location = new System.Drawing.Point(288, 80);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(184, 32);
            this.lblAmount.TabIndex = 2;
            this.lblAmount.Text = "€";
            // btnClear
            this.btnClear.AutoEllipsis = true;
            this.btnClear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClear.BackgroundImage")));
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnClear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(108)))), ((int)(((byte)(111)))));
            this.btnClear.Image = null;
            this.btnClear.KeepOriginalImageSize = false;
            this.btnClear.Location = new System.Drawing.Point(300, 184);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(28, 27);
            this.btnClear.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Basic;
            this.btnClear.TabIndex = 5;
            this.btnClear.UseVisualStyleBackColor = true;
            // amountKeyPadControl
            this.amountKeyPadControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.amountKeyPadControl.BackColor = System.Drawing.Color.Transparent;
            this.amountKeyPadControl.Location = new System.Drawing.Point(672, 232);
            this.amountKeyPadControl.Name = "amountKeyPadControl";
            this.amountKeyPadControl.Size = new System.Drawing.Size(224, 259);
            this.amountKeyPadControl.TabIndex = 10;
            // GiveChangeView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 561);
            this.Controls.Add(this.amountKeyPadControl);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblQuantityToChange);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblInfo);
            this.Name = "GiveChangeView";
            this.Text = "Cambio";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lblQuantityToChange, 0);
            this.Controls.SetChildIndex(this.lblTotal, 0);
            this.Controls.SetChildIndex(this.lblAmount, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.amountKeyPadControl, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Declared but never assigned in this file, which is why Dispose checks it for null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its designer text is replaced by a localized string in ConfigureView.
        /// </summary>
        private System.Windows.Forms.Label lblInfo;
        private CALVILIO.UI.SkinnableControls.Panel panel1;
        private CALVILIO.UI.SkinnableControls.Button btn2;
        /// <summary>
        /// Each ntxt box is bound by property name to the ChangeQty count of the same denomination.
        /// </summary>
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt002;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt005;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt010;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt020;
        private CALVILIO.UI.SkinnableControls.Button btn5;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt050;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt1;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt2;
        private CALVILIO.UI.SkinnableControls.Button btn1;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt20;
        private CALVILIO.UI.SkinnableControls.Button btn050;
        private CALVILIO.UI.SkinnableControls.Button btn20;
        private CALVILIO.UI.SkinnableControls.Button btn002;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt10;
        private CALVILIO.UI.SkinnableControls.Button btn020;
        private CALVILIO.UI.SkinnableControls.Button btn10;
        private CALVILIO.UI.SkinnableControls.Button btn005;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt5;
        private CALVILIO.UI.SkinnableControls.Button btn010;
        /// <summary>
        /// Disabled by GiveChange once a valid OK raises OnGiveChange.
        /// </summary>
        private CALVILIO.UI.SkinnableControls.Button btnOK;
        /// <summary>
        /// Disabled by Cancel before OnCancel is raised.
        /// </summary>
        private CALVILIO.UI.SkinnableControls.Button btnCancel;
        private System.Windows.Forms.Label lblQuantityToChange;
        /// <summary>
        /// Shows TotalChangeAmount with two decimals and a euro sign, and is refreshed on every
        /// rebind.
        /// </summary>
        private CALVILIO.UI.SkinnableControls.TitleLabel lblTotal;
        /// <summary>
        /// Shows AmountToChange in currency format, and is the control that carries the amount
        /// messages from Validate.
        /// </summary>
        private System.Windows.Forms.Label lblAmount;
        /// <summary>
        /// Calls Clear, which resets the model and rebinds.
        /// </summary>
        private CALVILIO.UI.SkinnableControls.Button btnClear;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt100;
        private CALVILIO.UI.SkinnableControls.Button btn100;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt50;
        private CALVILIO.UI.SkinnableControls.Button btn50;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt200;
        private CALVILIO.UI.SkinnableControls.Button btn200;
        /// <summary>
        /// Each Quantity label shows the drawer count of one denomination in parentheses. Validate
        /// compares these counts with the typed ones.
        /// </summary>
        private System.Windows.Forms.Label lbl200EuroQuantity;
        private System.Windows.Forms.Label lbl100EuroQuantity;
        private System.Windows.Forms.Label lbl50EuroQuantity;
        private System.Windows.Forms.Label lbl20EuroQuantity;
        private System.Windows.Forms.Label lbl10EuroQuantity;
        private System.Windows.Forms.Label lbl5EuroQuantity;
        private System.Windows.Forms.Label lbl2EuroQuantity;
        private System.Windows.Forms.Label lbl1EuroQuantity;
        private System.Windows.Forms.Label lbl50CentQuantity;
        private System.Windows.Forms.Label lbl20CentQuantity;
        private System.Windows.Forms.Label lbl10CentQuantity;
        private System.Windows.Forms.Label lbl5CentQuantity;
        private System.Windows.Forms.Label lbl2CentQuantity;
        private System.Windows.Forms.Label lbl1CentQuantity;
        private CALVILIO.POS.ApplicationCore.UI.Controls.NumericTextBox ntxt001;
        private CALVILIO.UI.SkinnableControls.Button btn001;
        /// <summary>
        /// Configured in ConfigureView to type into whichever NumericTextBox of this form is in
        /// use.
        /// </summary>
        private CALVILIO.POS.ApplicationCore.UI.Controls.KeyPadControl amountKeyPadControl;
    }
}
