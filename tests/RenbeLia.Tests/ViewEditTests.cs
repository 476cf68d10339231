/*
 * Viewing and editing a stored implant from the list: the form shows the stored values and
 * Save sends BEHOIMP UPDATE, after which the broker and the list hold the change.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Broker;
using RenbeLia.Models;
using Telerik.WinControls.UI;
using Xunit;

namespace RenbeLia.Tests
{
    public class ViewEditTests
    {
        private static T F<T>(object owner, string name) => TestHost.Field<T>(owner, name);

        [Fact]
        public void EditedCommentAndBodySiteAreStoredAndListed() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                // Rows are in the grid's display order, so index 0 is the first entry shown; the
                // view/edit menu item acts on whichever row is current.
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows[0];
                // The handler is registered before the menu click because the click opens the
                // dialog modally and does not return until it closes. The timer then fires inside
                // the dialog's own message loop, and any assertion failure here closes the dialog
                // and is rethrown by OnUi.
                TestHost.WhenShown<PatientImplantViewEdit>(edit =>
                {
                    Assert.Equal("Orthopedic", F<RadDropDownList>(edit, "cboDeviceType").Text);
                    Assert.Equal("Total hip replacement, right", F<RadTextBox>(edit, "tbImplantDesc").Text);
                    Assert.Equal("PINNACLE CUP", F<RadTextBox>(edit, "tbProduct_BrandName").Text);
                    Assert.Contains("Uncomplicated placement.", F<RadRichTextEditor>(edit, "reComments").Text);
                    ComboBox site = F<ComboBox>(edit, "cboBodyLocation");
                    Assert.Equal("Hip", ((DTSSNOMEDItem)site.SelectedItem).EasyText);
                    // FindIndex looks up the position of the "Knee" entry among the combo's items.
                    site.SelectedIndex = site.Items.Cast<DTSSNOMEDItem>().ToList().FindIndex(i => i.EasyText == "Knee");
                    // Setting SelectedIndex from code does not raise SelectionChangeCommitted in
                    // WinForms, so the protected raiser is invoked directly to run the form's
                    // handler as a user pick would.
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(site, new object[] { EventArgs.Empty });
                    F<RadButton>(edit, "btnPopEditor").PerformClick();
                    F<RadTextBox>(edit, "tbNewComment").Text = "Cup revised";
                    F<RadButton>(edit, "btnEditorSave").PerformClick();
                    // StartsWith checks that the saved comment text ends up at the front of the
                    // existing comments, ahead of "Uncomplicated placement.".
                    Assert.StartsWith("Cup revised", F<RadRichTextEditor>(edit, "reComments").Text);
                    F<RadButton>(edit, "btnSave").PerformClick();
                });
                // The dialog opens here, and the assertions below run only after the handler above
                // has saved and closed it.
                F<ToolStripMenuItem>(host.List, "mnuView_Edit_Device").PerformClick();

                // An empty Messages list means no message box was raised, so saving passed
                // validation without a warning.
                Assert.Empty(host.Messages);
                // The broker's list for patient 1 is read back directly, so the check does not
                // depend on the grid.
                string stored = string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 1));
                Assert.Contains("Cup revised", stored);
                GridViewRowInfo row = host.Grid.MasterTemplate.ChildRows.Single(r => (string)r.Cells["Description"].Value == "Total hip replacement, right");
                // The list's combined column holds the category and body site on separate lines,
                // so "Knee" here shows the grid was refreshed with the edited site.
                Assert.Equal("Orthopedic" + Environment.NewLine + "Knee", row.Cells["DeviceType_BodySite"].Value);
                Assert.Contains("Cup revised", ((PatientImplants_XML.ImplantEntry)row.DataBoundItem).Comments);
            }
        });

        [Fact]
        public void DevicesKeepTheirOwnImplanterWhenTheEntrysChanges() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows[0];
                TestHost.WhenShown<PatientImplantViewEdit>(edit =>
                {
                    // The entry-level implanter is replaced through the shared search helper with
                    // the term "BAK".
                    ImplantAddTests.Lookup("BAK", () => F<SearchTextBox>(edit, "stbImplanterOverall").OnSearch());
                    F<RadButton>(edit, "btnSave").PerformClick();
                });
                F<ToolStripMenuItem>(host.List, "mnuView_Edit_Device").PerformClick();

                Assert.Empty(host.Messages);
                string stored = string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 1));
                // Both names must be stored: the new entry implanter and the device's own
                // implanter, which the entry-level change must not overwrite.
                Assert.Contains("BAKER,LISA", stored);
                Assert.Contains("NGUYEN,TOM", stored);
            }
        });

        [Fact]
        public void InactiveEntryShowsItsInactivationAndAMissingDescriptionIsRefused() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                // Inactive entries are listed only with Show All on; without it, Single would find
                // no "Dental implant, lower jaw" row and throw.
                F<ToolStripButton>(host.List, "btnShowAll").Checked = true;
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows.Single(r => (string)r.Cells["Description"].Value == "Dental implant, lower jaw");
                TestHost.WhenShown<PatientImplantViewEdit>(edit =>
                {
                    Assert.True(F<RadPanel>(edit, "pnlInactive").Visible);
                    Assert.True(F<RadCheckBox>(edit, "cbInactive").Checked);
                    Assert.Equal("Removed", F<RadDropDownList>(edit, "cboInactiveReason").Text);
                    // Only the date part is compared, so any time of day in the picker does not
                    // matter.
                    Assert.Equal(new DateTime(2026, 12, 18), F<RadDateTimePicker>(edit, "dtpInactiveDate").Value.Date);
                    F<RadTextBox>(edit, "tbImplantDesc").Text = "";
                    F<RadButton>(edit, "btnSave").PerformClick();
                    // A refused save leaves the dialog open. It must be closed by hand, or the
                    // modal loop never ends and OnUi times out after 60 seconds.
                    Assert.True(edit.Visible);
                    edit.Close();
                });
                F<ToolStripMenuItem>(host.List, "mnuView_Edit_Device").PerformClick();

                // Single also requires that exactly one message box was raised.
                Assert.Contains("Product Description is missing.", host.Messages.Single());
                // The original description is still stored, so the refused save sent no update.
                Assert.Contains("Dental implant, lower jaw", string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 1)));
            }
        });

        [Fact]
        public void NlmSearchOnAnEntryWithoutDevicesDoesNotRun() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost(2))
            {
                string xml = "<ImplantEntry><PatientDFN>2</PatientDFN><Category>2</Category><Description>Loop recorder</Description><ImplantDate>3240300</ImplantDate></ImplantEntry>";
                // The entry is saved through the broker with no devices, and a local REFRESH event
                // makes the list reload so its row can be selected.
                RpcServer.Call("BEHOIMP SAVE", new object[] { new[] { xml } });
                Desktop.Session.Current.EventFireLocal("REFRESH", "");
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows.Single(r => (string)r.Cells["Description"].Value == "Loop recorder");
                TestHost.WhenShown<PatientImplantViewEdit>(edit =>
                {
                    F<RadTextBox>(edit, "tbProductID").Text = "08717648200274";
                    F<RadButton>(edit, "btnNLMSearch").PerformClick();
                    // Nothing else closes the dialog after the search, so it is closed here to let
                    // the menu click return.
                    edit.Close();
                });
                F<ToolStripMenuItem>(host.List, "mnuView_Edit_Device").PerformClick();

                // No message box means the NLM search produced no prompt or error for an entry
                // without devices.
                Assert.Empty(host.Messages);
            }
        });
    }
}
