/*
 * Loads the add-in through the test map and checks three things: its startup hook, the two buttons
 * in the manifest, and quick export of the item picked in the table of contents. Each test calls
 * TestHost.Open first, which builds a new map and loads the add-in again. Quick export writes its
 * sheet to standard output, and TestHost.Output turns that into lines: the layer name, a header
 * row of field aliases, then one tab-separated row per record.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ArcExcel.Internal;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using Xunit;

namespace ArcExcel.Tests
{
    public class AddInTests
    {
        private const string Expired = "ArcExcel has expired.  Please contact Melnovel Valritor - support@vendor.example for more details...";

        [Fact]
        public void TheStartupObjectKeepsTheFirstHookUntilShutdown()
        {
            TestHost.Open();
            // Open has already loaded the add-in, so the hook is cleared here to start from a
            // known state.
            AddInStartupObject.GetThis().Unload();
            Assert.Null(AddInStartupObject.GetHook<IMxApplication>());

            AddInStartupObject addIn = new AddInStartupObject();
            Assert.True(addIn.Load(TestHost.App));
            Assert.Same(TestHost.App, AddInStartupObject.GetHook<IMxApplication>());
            Assert.Same(TestHost.App, ArcMap.Application);
            Assert.Same(TestHost.Document, ArcMap.Document);

            // A second application is refused while the first is hooked: Load returns false and
            // the hook stays on the first application.
            Assert.False(new AddInStartupObject().Load(new MxApplication()));
            Assert.Same(TestHost.App, AddInStartupObject.GetHook<IMxApplication>());

            addIn.Unload();
            Assert.Null(AddInStartupObject.GetHook<IMxApplication>());
            // After Unload the slot is free again, so loading into the same application succeeds.
            Assert.True(new AddInStartupObject().Load(TestHost.App));
        }

        [Theory]
        [InlineData(0, "ArcExcel", typeof(ArcExcel_ApplicationButton))]
        [InlineData(1, "Quick Export", typeof(ArcExcel_QuickExport))]
        public void EachButtonOfTheManifestIsEnabledAndItsClickShowsOnlyTheExpiryMessage(int index, string caption, Type type)
        {
            TestHost.Open();
            var button = TestHost.Manifest.CreateButtons(TestHost.Library)[index];
            Assert.Equal(caption, button.Key);
            Assert.IsType(type, button.Value);

            button.Value.Update();
            Assert.True(button.Value.Enabled);
            string[] sheet = null;
            // The click must show exactly one message box, with the expiry text, and write no
            // sheet.
            Assert.Equal(new[] { Expired }, TestHost.Messages(() => sheet = TestHost.Output(button.Value.Click)));
            Assert.Empty(sheet);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is ArcExcel_Form);
        }

        [Fact]
        public void QuickExportShowsTheSelectedLayersDefinitionQueryRowsWithDescriptions()
        {
            TestHost.Open();
            TestHost.WellsLayer.DefinitionExpression = "WELL_TYPE = 1";
            ((ContentsView)TestHost.Document.CurrentContentsView).SelectedItem = TestHost.WellsLayer;

            // Only rows 1 and 3 have WELL_TYPE 1. Codes become descriptions: subtype 1 gives
            // Water, Status 1 gives Active, and PUMP 2 under subtype 1 gives Electric. The null
            // Status of row 3 stays empty, and SHAPE and the hidden NOTES field are left out.
            Assert.Equal(new[]
            {
                "Wells",
                "OBJECTID\tWell Type\tStatus\tDepth\tOwner\tPump Type",
                "1\tWater\tActive\t120\tSmith\tHand",
                "3\tWater\t\t80\tJones\tElectric"
            }, TestHost.Output(() => new ArcExcel_appCode().QuickExport()));
        }

        [Fact]
        public void QuickExportShowsOnlyTheSelectedFeatures()
        {
            TestHost.Open();
            TestHost.WellsLayer.Selection.Add(TestHost.WellRows[1]);
            // Nothing is selected in the current view, so the next view's item is exported.
            ((ContentsView)TestHost.Document.get_ContentsView(1)).SelectedItem = TestHost.WellsLayer;

            string[] sheet = TestHost.Output(() => new ArcExcel_appCode().QuickExport());
            // Row 2 is subtype 2, so its PUMP code 2 reads Submersible from that subtype's domain.
            // The text owner 0042 gets a leading apostrophe so the sheet keeps its zeros.
            Assert.Equal(new[] { "Wells", "OBJECTID\tWell Type\tStatus\tDepth\tOwner\tPump Type", "2\tOil\tAbandoned\t300\t'0042\tSubmersible" }, sheet);
        }

        [Fact]
        public void QuickExportOfARowItCannotReadShowsTheMessageAndNoSheet()
        {
            TestHost.Open();
            ((FeatureClass)TestHost.WellsLayer.FeatureClass).AddRow(4, null, 3, 1, 10.0, "Lee", "", 1);
            ((ContentsView)TestHost.Document.CurrentContentsView).SelectedItem = TestHost.WellsLayer;

            string[] sheet = null;
            var messages = TestHost.Messages(() => sheet = TestHost.Output(() => new ArcExcel_appCode().QuickExport()));
            Assert.Equal("Please select a valid layer or table from the ArcMap table of contents...", messages.First());
            Assert.Empty(sheet);
        }

        [Fact]
        public void QuickExportWithNothingSelectedAsksForALayer()
        {
            TestHost.Open();
            var messages = TestHost.Messages(() => new ArcExcel_appCode().QuickExport());
            Assert.Equal("Please select a valid layer or table from the ArcMap table of contents...", messages.First());
        }
    }
}
