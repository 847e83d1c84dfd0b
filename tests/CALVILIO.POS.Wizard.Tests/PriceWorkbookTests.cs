using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.ExcelIntegration.Impl;
using CALVILIO.POS.Server.Services.Impl;
using Xunit;

namespace CALVILIO.POS.Wizard.Tests
{
    public class PriceWorkbookTests
    {
        /// <summary>
        /// The Wizard's price workbook: the gateway copies xlsx.template from beside the program,
        /// adds the price table's sheet, and the import reads the sheet back by its name.
        /// </summary>
        [Fact]
        public void ThePriceTableIsWrittenOnTheTemplateBesideTheProgramAndReadBack()
        {
            var assembler = new ProductPriceTableAssembler();
            var table = assembler.CreatePriceTable(new ProductPriceForEditionDTO[0], false);
            table.Rows.Add(7, "Agua", "Bebidas");
            var gateway = new ExcelGateway(new FileSystem());

            var workbook = gateway.SaveToBytes(table);

            Assert.Equal(new[] { assembler.TableName }, gateway.GetTableNames(workbook));
            var read = gateway.Load(workbook, assembler.TableName);
            Assert.Equal(1, read.Rows.Count);
            Assert.Equal("Agua", read.Rows[0][1]);
        }
    }
}
