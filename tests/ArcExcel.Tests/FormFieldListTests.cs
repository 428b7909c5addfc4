/*
 * Checks the export form's layer drop-down and field list through the same control events a
 * person's mouse and keyboard raise. The drop-down is filled when it opens, and choosing an item
 * fills the field list: <Select All> first, then the item's fields in table order. The alias box,
 * the sort, up and down buttons, the name box and the logo then change that list or the form
 * around it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ArcExcel.Tests
{
    public class FormFieldListTests
    {
        /// <summary>
        /// Field captions of WELLS in table order after &lt;Select All&gt;, without SHAPE; NOTES is
        /// listed even though its layer field is hidden.
        /// </summary>
        private static readonly string[] WellAliases = { "<Select All>", "OBJECTID", "Well Type", "Status", "Depth", "Owner", "Notes", "Pump Type" };
        private static readonly string[] WellNames = { "<Select All>", "OBJECTID", "WELL_TYPE", "STATUS", "DEPTH", "OWNER", "NOTES", "PUMP" };

        [Fact]
        public void OpeningTheDropDownListsLayersNestedLayersThenTablesAndWidensIt()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                int width = form.Layers.DropDownWidth;
                form.Layers.DroppedDown = true;
                // Group layers are listed together with the layers inside them, depth first, and
                // standalone tables come after every layer.
                Assert.Equal(new[] { "Wells", "Utilities", "Roads", "Lighting", "Street lamps along the northern county highway", "INSPECTIONS" },
                    form.Layers.Items.Cast<string>());
                Assert.True(form.Layers.DropDownWidth > width);
            }
        }

        [Fact]
        public void ChoosingALayerOrTableListsItsVisibleFieldsChecked()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                Assert.Equal(WellAliases, form.Items);
                // Every listed field except Notes, whose layer field is hidden, starts checked;
                // <Select All> does not.
                Assert.Equal(new[] { "OBJECTID", "Well Type", "Status", "Depth", "Owner", "Pump Type" }, form.Checked);

                form.Choose("Roads");
                Assert.Equal(new[] { "<Select All>", "FID", "NAME", "LANES" }, form.Items);
                // Roads has no hidden field, and here every item, <Select All> included, is
                // checked.
                Assert.Equal(form.Items, form.Checked);

                form.Choose("INSPECTIONS");
                Assert.Equal(new[] { "<Select All>", "OBJECTID", "Well", "Result" }, form.Items);

                form.Choose("Street lamps along the northern county highway");
                Assert.Equal(new[] { "<Select All>", "FID", "NAME", "LANES" }, form.Items);
                form.Choose("Utilities");
                // A group layer has no fields of its own, so choosing it empties the list.
                Assert.Empty(form.Items);

                form.Click("chkBx_fieldAlias");
                form.Choose("Wells");
                // The alias setting outlives a change of layer, so Wells is listed again by field
                // name.
                Assert.Equal(WellNames, form.Items);
            }
        }

        [Fact]
        public void SelectAllAndADoubleClickMakeEveryFieldFollowIt()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                // A click on <Select All> sets every field to its new state: first all checked,
                // then none.
                form.ClickField(0);
                Assert.Equal(form.Items, form.Checked);
                form.ClickField(0);
                Assert.Empty(form.Checked);

                form.ClickField(2);
                Assert.Equal(new[] { "Well Type" }, form.Checked);
                // A double click below the last item gives every field the state of <Select All>.
                // That state is unchecked here, so Well Type is cleared too.
                form.ClickField(form.Items.Length, 2);
                Assert.Empty(form.Checked);

                form.ClickField(0);
                form.ClickField(2);
                Assert.DoesNotContain("Well Type", form.Checked);
                // <Select All> is still checked after Well Type was cleared, so the same double
                // click now checks every field.
                form.ClickField(form.Items.Length, 2);
                Assert.Equal(form.Items, form.Checked);
            }
        }

        [Fact]
        public void SortingAndMovingReorderTheFields()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                form.Click("btn_SortAbc");
                // Sorting keeps <Select All> first and orders the rest by caption; a second click
                // restores table order.
                Assert.Equal(new[] { "<Select All>", "Depth", "Notes", "OBJECTID", "Owner", "Pump Type", "Status", "Well Type" }, form.Items);
                form.Click("btn_SortAbc");
                Assert.Equal(WellAliases, form.Items);

                form.ClickField(3);
                // Status starts checked, so clicking it clears it and also selects it for the move
                // buttons.
                Assert.DoesNotContain("Status", form.Checked);
                form.Click("btnUp");
                Assert.Equal(new[] { "<Select All>", "OBJECTID", "Status", "Well Type" }, form.Items.Take(4));
                Assert.DoesNotContain("Status", form.Checked);
                form.Click("btnDown");
                form.Click("btnDown");
                // Two moves down take Status from index 2 to 4, past Well Type and Depth, and
                // moving keeps its check state.
                Assert.Equal(new[] { "Well Type", "Depth", "Status" }, form.Items.Skip(2).Take(3));

                form.ClickField(1);
                form.Click("btnUp");
                // OBJECTID is already directly below <Select All>, so moving it up changes
                // nothing.
                Assert.Equal(new[] { "<Select All>", "OBJECTID" }, form.Items.Take(2));
            }
        }

        [Fact]
        public void TogglingTheAliasBoxRelistsNamesThenAliases()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                form.Choose("Wells");
                form.Click("chkBx_fieldAlias");
                Assert.Equal(WellNames, form.Items);
                form.Click("chkBx_fieldAlias");
                Assert.Equal(WellAliases, form.Items);
            }
        }

        [Fact]
        public void TheNameBoxClearsItsPlaceholderAndBringsItBackWhenLeftEmpty()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                TextBox name = form.Get<TextBox>("txt_name");
                form.Click("txt_name");
                // Focusing the box with a click clears the gray placeholder and switches to black
                // text.
                Assert.Equal("", name.Text);
                Assert.Equal(Color.Black, name.ForeColor);
                TestHost.Raise(name, "OnLeave");
                Assert.Equal("Name (optional)", name.Text);
                Assert.Equal(Color.Gray, name.ForeColor);

                form.Click("txt_name");
                name.Text = "Well report";
                TestHost.Raise(name, "OnLeave");
                // Typed text survives leaving the box and clicking it again; only an empty box
                // gets the placeholder back.
                form.Click("txt_name");
                Assert.Equal("Well report", name.Text);
            }
        }

        [Fact]
        public void TheLogoShowsTheHelpCursorAndTheAboutMessage()
        {
            TestHost.Open();
            using (FormDriver form = new FormDriver())
            {
                PictureBox logo = form.Get<PictureBox>("pictureBox1");
                TestHost.Raise(logo, "OnMouseEnter");
                // Entering the logo shows the help cursor on the whole form, and leaving restores
                // the default.
                Assert.Equal(Cursors.Help, form.Form.Cursor);
                TestHost.Raise(logo, "OnMouseLeave");
                Assert.Equal(Cursors.Default, form.Form.Cursor);

                Assert.Equal(new[] { "ArcExcel for ArcMap 10.1.  Developed by Sample Mapping Co.  Please contact Jordan Sample - jordan.sample@contoso.example for more info.  " },
                    TestHost.Messages(() => form.Click("pictureBox1")));
            }
        }
    }
}
