// Stand-in for the host program (a chromatography data system) that loads this driver: it does the host's
// part and no more, through the driver's own entry classes in RC/Net.
namespace ExampleHost
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.RapidControl.DataInterfaces;
    using Nortadex.Drivers.FusionGC.RC.Net.Configuration;
    using Nortadex.Drivers.FusionGC.RC.Net.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Method;
    using Nortadex.Drivers.FusionGC.RC.Net.Status;
    using Persistent.Drivers.Utilities;

    internal static class Program
    {
        /// <summary>Usage: ExampleHost [instrument address] [--window [screenshot.png]]</summary>
        [STAThread]
        private static int Main(string[] args)
        {
            string address = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : "127.0.0.1";
            int window = Array.IndexOf(args, "--window");

            using (var control = new ControlIF())
            {
                control.SetDeviceConnectionState += state => Console.WriteLine("event: connection state " + state);
                control.SetDeviceRunState += state => Console.WriteLine("event: run state " + state);
                control.LogError += (code, display, invariant) => Console.WriteLine("event: log " + code + ": " + display);

                string response;
                control.DoRequestResponse(ActivateCommunicationRequest(address), out response);
                var reply = DriverRequestSerializationHelper.Deserialize(response);
                Console.WriteLine("== activate communication with " + address + ": success " + reply.Arguments["DriverRequestSuccessParameters"]
                    + " " + reply.Arguments["DriverRequestErrorStringParameters"]);
                string configuration = reply.Arguments["DriverRequestXmlParameters"];

                var config = new ConfigIF();
                config.SetConfigSettings(configuration);
                Console.WriteLine("== configuration read from the instrument");
                Console.WriteLine(config.FormatConfigSettings());
                Console.WriteLine("== trace layout");
                for (int n = 1; n <= config.GetTotalNumberOfChromTraces(); n++)
                {
                    IRCChromTraceInfo chrom;
                    IRCAuxTraceInfo aux;
                    IRCExpectedTraceInfo expected;
                    config.GetChromTraceInfo(n, out chrom);
                    config.GetAuxTraceInfo(n, out aux);
                    config.GetExpectedTraceInfo(n, out expected);
                    Console.WriteLine(n + ": " + chrom.TraceName + " | " + aux.TraceName + " | " + expected.TraceName);
                }

                var process = new ProcessIF();
                process.SetConfigSettings(configuration);
                string method;
                process.GetDefaultMethodSettings(out method);
                process.SetMethodSettings(method);
                Console.WriteLine("== default method");
                Console.WriteLine(method);
                Console.WriteLine(process.FormatMethodSettings());

                Console.WriteLine("== initialize device");
                control.SetConfigSettings(configuration);
                control.InitializeDevice();
                System.Threading.Thread.Sleep(3000);
                string status;
                control.GetDeviceStatus(out status);
                Console.WriteLine("== device status");
                Console.WriteLine(status);

                if (window >= 0)
                {
                    ShowWindow(control, configuration, method, window + 1 < args.Length ? args[window + 1] : null);
                }

                control.TerminateDevice();
            }

            return 0;
        }

        private static string ActivateCommunicationRequest(string address)
        {
            var request = new DriverRequest("DriverRequestActivateCommunication");
            request.Arguments.Add("UseIPAddress", "True");
            request.Arguments.Add("IPAddress", address);
            request.Arguments.Add("HostName", string.Empty);
            return DriverRequestSerializationHelper.Serialize(request);
        }

        /// <summary>One window with the three screens; with a file name it saves a picture and closes.</summary>
        private static void ShowWindow(ControlIF control, string configuration, string method, string screenshot)
        {
            var configUi = new ConfigUI { Dock = DockStyle.Fill };
            configUi.RequestResponse += request =>
            {
                string answer;
                control.DoRequestResponse(request, out answer);
                configUi.ReturnedRequestResponse(answer);
            };
            configUi.SetConfigSettings(configuration);
            var methodUi = new MethodUI { Dock = DockStyle.Fill };
            methodUi.SetConfigSettings(configuration);
            methodUi.SetMethodSettings(method);
            var statusUi = new StatusUI { Dock = DockStyle.Fill };
            statusUi.SetConfigSettings(configuration);

            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (var screen in new Control[] { configUi, methodUi, statusUi })
            {
                var page = new TabPage(screen.GetType().Name);
                page.Controls.Add(screen);
                tabs.TabPages.Add(page);
            }

            var form = new Form { Text = "Fusion GC driver", Size = new Size(1000, 720) };
            form.Controls.Add(tabs);
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (sender, e) =>
            {
                string status;
                control.GetDeviceStatus(out status);
                statusUi.SetDeviceStatus(status);
                if (screenshot == null)
                {
                    return;
                }
                timer.Stop();
                int shot = 0;
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    form.Refresh();
                    Application.DoEvents();
                    using (var bitmap = new Bitmap(form.Width, form.Height))
                    {
                        using (var graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
                        }
                        bitmap.Save(screenshot.Replace(".png", "-" + (++shot) + ".png"));
                    }
                }
                form.Close();
            };
            timer.Start();
            Application.Run(form);
        }
    }
}
