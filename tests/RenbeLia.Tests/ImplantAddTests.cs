/*
 * Adding an implant event from the list with devices looked up at the device registry
 * stand-in (the device record and the requests' bodies too), the procedure look-up, and the
 * add form's refusals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Broker;
using RenbeLia.Models;
using RenbeLia.Views;
using Telerik.WinControls.UI;
using Xunit;

namespace RenbeLia.Tests
{
    public class ImplantAddTests
    {
        /// <summary>
        /// Reads a private field of a form by name through TestHost.Field, so the tests drive the
        /// real controls.
        /// </summary>
        private static T F<T>(object owner, string name) => TestHost.Field<T>(owner, name);

        /// <summary>Opens the add form from the list and runs fill on it while it is shown.</summary>
        private static void AddFromList(TestHost host, Action<PatientImplantAdd> fill)
        {
            // The handler is registered first because the click on the list's Add button is what
            // shows the add form.
            TestHost.WhenShown(fill);
            F<ToolStripButton>(host.List, "btnAdd").PerformClick();
        }

        /// <summary>Chooses the first match for text in the look-up dialog the action opens.</summary>
        internal static void Lookup(string text, Action open)
        {
            // In the same order, the handler is registered before open shows the look-up dialog.
            // It types the text, runs the search, picks the first result and confirms.
            TestHost.WhenShown<GeneralLookup>(g =>
            {
                F<TextBox>(g, "tbSearch").Text = text;
                g.RunSearch();
                F<ListBox>(g, "lstResults").SelectedIndex = 0;
                F<Button>(g, "btnOk").PerformClick();
            });
            open();
        }

        private static void LookUpDevice(PatientImplantAdd add, string identifier)
        {
            // A device page has to be added before a search. A search with no page does nothing,
            // as SearchBeforeAnyDeviceIsAddedDoesNotRun expects.
            F<ToolStripButton>(add, "btnDeviceAdd").PerformClick();
            F<RadTextBox>(add, "tbProductID").Text = identifier;
            F<RadButton>(add, "btnSearch").PerformClick();
        }

        private static void SetImplantDate(PatientImplantAdd add, string text)
        {
            ImpreciseDateContainer idc = F<ImpreciseDateContainer>(add, "_idcImplant");
            // The date container's controls are used while its popup is open. It takes a partial
            // date such as "03/2024", which the single OK button in its single panel commits.
            F<RadPopupEditor>(add, "peImplantDate").PopupEditorElement.ShowPopup();
            idc.tbValue.Text = text;
            idc.PanelContainer.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        }

        [Fact]
        public void AddedImplantWithLookedUpDevicesIsStoredAndListed() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                AddFromList(host, add =>
                {
                    F<RadDropDownList>(add, "cboDeviceType").SelectedIndex = 0;
                    ComboBox site = F<ComboBox>(add, "cboBodyLocation");
                    // The body site is picked by its EasyText rather than by its position in the
                    // list.
                    site.SelectedIndex = site.Items.Cast<DTSSNOMEDItem>().ToList().FindIndex(i => i.EasyText == "Shoulder");
                    F<RadDropDownList>(add, "cboProblem").SelectedIndex = 0;
                    // Facility and overall implanter come from the general look-up, each taking
                    // the first match for its text.
                    Lookup("east", () => F<SearchTextBox>(add, "stbFacility").OnSearch());
                    Lookup("BAK", () => F<SearchTextBox>(add, "stbImplanterOverall").OnSearch());
                    // The procedure look-up is a separate dialog with its own grid, and the first
                    // row found for "knee" is taken from it.
                    TestHost.WhenShown<ProcedureLookup>(p =>
                    {
                        F<RadTextBox>(p, "tbSearch").Text = "knee";
                        F<RadButton>(p, "btnSearch").PerformClick();
                        RadGridView grid = F<RadGridView>(p, "grdProcedure");
                        grid.CurrentRow = grid.Rows[0];
                        F<RadButton>(p, "btnOk").PerformClick();
                    });
                    F<SearchTextBox>(add, "stbProcedure").OnSearch();
                    SetImplantDate(add, "03/2024");
                    F<RadTextBox>(add, "tbImplantDesc").Text = "Rotator cuff repair anchors";
                    F<RadTextBox>(add, "tbNewComment").Text = "Two anchors placed";
                    // Two devices are added: a bare product identifier and a full UDI whose lot
                    // and serial follow its (10) and (21) prefixes.
                    LookUpDevice(add, "08717648200274");
                    LookUpDevice(add, "(01)00889024123456(17)281231(10)LOT7(21)SN9");
                    // The device looked up last has the selected page, and its title carries the
                    // device and its count, 2.
                    Assert.Equal("PINNACLE CUP/PC-54(2)", F<RadPageView>(add, "pvDevices").SelectedPage.Text);
                    F<RadButton>(add, "btnSave").PerformClick();
                });

                // The save must raise no message, and the new description must appear in the list.
                Assert.Empty(host.Messages);
                Assert.Contains("Rotator cuff repair anchors", host.Shown);
                // The stored record for patient 1 is read back from the broker. Every value typed,
                // looked up or taken from the two device records must appear in it.
                string stored = string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 1));
                foreach (string value in new[] { "03/2024", "Shoulder", "EAST CLINIC", "BAKER,LISA", "27447", "Two anchors placed",
                                                 "FLEXFIX ANCHOR", "468186008", "PINNACLE CUP", "LOT7", "SN9", "Acetabular prosthesis" })
                    Assert.Contains(value, stored);
            }
        });

        [Fact]
        public void ImplanterChosenForADeviceIsStoredWithIt() => TestHost.OnUi(() =>
        {
            // The host is built with 2, and the stored list is read for patient 2, where the
            // implant was added.
            using (TestHost host = new TestHost(2))
            {
                AddFromList(host, add =>
                {
                    F<RadDropDownList>(add, "cboDeviceType").SelectedIndex = 0;
                    F<RadTextBox>(add, "tbImplantDesc").Text = "Suture anchor";
                    SetImplantDate(add, "03/2024");
                    LookUpDevice(add, "08717648200274");
                    // The implanter text is typed before the look-up opened from that box runs
                    // against it.
                    F<SearchTextBox>(add, "stbImplanter").Text = "BAK";
                    Lookup("BAK", () => F<SearchTextBox>(add, "stbImplanter").OnSearch());
                    F<RadButton>(add, "btnSave").PerformClick();
                });

                Assert.Empty(host.Messages);
                // The implanter chosen for the device must reach the stored record.
                Assert.Contains("BAKER,LISA", string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 2)));
            }
        });

        [Fact]
        public void UdiLookUpKeepsReservedCharactersAndTakesALabelWithoutSerial() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                AddFromList(host, add =>
                {
                    // The first UDI has no (21) serial and is still taken. The second keeps + and
                    // & in its lot exactly as typed.
                    LookUpDevice(add, "(01)08717648200274(17)281231(10)LOT5");
                    LookUpDevice(add, "(01)00889024123456(10)L+7&8(21)SN9");
                    // _devLst holds one summary per looked-up device, in the order they were
                    // looked up.
                    List<NLMDeviceSummary> devices = F<List<NLMDeviceSummary>>(add, "_devLst");
                    Assert.Equal(new[] { "LOT5", "L+7&8" }, devices.Select(d => d.Lot_Batch_Number));
                    Assert.Equal("SN9", devices[1].Serial_Number);
                    add.Close();
                });
            }
        });

        [Fact]
        public void SearchBeforeAnyDeviceIsAddedDoesNotRun() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                AddFromList(host, add =>
                {
                    // No device page has been added, so the click must do nothing. The test only
                    // needs it to pass without a failure.
                    F<RadTextBox>(add, "tbProductID").Text = "08717648200274";
                    F<RadButton>(add, "btnSearch").PerformClick();
                    add.Close();
                });
            }
        });

        [Fact]
        public void ResetEmptiesTheWholeDeviceRecord()
        {
            NLMDeviceSummary device = new NLMDeviceSummary { Device_UDI = "(01)08717648200274", Device_ID_IssuingAgency = "GS1",
                ImplantedBy = new NLMDeviceSummary.DeviceImplantedByClass { IEN = 4, Name = "NGUYEN,TOM" } };
            // Reset must empty every field, including the UDI, the issuing agency and the
            // implanter's IEN and name.
            device.Reset();
            Assert.Equal(new object[] { "", "", 0u, "" }, new object[] { device.Device_UDI, device.Device_ID_IssuingAgency, device.ImplantedByIEN, device.ImplantedByName });
        }

        [Fact]
        public void RequestBodiesReachTheServerWhole() => TestHost.OnUi(() =>
        {
            using (new TestHost())
            {
                string login = Constants.UTSLoginAddress + "/cas/v1/api-key";
                // The POST body carries a non-ASCII character. The login form in the reply shows
                // the whole body arrived.
                string post = new WebSupportClient { endPoint = login, contentData = "apikey=LOCALKEY&user=Müller" }.makeRequest();
                // A PUT to the same address gets a 405. makeRequest returns the error text rather
                // than throwing, as the assert on put shows.
                string put = new WebSupportClient { endPoint = login, httpMethod = httpAction.PUT, contentData = "apikey=LOCALKEY" }.makeRequest();

                Assert.Contains("<form action=", post);
                Assert.Contains("(405) Method Not Allowed", put);
            }
        });

        [Fact]
        public void UnknownDeviceAndMissingFieldsStopTheSave() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                AddFromList(host, add =>
                {
                    // An all-zero identifier is not found. Its page is titled "Unknown(1)" and the
                    // product box is cleared.
                    LookUpDevice(add, "00000000000000");
                    Assert.Equal("Unknown(1)", F<RadPageView>(add, "pvDevices").SelectedPage.Text);
                    Assert.Equal("", F<RadTextBox>(add, "tbProductID").Text);
                    // The save is refused, so the form stays visible until the handler closes it.
                    F<RadButton>(add, "btnSave").PerformClick();
                    Assert.True(add.Visible);
                    add.Close();
                });

                // The first message reports the unknown product. The second gathers every missing
                // field and names the 'Unknown' device.
                Assert.Contains("Specified Product was not found", host.Messages[0]);
                Assert.Contains("Device Category is missing.", host.Messages[1]);
                Assert.Contains("An Implant date must be specified.", host.Messages[1]);
                Assert.Contains("'Unknown'", host.Messages[1]);
                // Nothing was saved, so the list still shows only the two active implants.
                Assert.Equal(new[] { "Total hip replacement, right", "Dual chamber pacemaker" }, host.Shown);
            }
        });

        [Fact]
        public void ProcedureLookupFindsIcdEntries() => TestHost.OnUi(() =>
        {
            using (new TestHost())
            {
                Procedure icd = new Procedure();
                // The dialog is shown from its constructor, so the handler comes first. It takes
                // the first row and confirms.
                TestHost.WhenShown<ProcedureLookup>(p => { RadGridView g = F<RadGridView>(p, "grdProcedure"); g.CurrentRow = g.Rows[0]; F<RadButton>(p, "btnOk").PerformClick(); });
                // The "icd:" prefix searches ICD entries, and the chosen procedure is written back
                // through the ref argument.
                new ProcedureLookup("icd:knee", ref icd).Dispose();

                Assert.Equal(new object[] { Constants.CodeSet.ICD, "0SRC0JZ" }, new object[] { icd.CodeSet, icd.Code });
            }
        });

        [Fact]
        public void ProcedureSearchWithoutMatchesLeavesNoEarlierRows() => TestHost.OnUi(() =>
        {
            using (new TestHost())
            {
                Procedure none = new Procedure();
                TestHost.WhenShown<ProcedureLookup>(p =>
                {
                    RadGridView grid = F<RadGridView>(p, "grdProcedure");
                    // The dialog opens already holding rows for "knee". A search with no match
                    // must empty the grid rather than keep them.
                    Assert.NotEqual(0, grid.Rows.Count);
                    F<RadTextBox>(p, "tbSearch").Text = "zzzz";
                    F<RadButton>(p, "btnSearch").PerformClick();
                    Assert.Equal(0, grid.Rows.Count);
                    p.Close();
                });
                new ProcedureLookup("knee", ref none).Dispose();
            }
        });
    }
}
