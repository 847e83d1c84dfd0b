/*
 * Shows a fixed usage message in a message box with a localized caption. The message says that
 * running without parameters opens the configuration screen and describes the --empty and
 * --restaurant switches. The arguments are ignored.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{
    public class ShowHelpCommand : ICommand
    {
        private const string HELP_MESSAGE = "Debe ejecutar esta aplicación sin parámetros para acceder a la pantalla de configuración o \r\n" +
            "utilizar alguno de los siguientes parámetros:\r\n" +
            "\r\n" +
            "    --empty : genera una base de datos vacía\r\n" +
            "    --restaurant : genera una base de datos con datos de ejemplo para un restaurante\r\n";

        public void Execute(CommandLineArgs args)
        {
            MessageBox.Show(HELP_MESSAGE, Localize.Text(Res.Common.WARNING),MessageBoxButtons.OK,MessageBoxIcon.Information);
        }
    }
}
