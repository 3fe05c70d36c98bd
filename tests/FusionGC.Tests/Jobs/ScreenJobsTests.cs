/*
 * Drives the configuration dialog, method editor and status screen as shown forms: it feeds them
 * XML and simulated input, then reads back what their views display. HelpTopics and
 * MessageBoxRecorder replace the help file and message boxes so topics and messages can be
 * asserted. Show hosts a screen in a visible form, and Find, Select and Row reach into the view
 * tree by control name, combo index and grid row. The dialog talks to a local InstrumentServer
 * through a ControlIF, the status screen reads a kernel's serialized status, and the last test
 * uses the screens' parameterless constructors.
 */
namespace FusionGC.Tests.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Configuration;
    using Nortadex.Drivers.FusionGC.RC.Net.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Method;
    using Nortadex.Drivers.FusionGC.RC.Net.Status;
    using Nortadex.Drivers.FusionGC.Utilities;
    using Nortadex.Drivers.FusionGC.Views.Configuration;
    using Nortadex.Drivers.FusionGC.Views.Method;
    using Nortadex.Drivers.FusionGC.Views.Status;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.TestableControls;
    using Persistent.Drivers.Utilities;
    using Persistent.Drivers.Views;
    using Xunit;

    /// <summary>The window jobs under Xvfb, through their own presenters and views.</summary>
    public class ScreenJobsTests
    {
        /// <summary>Records the help topics instead of opening the help file.</summary>
        private sealed class HelpTopics : IHelpLauncher
        {
            /// <summary>
            /// Topic IDs in the order ShowHelp was called.
            /// </summary>
            public readonly List<string> Topics = new List<string>();

            public void ShowHelp(Control parent, string topicId)
            {
                Topics.Add(topicId);
            }
        }

        /// <summary>Records the message boxes instead of showing them.</summary>
        private sealed class MessageBoxRecorder : IMessageBoxServer
        {
            private readonly List<string> mMessages;

            public MessageBoxRecorder(List<string> messages)
            {
                mMessages = messages;
            }

            /// <summary>
            /// Answers OK to every box, whatever buttons were asked for.
            /// </summary>
            public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                mMessages.Add(text);
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// The form is shown so the screen's controls are created and laid out before the test
        /// works them. Callers dispose the returned form with using.
        /// </summary>
        private static Form Show(Control screen)
        {
            var form = new Form { Size = new Size(1000, 720) };
            screen.Dock = DockStyle.Fill;
            form.Controls.Add(screen);
            form.Show();
            return form;
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants by control name and takes the first match. A missing name
            // throws IndexOutOfRangeException.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Picks an item by setting SelectedIndex on the view's first combo box. Callers pass an
        /// enum cast to int, which assumes the items follow the enum's order.
        /// </summary>
        private static void Select(object enumView, int index)
        {
            ((Control)enumView).Controls.OfType<ComboBox>().First().SelectedIndex = index;
        }

        private static string Row(ITableView table, int row)
        {
            // Joins the cell values with "|", turning a null cell into an empty string, so a test
            // can check a whole row with Contains.
            return string.Join("|", ((TableView)table).ForTestGetDataGrid().Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }

        [Fact]
        public void ConfigurationDialogFetchesTheModulesKeepsTheUsersChoicesAndRefusesABadAddress()
        {
            using (var instrument = new InstrumentServer())
            using (var control = new ControlIF())
            {
                instrument.Start();
                var help = new HelpTopics();
                var view = new ConfigurationView(help);
                var ui = new ConfigUI(view);
                using (Show(ui))
                {
                    // Each request from the dialog goes to ControlIF, and its response is handed
                    // back within the same call.
                    ui.RequestResponse += request =>
                    {
                        string response;
                        control.DoRequestResponse(request, out response);
                        ui.ReturnedRequestResponse(response);
                    };
                    string defaults;
                    new ConfigIF().GetDefaultConfigSettings(out defaults);
                    ui.SetConfigSettings(defaults);
                    // The first status bar item shows the communication result.
                    var status = Find<StatusBarView>(view, "mStatusBarView").Controls.OfType<StatusStrip>().First().Items[0];
                    var activate = Find<TestableButton>(view, "mActivateCommunicationButton");
                    var address = (TextBoxView)view.IPAddressView;

                    // Nothing listens there: the error text, and the tables stay empty.
                    address.ForTestSimulateEnterText("127.0.0.2");
                    activate.ForTestSimulateClick(MouseButtons.Left);
                    Assert.Equal(Nortadex.Drivers.FusionGC.Resource.Resources.CommunicationNotEstablished, status.Text);
                    Assert.DoesNotContain("PN-0001-A", Row(view.GeneralModuleInformationView, 0));

                    // The pressure unit is chosen before the successful activation and is still
                    // kPa in the saved settings, so fetching the modules keeps the user's choice.
                    Select(view.PressureUnitView, (int)PressureUnit.kPa);
                    address.ForTestSimulateEnterText("127.0.0.1");
                    activate.ForTestSimulateClick(MouseButtons.Left);
                    Assert.Equal("Instrument to Controller communication established.", status.Text);
                    Assert.Contains("PN-0001-B", Row(view.GeneralModuleInformationView, 1));
                    // The module count shown comes from the instrument.
                    Assert.Equal("2", view.NumberOfModulesView.Value);

                    // Module B shares C1 while C2 is not connected.
                    Select(view.C1GasConnectorView, (int)CarrierGas.Nitrogen);
                    // Module B's row follows the C1 choice, which is saved both as the global C1
                    // setting and as B's carrier gas.
                    Assert.Contains("Nitrogen", Row(view.GeneralModuleInformationView, 1));
                    Assert.True(ui.ValidateConfigSettings());

                    string xml;
                    ui.GetConfigSettings(out xml);
                    var configuration = new ConfigurationParameters();
                    DeserializationErrorCollection errors;
                    Assert.True(configuration.Deserialize(xml, out errors));
                    // The returned settings hold the part number, module count and B's serial
                    // number from the instrument, plus the address, gas and unit from the user.
                    Assert.Equal("PN-0001", configuration.PartNumber.Value);
                    Assert.Equal(2, configuration.NumberOfModulesInstalled.Value);
                    Assert.Equal("SN0001-B", configuration.ModuleConfiguration.SerialNumber.GetValue(1));
                    Assert.Equal("127.0.0.1", configuration.IPAddress.Value);
                    Assert.Equal(CarrierGas.Nitrogen, configuration.C1GasConnector.ValueAsEnum);
                    Assert.Equal("Nitrogen", configuration.ModuleConfiguration.ModuleCarrierGas.GetValue(1));
                    Assert.Equal(PressureUnit.kPa, configuration.PressureDisplayUnit.ValueAsEnum);

                    // An address with an octet above 255 fails validation.
                    address.ForTestSimulateEnterText("300.0.0.1");
                    Assert.False(ui.ValidateConfigSettings());

                    // The help topic depends on the selected hardware tab: tab 0 gives "1" and tab
                    // 1 gives "2".
                    ui.ShowHelp();
                    Find<TabControl>(view, "mHardwareZonesTabControl").SelectedIndex = 1;
                    ui.ShowHelp();
                    Assert.Equal(new[] { "1", "2" }, help.Topics);
                }
            }
        }

        [Fact]
        public void MethodEditorShowsTheMethodReturnsEditsRefusesBadEntriesAndDrawsTheExpectedTrace()
        {
            string configurationXml;
            // The configuration is read once and the server disposed, because the method editor
            // needs only the XML.
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                configurationXml = Host.ConfigurationFrom(instrument);
            }
            var configuration = new ConfigurationParameters();
            DeserializationErrorCollection errors;
            Assert.True(configuration.Deserialize(configurationXml, out errors));
            var method = new MethodParameters(configuration);
            method.ConfigurationChanged();
            // These non-default values make it visible on screen that the method was loaded.
            method.SamplingTime.Value = 30;
            method.ModuleParameters[1].InjectorTemperature.Value = 85;

            var help = new HelpTopics();
            var view = new MethodView(help);
            var ui = new MethodUI(view);
            var logged = new List<string>();
            var traces = new List<Tuple<int, double[]>>();
            ui.LogEntry += (display, invariant) => logged.Add(display);
            ui.UpdateExpectedTrace += (n, time, data) => traces.Add(Tuple.Create(n, data));
            var messages = new List<string>();
            // The message box server is static and shared, so it is replaced here and reset in
            // finally, even when an assertion fails.
            MessageBoxServer.MainServer = new MessageBoxRecorder(messages);
            try
            {
                using (Show(ui))
                {
                    ui.SetConfigSettings(configurationXml);
                    var tabs = Find<TabControl>(view, "mHardwareZonesTabControl");
                    // The two-module configuration gives the editor three hardware tabs.
                    Assert.Equal(3, tabs.TabCount);

                    ui.SetMethodSettings(method.Serialize());
                    Assert.Equal("30", view.SamplingTimeView.Value);
                    Assert.Equal("85", view.ModuleBMethodView.InjectorTemperatureView.Value);
                    // A malformed method logs one entry and leaves the shown values as they were.
                    ui.SetMethodSettings("<Root>");
                    Assert.Single(logged);
                    Assert.Equal("30", view.SamplingTimeView.Value);

                    var injector = (TextBoxView)view.ModuleAMethodView.InjectorTemperatureView;
                    injector.ForTestSimulateEnterText("95");
                    // Cleared after the injector edit so that only the trace update from the grid
                    // edit below is counted.
                    traces.Clear();
                    // Grid column 2 is the set point of module B's first program row.
                    ((TableView)view.ModuleBMethodView.ColumnTemperatureProgramView.TableView).ForTestGetDataGrid().Rows[0].Cells[2].Value = "60";
                    // Validation accepts both edits without any message box.
                    Assert.True(ui.ValidateMethodSettings());
                    Assert.Empty(messages);

                    string xml;
                    ui.GetMethodSettings(out xml);
                    var edited = new MethodParameters(configuration);
                    Assert.True(edited.Deserialize(xml, out errors));
                    Assert.Equal(95, edited.ModuleParameters[0].InjectorTemperature.Value);
                    // Module A takes the typed 95, while B keeps the 85 loaded earlier.
                    Assert.Equal(85, edited.ModuleParameters[1].InjectorTemperature.Value);
                    // The grid edit raised exactly one trace update. It is for trace 2, module B,
                    // and starts at the new 60.
                    Assert.Equal(2, traces.Single().Item1);
                    Assert.Equal(60, traces.Single().Item2[0]);

                    // A value of 9999 fails validation with one message, and that message names
                    // module A.
                    injector.ForTestSimulateEnterText("9999");
                    Assert.False(ui.ValidateMethodSettings());
                    Assert.Contains("Module A", messages.Single());

                    // In the method editor, tabs 0 and 1 give help topics "4" and "5".
                    ui.ShowHelp();
                    tabs.SelectedIndex = 1;
                    ui.ShowHelp();
                    Assert.Equal(new[] { "4", "5" }, help.Topics);
                }
            }
            finally
            {
                MessageBoxServer.Reset();
            }
        }

        [Fact]
        public void StatusScreenShowsTheInstalledModulesAndTheStatusTheInstrumentReports()
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                // B's injector value is set on the server before anything is read, so a later 70
                // in the status can only have come from the instrument.
                instrument.SetValue("/methods/userMethods/EZChromMethod/modules/moduleB/devices/injectorDieHeater/profile", "70");
                string configurationXml = Host.ConfigurationFrom(instrument);
                var help = new HelpTopics();
                var view = new StatusView(help);
                var ui = new StatusUI(view);
                var logged = new List<string>();
                ui.LogEntry += (display, invariant) => logged.Add(display);
                using (var dispatcher = new KernelToControlIFEventsDispatcher())
                using (IKernel kernel = new KernelFactory().CreateDriverKernel(dispatcher))
                using (Show(ui))
                {
                    ui.SetConfigSettings(configurationXml);
                    // Only the two installed modules get visible status panels out of the four.
                    Assert.Equal(new[] { true, true, false, false }, new[] { view.ModuleAStatusView, view.ModuleBStatusView, view.ModuleCStatusView, view.ModuleDStatusView }.Select(m => m.IsVisible));
                    Assert.True(((Control)view.InletTemperatureView).Visible);

                    kernel.DeserializeConfiguration(configurationXml);
                    kernel.DriverRequest(Host.ActivateRequest());
                    string status = kernel.SerializeStatus();
                    // Polls the serialized status every 100 ms, for up to 20 s, until the
                    // instrument's 70 appears in it.
                    for (var deadline = DateTime.Now.AddSeconds(20); !status.Contains(">70<") && DateTime.Now < deadline; status = kernel.SerializeStatus())
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    ui.SetDeviceStatus(status);
                    Assert.Equal("Online", view.CommunicationStateView.Value);
                    Assert.Equal("100", view.InletTemperatureView.SetPointValue);
                    Assert.Equal("90", view.ModuleAStatusView.InjectorTemperatureView.ActualValue);
                    Assert.Equal("70", view.ModuleBStatusView.InjectorTemperatureView.ActualValue);
                    Assert.Equal("50.0", view.ModuleBStatusView.ColumnTemperatureView.SetPointValue);
                    Assert.Equal("60", view.ModuleBStatusView.FlowManifoldHeaterView.Value);
                    Assert.Empty(logged);

                    // An empty status is logged once and leaves the previous values on screen.
                    ui.SetDeviceStatus(string.Empty);
                    Assert.Single(logged);
                    Assert.Equal("70", view.ModuleBStatusView.InjectorTemperatureView.ActualValue);

                    ui.ShowHelp();
                    Assert.Equal(new[] { "3" }, help.Topics);
                }
            }
        }

        [Fact]
        public void TheHostsScreensTakeTheConfigurationLogABrokenOneAndOpenHelpWithoutTheHelpFile()
        {
            string defaults;
            new ConfigIF().GetDefaultConfigSettings(out defaults);
            var logged = new List<string>();
            // Built with their parameterless constructors, so each screen sets up its own view and
            // help launcher.
            var config = new ConfigUI();
            var method = new MethodUI();
            var status = new StatusUI();
            config.LogEntry += (display, invariant) => logged.Add(display);
            method.LogEntry += (display, invariant) => logged.Add(display);
            status.LogEntry += (display, invariant) => logged.Add(display);
            using (var form = new Form())
            {
                // All three screens are hosted and shown in one form before any settings arrive.
                form.Controls.AddRange(new Control[] { config, method, status });
                form.Show();
                config.SetConfigSettings(defaults);
                method.SetConfigSettings(defaults);
                status.SetConfigSettings(defaults);
                // All three screens accept the defaults without a log entry.
                Assert.Empty(logged);

                config.SetConfigSettings("<Root>");
                method.SetConfigSettings("<Root>");
                status.SetConfigSettings("<Root>");
                // Each screen logs its malformed configuration once, giving three entries in all.
                Assert.Equal(3, logged.Count);

                // The real launcher: under Mono, Help.ShowHelp returns without the .chm.
                config.ShowHelp();
                method.ShowHelp();
                status.ShowHelp();
            }
        }
    }
}
