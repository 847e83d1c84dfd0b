/*
 * Imports coupons keyed by their code. SaveItem leaves a consumed coupon alone and logs it,
 * deletes and recreates an unconsumed one, and creates an unknown code fresh. Creation resolves
 * the settings, validates the mix of validity dates, picks one of four Coupon factories and saves
 * through the repository. When PrintAtPosId is given, it also prints on that POS's coupon printer.
 * Invalid references or date combinations raise ArgumentException with a localized message.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using NHibernate;
using System.Linq;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class CouponImporter<TDocument> : Importer<TDocument, CouponModel>
    {
        private readonly ICouponRepository couponRepository;
        private readonly ICouponPrintingService couponPrintingService;
        private readonly ICompanyRepository companyRepository;

        public CouponImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore, ICouponRepository couponRepository, ICouponPrintingService couponPrintingService, ICompanyRepository companyRepository)
            : base(logger, validator, reader, settingsStore)
        {
            this.couponRepository = couponRepository;
            this.couponPrintingService = couponPrintingService;
            this.companyRepository = companyRepository;
        }

        protected override string ElementName
        {
            get { return "Coupons"; }
        }

        protected override void SaveItem(CouponModel model, GlobalData global)
        {
            var coupon = UnitOfWork.CurrentSession.QueryOver<Coupon>().Where(x => x.Code == model.Code).SingleOrDefault();
            if (coupon == null) {
                SaveCoupon(model, global);
            } else {
                // Consumed coupons are never replaced: the incoming entry is discarded with an
                // info log and the stored coupon stays as it is.
                if (coupon.IsConsumed) {
                    logger.InfoFormat("Descartando entrada con código {0} porque ya ha sido consumido", model.Code);
                    return;
                }
                UnitOfWork.CurrentSession.Delete(coupon);
                // Flushing here pushes the delete to the database before the replacement, which
                // carries the same code, is saved.
                UnitOfWork.Current.Flush();
                SaveCoupon(model, global);
            }
        }

        private void SaveCoupon(CouponModel model, GlobalData global)
        {
            // SettingsId must name existing CouponSettings, otherwise the item fails before
            // anything is saved.
            var couponSettings = UnitOfWork.CurrentSession.Get<CouponSettings>(model.SettingsId);
            if (couponSettings == null) {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_COUPON_SETTINGS_ID_NOT_VALID, model.SettingsId));
            }

            var coupon = CreateCoupon(model, couponSettings);
            couponRepository.Save(coupon);
            // Printing happens only after the coupon has been passed to the repository, and only
            // when PrintAtPosId is present.
            model.PrintAtPosId.IfPresent(posId => PrintCoupon(coupon, posId, global));
        }

        private void PrintCoupon(Coupon coupon, int posId, GlobalData global)
        {
            // The POS must be in the import's global list and not deleted. The print data uses the
            // company, User.Null and an empty string.
            var pos = global.PosList.SingleOrDefault(x => x.Id == posId);
            if (pos == null || pos.DeletionDate.HasValue) {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_COUPON_SETTINGS_POS_ID_NOT_VALID, posId));
            }
            var company = companyRepository.Get();
            var data = new CouponPrintData(company, User.Null, pos, string.Empty, coupon);
            couponPrintingService.PrintCoupon(data, pos.CouponPrinter);
        }

        private Coupon CreateCoupon(CouponModel model, CouponSettings couponSettings)
        {
            EnsureDatesAreValid(model);
            // Precedence is an explicit non-null ValidUntil, then a ValidFrom/ValidTo range, then
            // the settings' DurationInDays, then unlimited validity. A ValidUntil present but null
            // falls through, and since ValidFrom and ValidTo are then excluded, the settings
            // decide.
            if (model.ValidUntil.IsPresent && model.ValidUntil.HasValue) {
                return Coupon.CreateUnassignedValidUntilDate(couponSettings, model.Code, model.CreatedAt, model.ValidUntil.Value);
            }
            if (model.ValidFrom.IsPresent) {
                // ValidTo is present here because EnsureDatesAreValid rejects ValidFrom without
                // it.
                return Coupon.CreateUnassignedValidInDateRange(couponSettings, model.Code, model.CreatedAt, model.ValidFrom.Value, model.ValidTo.Value);
            }
            if (couponSettings.DurationInDays.HasValue) {
                // Counts from midnight of the creation day: created at 18:00 with DurationInDays
                // 7, the coupon ends at 00:00 seven days after that day.
                return Coupon.CreateUnassignedValidUntilDate(couponSettings, model.Code, model.CreatedAt, model.CreatedAt.Date.AddDays(couponSettings.DurationInDays.Value));
            }
            return Coupon.CreateUnassignedValidAlways(couponSettings, model.Code, model.CreatedAt);
        }

        private void EnsureDatesAreValid(CouponModel model)
        {
            // With no date given there is nothing to check.
            if (!model.ValidUntil.IsPresent && !model.ValidFrom.IsPresent && !model.ValidTo.IsPresent) {
                return;
            }
            if (model.ValidUntil.IsPresent) {
                if (model.ValidFrom.IsPresent || model.ValidTo.IsPresent) {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_COUPON_CANNOT_HAVE_VALID_UNTIL_MIXED_WITH_VALID_FROM_AND_VALID_TO, model.Code));
                }
            }
            // XOR is true when exactly one of ValidFrom and ValidTo is given, so a range needs
            // both ends.
            if (model.ValidFrom.IsPresent ^ model.ValidTo.IsPresent) {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_COUPON_MUST_HAVE_BOTH_VALID_FROM_AND_VALID_TO, model.Code));
            }
            if (model.ValidFrom.IsPresent && model.ValidTo.IsPresent) {
                var validFrom = model.ValidFrom.Value;
                var validTo = model.ValidTo.Value;
                // Equal bounds are rejected too, so ValidFrom must be strictly earlier than
                // ValidTo.
                if (validFrom >= validTo) {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_COUPON_INVALID_FROM_AND_VALID_TO, model.Code));
                }
            }
        }

        protected override string FormatErrorMessage(CouponModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_COUPON, item.Code);
        }

        protected override Func<CouponModel, object> SortExpression
        {
            get { return x => x.CreatedAt; }
        }
    }

    [SerializeAs("Coupon")]
    public class CouponModel
    {
        public int SettingsId { get; set; }
        public string Code { get; set; }
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Three states: absent, present but null, or a date. Only a non-null value sets an
        /// explicit end date.
        /// </summary>
        public XOptionalNullable<DateTime> ValidUntil { get; set; }
        public XOptional<DateTime> ValidFrom { get; set; }
        public XOptional<DateTime> ValidTo { get; set; }
        public XOptional<int> PrintAtPosId { get; set; }
    }
}
