/*
 * Drives the export form through its own controls and checks what the Excel and CSV buttons
 * produce for the test map. ExportToExcel returns the written sheet as lines: the sheet name, the
 * header row, then one tab-separated row per record. The CSV test reads the file the button writes
 * instead. Together the tests fix which fields are exported and in what order, when codes become
 * descriptions, which rows are chosen, and how text is kept from Excel's conversion.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using Xunit;

namespace ArcExcel.Tests
{
    public class FormExportTests
    {
        private const string WellHeaders = "OBJECTID\tWell Type\tStatus\tDepth\tOwner\tPump Type";

        [Fact]
        public void ExcelExportsTheCheckedFieldsInListOrderWithDescriptions()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                ((FeatureClass)TestHost.WellsLayer.FeatureClass).AddRow(4, null, null, 9, 10.0, "Lee", "", 1);
                form.Choose("Wells");
                // Two clicks on Select All check every field and then clear them all, leaving only
                // Status (3), Owner (5) and Pump Type (7) checked after the next clicks.
                form.ClickField(0);
                form.ClickField(0);
                form.ClickField(3);
                form.ClickField(5);
                form.ClickField(7);
                // Pump Type, the last item clicked and so the selected one, moves from index 7 to
                // 3, ahead of Status. The export follows this list order, not the table's.
                for (int i = 0; i < 4; i++)
                    form.Click("btnUp");

                Assert.Equal(new[]
                {
                    "WELLS",
                    "Pump Type\tStatus\tOwner",
                    "Hand\tActive\tSmith",
                    "Submersible\tAbandoned\t'0042",
                    "Electric\t\tJones",
                    "1\t9\tLee"
                }, form.ExportToExcel());
            }
        }

        [Fact]
        public void WithoutDescriptionsOrFromAShapefileTheStoredValuesAreExported()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                // Unchecking the description box exports stored codes, yet the text 0042 still
                // keeps its apostrophe.
                form.Click("chkBx_dmnSub");
                Assert.Equal(new[] { "WELLS", WellHeaders, "1\t1\t1\t120\tSmith\t1", "2\t2\t2\t300\t'0042\t2", "3\t1\t\t80\tJones\t2" },
                    form.ExportToExcel());

                form.Click("chkBx_dmnSub");
                form.Choose("Roads");
                // The sheet is named after the table, roads, not the layer Roads, and the
                // shapefile's FID takes the place of OBJECTID.
                Assert.Equal(new[] { "roads", "FID\tNAME\tLANES", "0\tMain St\t2" }, form.ExportToExcel());
            }
        }

        [Fact]
        public void OnlySelectedFeaturesElseTheDefinitionQueryRowsAreExported()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                TestHost.WellsLayer.DefinitionExpression = "WELL_TYPE = 1";
                Assert.Equal(new[] { "WELLS", WellHeaders, "1\tWater\tActive\t120\tSmith\tHand", "3\tWater\t\t80\tJones\tElectric" },
                    form.ExportToExcel());
                TestHost.WellsLayer.DefinitionExpression = "WELL_TYPE = 3";
                // No row matches, so only the sheet name and headers are written.
                Assert.Equal(new[] { "WELLS", WellHeaders }, form.ExportToExcel());

                TestHost.WellsLayer.Selection.Add(TestHost.WellRows[1]);
                // Row 2 has WELL_TYPE 2 and fails the current query, so the selection takes
                // precedence over the definition query.
                Assert.Equal(new[] { "WELLS", WellHeaders, "2\tOil\tAbandoned\t300\t'0042\tSubmersible" }, form.ExportToExcel());
            }
        }

        [Fact]
        public void TheDateStampGoesThreeRowsBelowTheData()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("INSPECTIONS");
                Assert.Equal(3, form.ExportToExcel().Length);

                form.Click("chk_DateTimeStamp");
                string[] sheet = form.ExportToExcel();
                // The sheet has the name, header and one record, then two padding rows, then the
                // stamp. That puts the stamp three rows below the last record, and each padding
                // row holds two tabs for the three columns.
                Assert.Equal(6, sheet.Length);
                Assert.Equal("1\t2\tPassed", sheet[2]);
                Assert.Equal(new[] { "\t\t", "\t\t" }, sheet.Skip(3).Take(2));
                Assert.StartsWith("Export Date: ", sheet[5]);
            }
        }

        [Fact]
        public void TheNameBoxNamesTheSheetAndNamesCanBeTheHeaders()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("INSPECTIONS");
                form.Click("txt_name");
                form.Get<TextBox>("txt_name").Text = "Inspections 2016";
                form.Click("chkBx_fieldAlias");
                Assert.Equal(new[] { "Inspections 2016", "OBJECTID\tWELL_ID\tRESULT", "1\t2\tPassed" }, form.ExportToExcel());
            }
        }

        [Fact]
        public void WithNoFieldListTheClickExportsNothing()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                string[] sheet = null;
                // With no layer chosen, the click shows no message and writes nothing.
                Assert.Empty(TestHost.Messages(() => sheet = form.ExportToExcel()));
                Assert.Empty(sheet);
            }
        }

        [Fact]
        public void ValidDataKeepsTextThatExcelWouldConvert()
        {
            ArcExcel_appCode appCode = new ArcExcel_appCode();
            // Only string values that Excel would turn into another type, such as date-shaped text
            // or digits with leading zeros, get a leading apostrophe. The same text in date or
            // number fields passes through unchanged.
            Assert.Equal("'2016-02-29", appCode.DetermineValidData("2016-02-29", esriFieldType.esriFieldTypeString.ToString()));
            Assert.Equal("'0042", appCode.DetermineValidData("0042", esriFieldType.esriFieldTypeString.ToString()));
            Assert.Equal("0042", appCode.DetermineValidData("0042", esriFieldType.esriFieldTypeInteger.ToString()));
            Assert.Equal("2016-02-29", appCode.DetermineValidData("2016-02-29", esriFieldType.esriFieldTypeDate.ToString()));
            Assert.Equal("12", appCode.DetermineValidData("12", esriFieldType.esriFieldTypeDouble.ToString()));
        }

        [Fact]
        public void CsvWritesTheCheckedFieldsAndStoredValuesToTheDesktopPath()
        {
            TestHost.Open();
            string path = @"C:\Users\" + Environment.UserName + @"\Desktop\" + "WELLS" + ".csv";
            ((FeatureClass)TestHost.WellsLayer.FeatureClass).AddRow(4, null, 1, 1, 10.0, "Lee, \"Doc\"", "", 1);
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                form.ClickField(0);
                form.ClickField(0);
                form.ClickField(1);
                form.ClickField(5);
                // The click is raised directly on the button, and the file is read only after the
                // form has closed.
                TestHost.Raise(form.Get<Button>("btnCSV"), "OnClick");
            }
            try
            {
                // The CSV holds stored values without the apostrophe. A field with a comma or
                // quotes is wrapped in quotes with each inner quote doubled, and no line break
                // follows the last row.
                Assert.Equal("OBJECTID,Owner\n1,Smith\n2,0042\n3,Jones\n4,\"Lee, \"\"Doc\"\"\"".Replace("\n", Environment.NewLine), File.ReadAllText(path));
            }
            finally
            {
                // The file is deleted even when the assertion fails, so a later run never reads an
                // old file.
                File.Delete(path);
            }
        }
    }
}
