/*
 * Builds the refund-voucher template for a POS by pairing its invoice print template, which must
 * be ESC/POS, with a body text read from disk. The body file is chosen by the template's column
 * count, so each column width needs its own file under the application's templates folder.
 */
using System.IO;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class RefundVoucherTemplateFactory : IRefundVoucherTemplateFactory
    {
        private readonly IFileSystem fileSystem;
        private readonly ISystemEnvironment systemEnvironment;

        public RefundVoucherTemplateFactory(IFileSystem fileSystem, ISystemEnvironment systemEnvironment)
        {
            this.fileSystem = fileSystem;
            this.systemEnvironment = systemEnvironment;
        }

        public RefundVoucherPrintTemplate Create(PosBase pos)
        {
            // When As yields null, a DomainException with a localized configuration message is
            // thrown.
            var template = pos.BasicInvoiceOptions.PrintTemplate.As<EscPosTemplate>()
                ?? throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_CONFIGURATION_TO_PRINT_REFUND_VOUCHER));
            var bodyContent = GetBodyContent(template.Configuration.NumberOfColumns);
            return new RefundVoucherPrintTemplate(template, bodyContent);
        }

        private string GetBodyContent(int numberOfColumns)
        {
            // For example, 48 columns gives templates\Voucher_Refund_48.fst, resolved under
            // ApplicationLocation.
            var bodyFilename = $@"templates\Voucher_Refund_{numberOfColumns}.fst";
            var bodyPath = Path.Combine(systemEnvironment.ApplicationLocation, bodyFilename);
            return fileSystem.ReadAllText(bodyPath);
        }
    }
}
