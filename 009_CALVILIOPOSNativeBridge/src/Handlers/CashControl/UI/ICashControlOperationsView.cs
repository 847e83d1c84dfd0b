using System.Windows.Forms;

using CALVILIO.POS.ApplicationCore.Infrastructure.Extensions;
using CALVILIO.POS.Common.Printing.DTOs;
using CALVILIO.POS.Common.Reporting.DTOs;
using CALVILIO.POS.Common.Reporting.PDFBuilders.DTOs;
using CALVILIO.POS.Printing.SDK;
using CALVILIO.SDK.PrinterCALVILIO.Model;
using CALVILIO.POS.Bus.Licensing.DTO;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Services;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Queries;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    /// <summary>
    /// View side of the operations screen; the presenter drives it through these members.
    /// </summary>
    public interface ICashControlOperationsView : IView<ICashControlOperationsPresenter>
    {
        void SetVisible(bool value);

        /// <summary>
        /// Fills the screen from the context the presenter was given.
        /// </summary>
        void BindTo(CashControlOperationsContext context);
    }
}
