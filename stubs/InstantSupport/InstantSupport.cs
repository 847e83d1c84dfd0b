// Stands in for InstantSupport.exe, the remote-support tool that the point of sale's "Activar"
// (remote support) starts from its own folder: a program through which a technician controls this
// machine, which is not shipped and cannot be had. This plain stand-in opens one window saying that
// a remote-support session would wait here for the technician, until it is closed.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace InstantSupport
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form
            {
                Text = "Asistencia remota",
                ClientSize = new Size(480, 120),
                StartPosition = FormStartPosition.CenterScreen,
            };
            form.Controls.Add(new Label
            {
                Text = "Aquí esperaría una sesión de asistencia remota a que el técnico se conecte.\r\n\r\n" +
                       "(Programa sustituto: la herramienta de asistencia remota no está instalada.)",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
            });
            Application.Run(form);
        }
    }
}
