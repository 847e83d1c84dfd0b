/*
 * Draws the pictures of a skin on demand: each property passes its own name through
 * CallerMemberName to GetImage or GetIcon, which ask Get for a cached object and draw it only on a
 * miss. Draw fills a rounded square with a colour hashed from the name and shaded by the owning
 * Skin's IsDark, then writes the label LabelFor derives from the name. The cache lives as long as
 * this instance and is guarded by a lock. Every read of a property hands back the same Image or
 * Icon object, so callers share it and must not dispose it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// The pictures of a skin, one per property, drawn plainly on first use and kept: a rounded
    /// tile in a colour taken from the picture's name, with the initials of the name's words (or
    /// the value, for coins and notes). Names ending in 16 give 16-pixel pictures, names ending in
    /// _66 give 66-pixel ones, the rest 48 pixels; the application and tray icons are 32-pixel icons.
    /// </summary>
    public class SkinIcons
    {
        /// <summary>
        /// The owning skin; only its IsDark is read, when a colour is picked.
        /// </summary>
        private readonly Skin skin;
        /// <summary>
        /// Cache keyed by property name, holding a Bitmap for image properties and an Icon for icon
        /// properties, hence the object type.
        /// </summary>
        private readonly Dictionary<string, object> pictures = new Dictionary<string, object>();

        internal SkinIcons(Skin skin)
        {
            this.skin = skin;
        }

        /// <summary>
        /// With no argument given, the compiler passes the property's name, here "AboutForm", and
        /// that name alone sets the picture's size, colour and label.
        /// </summary>
        public Image AboutForm => GetImage();
        public Image Add16 => GetImage();
        public Image AddChangeFromCashControl => GetImage();
        public Image AddLoyaltyInfo => GetImage();
        public Image AddTicketLineNote => GetImage();
        public Image AddUnusualProduct => GetImage();
        public Image AdjustIngredients => GetImage();
        /// <summary>
        /// Icon properties go through GetIcon, which always draws 32 pixels whatever the name ends
        /// with.
        /// </summary>
        public Icon ApplicationIcon => GetIcon();
        public Image Attendance => GetImage();
        public Image Back => GetImage();
        public Image Barcode => GetImage();
        public Image Cancel => GetImage();
        public Image CancelTicket => GetImage();
        public Image CancelTicketLine => GetImage();
        public Image CashControlStatus => GetImage();
        public Image CashControlStatusWarning => GetImage();
        public Image CashGuard => GetImage();
        public Image CashInfinity => GetImage();
        public Image ChangeTicketOpenerUser => GetImage();
        public Image Clear16 => GetImage();
        public Image ClearCoinsDevice => GetImage();
        public Image CloseDay => GetImage();
        public Image CloseSession => GetImage();
        public Image CloseTicket => GetImage();
        public Image CollectAll => GetImage();
        public Image CompleteMenu => GetImage();
        public Image ComposeProduct => GetImage();
        public Image ConfigureMenu => GetImage();
        public Image ConfigureSaleCenterPriceList => GetImage();
        public Image ConfigureSmartMenuOrderComms => GetImage();
        public Image CreateDeliveryNote => GetImage();
        public Image CreateSalesOrder => GetImage();
        public Image Customer => GetImage();
        public Image Delete16 => GetImage();
        public Image DeleteTicketLine => GetImage();
        public Image DeliveryPersonBalance => GetImage();
        public Image Edit16 => GetImage();
        public Image EditLineSeatNumber => GetImage();
        public Image EditMenu => GetImage();
        public Image EndTakeOutOrder => GetImage();
        public Image Error => GetImage();
        public Image EuroCoin001_66 => GetImage();
        public Image EuroCoin002_66 => GetImage();
        public Image EuroCoin005_66 => GetImage();
        public Image EuroCoin010_66 => GetImage();
        public Image EuroCoin020_66 => GetImage();
        public Image EuroCoin050_66 => GetImage();
        public Image EuroCoin100_66 => GetImage();
        public Image EuroCoin200_66 => GetImage();
        public Image EuroNote100_66 => GetImage();
        public Image EuroNote10_66 => GetImage();
        public Image EuroNote200_66 => GetImage();
        public Image EuroNote20_66 => GetImage();
        public Image EuroNote50_66 => GetImage();
        public Image EuroNote5_66 => GetImage();
        public Image ExtractPendingTip => GetImage();
        public Image FindTicket => GetImage();
        public Image GetCoursesToPrepare => GetImage();
        public Image GiveChangeFromCashControl => GetImage();
        public Image InviteTicketLine => GetImage();
        public Image Logo => GetImage();
        public Image Loss => GetImage();
        public Image MinimizeScreen => GetImage();
        public Image MoveTicket => GetImage();
        public Image NextSeatNumber => GetImage();
        public Image OK => GetImage();
        public Image Offer => GetImage();
        public Image OnlineReservation => GetImage();
        public Image OpenBillsDevice => GetImage();
        public Image OpenCashDrawer => GetImage();
        public Image OpenCoinsDevice => GetImage();
        public Image Others => GetImage();
        public Image PLU => GetImage();
        public Image ParkTicket => GetImage();
        public Icon PosIcon => GetIcon();
        public Image PreparationCounter => GetImage();
        public Image PreparationOrder => GetImage();
        public Image PrepareTicket => GetImage();
        public Image PrepareTicketAgain => GetImage();
        public Image PrepareTicketLine => GetImage();
        public Image PrepareTicketLineAgain => GetImage();
        public Image PrintLastClosedTicket => GetImage();
        public Image PrintPartialBalance => GetImage();
        public Image PrintTicket => GetImage();
        public Image PrintTicketAlways => GetImage();
        public Image PrintTicketAsk => GetImage();
        public Image PrintTicketNever => GetImage();
        public Image PrintTotalBalance => GetImage();
        public Image ProductAvailability => GetImage();
        public Image ProductDataSheet => GetImage();
        public Image RefundTicket => GetImage();
        public Image RegisterInputCashTransaction => GetImage();
        public Image RegisterOutputCashTransaction => GetImage();
        public Image RemoveLoyaltyInfo => GetImage();
        public Image RequestCourses => GetImage();
        public Image RequestLine => GetImage();
        public Image Reset => GetImage();
        public Image RunAdmin => GetImage();
        public Image ScaleTickets => GetImage();
        public Image SearchFile16 => GetImage();
        public Image SearchFolder16 => GetImage();
        public Image SearchProductByText => GetImage();
        public Image SearchTakeOutOrder => GetImage();
        public Image SearchTextMode => GetImage();
        public Image SelectOpenTicket => GetImage();
        public Image SelectSaleLocation => GetImage();
        public Image SelectTicketInLocation => GetImage();
        public Icon ServerError => GetIcon();
        public Icon ServerOK => GetIcon();
        public Image ServiceCharge => GetImage();
        public Image SetMinTicketAmount => GetImage();
        public Image SetTicketDiscounts => GetImage();
        public Image SetTicketLineCreator => GetImage();
        public Image SetTicketLineDiscount => GetImage();
        public Image SetTicketLinePreparationOrder => GetImage();
        public Image SetTicketPriceList => GetImage();
        public Image ShowAppointments => GetImage();
        public Image ShowDeliveryNotes => GetImage();
        public Image ShowPayments => GetImage();
        public Image ShowRecentSalesByCustomer => GetImage();
        public Image ShowSaleOrders => GetImage();
        public Image ShowSalesOrdersPreparation => GetImage();
        public Image ShowTakeOutOrders => GetImage();
        public Image ShowTakeOutOrders_New => GetImage();
        public Image SplitTicket => GetImage();
        public Image StartTakeOutOrder => GetImage();
        public Image SystemStatus => GetImage();
        public Image TableCompanions => GetImage();
        public Image TicketFriendlyName => GetImage();
        public Image TicketGift => GetImage();
        public Image TipSettings => GetImage();
        public Image TrainingSessions => GetImage();
        public Image ViewTicket => GetImage();
        public Image ViewTicketAuditory => GetImage();

        private Image GetImage([CallerMemberName] string name = null)
        {
            // SizeFor picks the edge from the name: "EuroCoin050_66" gives 66, "Delete16" gives
            // 16, "Logo" gives 48.
            return (Image) Get(name, () => Draw(name, SizeFor(name)));
        }

        private Icon GetIcon([CallerMemberName] string name = null)
        {
            // The Icon wraps the HICON of a 32-pixel picture drawn like the others; only the Icon
            // goes into the cache.
            return (Icon) Get(name, () => Icon.FromHandle(Draw(name, 32).GetHicon()));
        }

        private object Get(string name, Func<object> create)
        {
            // The lock covers lookup and creation together, so two threads asking for the same
            // name at once get one picture, and drawing runs under the lock.
            lock (pictures)
            {
                object picture;
                // If create throws, nothing is stored and the next call for that name tries again.
                if (!pictures.TryGetValue(name, out picture))
                {
                    picture = create();
                    pictures[name] = picture;
                }
                return picture;
            }
        }

        private static int SizeFor(string name)
        {
            // "_66" is tested first because it is the more specific suffix; any name whose last
            // two characters are "16" counts as 16 pixels.
            if (name.EndsWith("_66"))
            {
                return 66;
            }
            return name.EndsWith("16") ? 16 : 48;
        }

        private Bitmap Draw(string name, int size)
        {
            var bitmap = new Bitmap(size, size);
            using (var g = Graphics.FromImage(bitmap))
            using (var path = RoundedSquare(size))
            using (var back = new SolidBrush(ColorFor(name)))
            using (var font = new Font(FontFamily.GenericSansSerif, size / 3.2f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.FillPath(back, path);
                // The label is centred over the whole square in white, on top of the rounded fill.
                g.DrawString(LabelFor(name), font, Brushes.White, new RectangleF(0, 0, size, size), format);
            }
            return bitmap;
        }

        private static GraphicsPath RoundedSquare(int size)
        {
            var path = new GraphicsPath();
            // Corner arc diameter is a quarter of the edge, at least 2: 48 gives 12, 16 gives 4,
            // 66 gives 16.
            int d = Math.Max(2, size / 4);
            // Arcs end at size - 1 so the right and bottom edges fall on the last pixel row and
            // column, not one past them.
            int s = size - 1;
            // Arcs go clockwise from the top-left corner, each sweeping 90 degrees; GraphicsPath
            // joins consecutive arcs with straight sides, and CloseFigure adds the left side.
            path.AddArc(0, 0, d, d, 180, 90);
            path.AddArc(s - d, 0, d, d, 270, 90);
            path.AddArc(s - d, s - d, d, d, 0, 90);
            path.AddArc(0, s - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The same name always gets the same hue; a dark skin draws it darker.
        /// </summary>
        private Color ColorFor(string name)
        {
            // Hash seeded with 17 and multiplied by 31 for each character, wrapping on overflow,
            // so a given name yields the same hue in every run.
            int hash = name.Aggregate(17, (h, c) => unchecked(h * 31 + c));
            // Masking the sign bit makes the hash non-negative before % 360, so the hue is a whole
            // number from 0 to 359.
            double hue = (hash & 0x7fffffff) % 360;
            // Saturation is fixed at 0.55; value is 0.55 for a dark skin and 0.75 for a light one,
            // so the brightest channel is 140 dark and 191 light.
            return FromHsv(hue, 0.55, skin.IsDark ? 0.55 : 0.75);
        }

        /// <summary>
        /// EuroNote50_66 gives "50€", EuroCoin050_66 "50c", EuroCoin200_66 "2€"; other names give
        /// the capitals of their first two words, e.g. "DT" for DeleteTicketLine.
        /// </summary>
        private static string LabelFor(string name)
        {
            // The "_66" suffix is removed first, so what follows EuroNote or EuroCoin is only the
            // value.
            var core = name.EndsWith("_66") ? name.Substring(0, name.Length - 3) : name;
            if (core.StartsWith("EuroNote"))
            {
                // The note value is copied as written: "EuroNote5_66" gives "5€".
                return core.Substring("EuroNote".Length) + "€";
            }
            if (core.StartsWith("EuroCoin"))
            {
                // int.Parse accepts leading zeros, so "001" gives 1; every coin property shown
                // ends in digits only.
                int cents = int.Parse(core.Substring("EuroCoin".Length));
                // Values of 100 cents and above become euros by integer division: 100 gives "1€",
                // 200 gives "2€"; below that, "050" gives "50c".
                return cents >= 100 ? cents / 100 + "€" : cents + "c";
            }
            // The first two capitals are kept: "AddLoyaltyInfo" gives "AL", "PLU" gives "PL", "OK"
            // stays "OK"; digits are ignored, so "Add16" gives "A".
            var capitals = core.Where(char.IsUpper).Take(2).ToArray();
            // A name with no capital letter falls back to its first character upper-cased.
            return capitals.Length > 0 ? new string(capitals) : core.Substring(0, 1).ToUpperInvariant();
        }

        private static Color FromHsv(double hue, double saturation, double value)
        {
            // Hue / 60 picks one of six sectors and f is the fraction within it; % 6 maps a hue of
            // 360 to sector 0.
            int sector = (int) (hue / 60) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);
            // Light skin at hue 200: sector 3, f = 0.333, v = 191, p = (int)(0.75 * 0.45 * 255) =
            // 86, q = (int)(0.75 * 0.8167 * 255) = 156, giving (86, 156, 191).
            int v = (int) (value * 255);
            int p = (int) (value * (1 - saturation) * 255);
            int q = (int) (value * (1 - f * saturation) * 255);
            int t = (int) (value * (1 - (1 - f) * saturation) * 255);
            switch (sector)
            {
                case 0: return Color.FromArgb(v, t, p);
                case 1: return Color.FromArgb(q, v, p);
                case 2: return Color.FromArgb(p, v, t);
                case 3: return Color.FromArgb(p, q, v);
                case 4: return Color.FromArgb(t, p, v);
                default: return Color.FromArgb(v, p, q);
            }
        }
    }
}
