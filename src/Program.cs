using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Facilities.classes;
using Presentation.Infra.Context;

namespace GarraNo
{
    /// <summary>
    /// The start: signs the user in and runs the main window. Errors reach the user as the
    /// program's own message, never as a crash.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The ERP's numbers and dates are Brazilian (its XML import reads "12,5" as 12.5).
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => MostraErro(e.Exception);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            try
            {
                Login.Entra();
            }
            catch (Exception ex)
            {
                MostraErro(ex);
                return;
            }
            Application.Run(new FPrincipal());
        }

        public static void MostraErro(Exception ex)
        {
            Console.Error.WriteLine(ex);
            MessageBox.Show(ex.Message, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
