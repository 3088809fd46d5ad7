using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC;

namespace SidekickPC.Tests
{
    // Start page > Network unit, run in the test program (MainFormTests.Main) from a working folder
    // the test makes: the arguments set the FUMS service's address, then fill the screen's fields
    // (field=value) and press its buttons (handler names); the screen's fields, messages and message
    // boxes are written out after each button.
    public static class NetworkUnitScreen
    {
        internal static int Run(string[] args)
        {
            ApplicationSettings.FumsManagementUrl = args[1];
            ApplicationSettings.UserName = "tech";
            // The program reads the web-service password decrypted.
            ApplicationSettings.Password = SecurityHelper.EncryptString("secret");
            ApplicationSettings.NetworkUnit_LastAssociateList = "[]";
            var main = new Form { IsMdiContainer = true };
            main.Show();
            // As frmStart opens it.
            var form = new frmNetworkUnit((short)ApplicationSettings.Communication_SerialPort) { MdiParent = main };
            form.Show();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Console.WriteLine("message=" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            Func<string, Control> control = name => (Control)typeof(frmNetworkUnit).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            string[] fields = { "mac=txtMacOriginal", "spare=cmbMacSpare", "pnc=txtPNC", "elc=txtELC", "sn=txtSN" };
            foreach (string step in args.Skip(2))
            {
                string[] field = step.Split('=');
                if (field.Length == 2)
                {
                    control(fields.Single(f => f.StartsWith(field[0] + "=")).Split('=')[1]).Text = field[1];
                    continue;
                }
                typeof(frmNetworkUnit).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Console.WriteLine(step + ": " + string.Join(" ", fields.Select(f => f.Split('=')[0] + "=" + control(f.Split('=')[1]).Text)) +
                    " messages=" + control("txtMessages").Text.Replace(Environment.NewLine, "|"));
            }
            Console.WriteLine("associations=" + ApplicationSettings.NetworkUnit_LastAssociateList);
            // The board stand-in's memory at the symbols' addresses (SymbolFiles of the working folder).
            var memory = new byte[12];
            DaasAPI.SetupCom((short)ApplicationSettings.Communication_SerialPort, 9600, 3000);
            DaasAPI.SendRead((short)ApplicationSettings.Communication_SerialPort, 0x1000, 12, ref memory);
            Console.WriteLine("memory=" + BitConverter.ToString(memory));
            return 0;
        }
    }
}
