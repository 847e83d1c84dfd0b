/*
 * Exposes a coupon together with its company, user, point of sale and document number as flat
 * string properties for ticket printing. Each public property name doubles as a placeholder,
 * because CouponPrintTemplate validates placeholders by reflecting over this type's properties.
 * Renaming or adding a property therefore changes which placeholders resolve.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Coupons
{
    public class CouponPrintData
    {
        private readonly Company company;
        private readonly User user;
        private readonly PosBase pos;

        private readonly Coupon coupon;
        private readonly string documentNumber;

        public CouponPrintData(Company company, User user, PosBase pos, string documentNumber, Coupon coupon)
        {
            this.company = company;
            this.user = user;
            this.pos = pos;
            this.coupon = coupon;
            this.documentNumber = documentNumber;
        }

        public string Company
        {
            get { return company.FiscalName; }
        }

        public string Cif
        {
            get { return company.Cif; }
        }

        /// <summary>
        /// Fecha física (de "hoy")
        /// </summary>
        public string Date
        {
            // Date and Time come from the coupon's CreationTime, so a reprint shows when the
            // coupon was issued rather than when it was printed.
            get { return coupon.CreationTime.ToString("dd/MM/yyyy"); }
        }

        /// <summary>
        /// Hora física
        /// </summary>
        public string Time
        {
            get { return coupon.CreationTime.ToString("HH:mm"); }
        }

        public string LastValidDate
        {
            // Coupons without a last valid date, whether indefinite or period-based, print an
            // empty string here.
            get { return coupon.LastValidDate.HasValue ? coupon.LastValidDate.Value.ToString("dd/MM/yyyy") : string.Empty; }
        }

        public string DocumentNumber
        {
            get { return documentNumber; }
        }

        public string User
        {
            get { return user.Name; }
        }

        public string CreatedByProduct
        {
            // Both products are optional in the settings, so a missing one prints as an empty
            // string rather than failing.
            get { return coupon.Settings.CreatedBy?.Name ?? string.Empty; }
        }

        public string ConsumedByProduct
        {
            get { return coupon.Settings.ConsumedBy?.Name ?? string.Empty; }
        }

        public string Pos
        {
            get { return pos.Name; }
        }

        public string CouponName
        {
            get { return coupon.Settings.Name; }
        }

        public string CouponCode
        {
            get { return coupon.Code; }
        }

        public CouponPrintTemplate PrintTemplate
        {
            get { return coupon.Settings.PrintTemplate; }
        }

        /// <summary>
        /// Builds a throwaway coupon for previewing a template. The settings have a one-day
        /// duration, so CreateFor gives a random code, a creation time of now and a last valid date
        /// of today.
        /// </summary>
        public static CouponPrintData CreateSample(CouponPrintTemplate template)
        {
            var settings = new CouponSettings("Entrada + Consumición", template, SaleFormat.Base(new Product("Entrada Sábado")),
                                              SaleFormat.Base(new Product("Consumición Copa")), 1);
            var company = new Company(1, "A123123", "Pub Muestra", "La Muestra", "www.sample-venue.example", "info@sample-venue.example", "123123123", new CALVILIO.POS.Common.Restaurant.Address(), "Responsable");
            var user = new User("Cajero");
            var pos = new Pos("TPV Entradas");
            return new CouponPrintData(company, user, pos, "F/41", Coupon.CreateFor(settings, System.Guid.NewGuid()));
        }
    }
}
