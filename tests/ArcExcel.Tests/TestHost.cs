using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArcMapStandIn;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ArcExcel.Tests
{
    /// <summary>
    /// The one stand-in application that the tests load the add-in into (ArcMap.Application keeps
    /// the first application it finds), the map they open in it, and ways to see what the add-in
    /// shows.
    /// </summary>
    internal static class TestHost
    {
        public static readonly MxApplication App = new MxApplication();
        public static readonly string ManifestPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.esriaddinx");

        public static AddInManifest Manifest;
        public static Assembly Library;
        public static IRow[] WellRows;
        public static FeatureLayer WellsLayer, RoadsLayer;
        public static MxDocument Document;

        /// <summary>
        /// Opens a new copy of the test map and loads the add-in into the application as ArcMap
        /// does. The map: a geodatabase layer "Wells" on the feature class WELLS, with a shape
        /// field, a subtype field, a coded-value domain, a range domain, a domain that differs by subtype and a
        /// hidden field; a group layer holding the shapefile layer "Roads" and a group layer in
        /// turn; and the standalone table INSPECTIONS.
        /// </summary>
        public static void Open()
        {
            Workspace geodatabase = new Workspace(esriWorkspaceType.esriLocalDatabaseWorkspace);
            Workspace shapefiles = new Workspace(esriWorkspaceType.esriFileSystemWorkspace);
            CodedValueDomain status = Domain(1, "Active", 2, "Abandoned");
            FeatureClass wells = new FeatureClass("WELLS", geodatabase, new Fields(
                new Field("OBJECTID", "OBJECTID", esriFieldType.esriFieldTypeOID),
                new Field("SHAPE", "Shape", esriFieldType.esriFieldTypeGeometry),
                new Field("WELL_TYPE", "Well Type", esriFieldType.esriFieldTypeInteger),
                new Field("STATUS", "Status", esriFieldType.esriFieldTypeInteger, status),
                new Field("DEPTH", "Depth", esriFieldType.esriFieldTypeDouble, new RangeDomain()),
                new Field("OWNER", "Owner", esriFieldType.esriFieldTypeString),
                new Field("NOTES", "Notes", esriFieldType.esriFieldTypeString),
                new Field("PUMP", "Pump Type", esriFieldType.esriFieldTypeInteger)),
                esriGeometryType.esriGeometryPoint, "WELL_TYPE");
            wells.AddSubtype(1, "Water");
            wells.AddSubtype(2, "Oil");
            wells.SetSubtypeDomain(1, "PUMP", Domain(1, "Hand", 2, "Electric"));
            wells.SetSubtypeDomain(2, "PUMP", Domain(1, "Jack", 2, "Submersible"));
            WellRows = new[]
            {
                wells.AddRow(1, null, 1, 1, 120.0, "Smith", "dry", 1),
                wells.AddRow(2, null, 2, 2, 300.0, "0042", "", 2),
                wells.AddRow(3, null, 1, null, 80.0, "Jones", "", 2)
            };
            WellsLayer = new FeatureLayer("Wells", wells);
            WellsLayer.get_FieldInfo(6).Visible = false;

            FeatureClass roads = new FeatureClass("roads", shapefiles, new Fields(
                new Field("FID", "FID", esriFieldType.esriFieldTypeOID),
                new Field("Shape", "Shape", esriFieldType.esriFieldTypeGeometry),
                new Field("NAME", "NAME", esriFieldType.esriFieldTypeString),
                new Field("LANES", "LANES", esriFieldType.esriFieldTypeInteger)),
                esriGeometryType.esriGeometryPolyline);
            roads.AddRow(0, null, "Main St", 2);
            RoadsLayer = new FeatureLayer("Roads", roads);
            FeatureLayer lamps = new FeatureLayer("Street lamps along the northern county highway", roads);

            Table inspections = new Table("INSPECTIONS", geodatabase, new Fields(
                new Field("OBJECTID", "OBJECTID", esriFieldType.esriFieldTypeOID),
                new Field("WELL_ID", "Well", esriFieldType.esriFieldTypeInteger),
                new Field("RESULT", "Result", esriFieldType.esriFieldTypeString)));
            inspections.AddRow(1, 2, "Passed");

            Map map = new Map();
            map.Layers.Add(WellsLayer);
            map.Layers.Add(new GroupLayer("Utilities", RoadsLayer, new GroupLayer("Lighting", lamps)));
            map.StandaloneTables.Add(new StandaloneTable(inspections));
            Document = new MxDocument(map);
            App.Document = Document;

            Manifest = new AddInManifest(ManifestPath);
            Library = Manifest.Load(App);
        }

        private static CodedValueDomain Domain(object code1, string name1, object code2, string name2)
        {
            CodedValueDomain domain = new CodedValueDomain();
            domain.AddCode(code1, name1);
            domain.AddCode(code2, name2);
            return domain;
        }

        /// <summary>Runs the action and gives the text of each message box it showed, closing each as a person would.</summary>
        public static List<string> Messages(Action action)
        {
            List<string> messages = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }

        /// <summary>Runs the action and gives the lines it wrote to standard output: the sheets that the Excel stand-in showed.</summary>
        public static string[] Output(Action action)
        {
            StringWriter writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try { action(); }
            finally { Console.SetOut(console); }
            string text = writer.ToString();
            return text.Length == 0 ? new string[0] : text.TrimEnd('\n').Split('\n');
        }

        /// <summary>Raises one of a control's own input events (OnClick, OnMouseEnter, OnLeave ...), as the person's mouse or keyboard would.</summary>
        public static void Raise(Control control, string onEvent, EventArgs e = null)
        {
            e = e ?? EventArgs.Empty;
            control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }
    }

    /// <summary>An ArcExcel_Form shown on the test map, used through its own controls.</summary>
    internal sealed class FormDriver : IDisposable
    {
        public readonly ArcExcel_Form Form = new ArcExcel_Form();

        public FormDriver()
        {
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls[name];
        }

        public ComboBox Layers { get { return Get<ComboBox>("layerDropDown"); } }
        public CheckedListBox Fields { get { return Get<CheckedListBox>("fieldsCheckBox"); } }
        public string[] Items { get { return Fields.Items.Cast<string>().ToArray(); } }
        public string[] Checked { get { return Fields.CheckedItems.Cast<string>().ToArray(); } }

        /// <summary>Opens the layer drop-down and picks the item.</summary>
        public void Choose(string name)
        {
            Layers.DroppedDown = true;
            Layers.SelectedItem = name;
            Layers.DroppedDown = false;
        }

        public void Click(string control)
        {
            TestHost.Raise(Get<Control>(control), "OnClick");
        }

        /// <summary>Clicks the field list on an item (a double click where clicks is 2), or below the items.</summary>
        public void ClickField(int index, int clicks = 1)
        {
            int y = index < Fields.Items.Count ? Fields.GetItemRectangle(index).Y + 3 : Fields.Height - 5;
            for (int click = 1; click <= clicks; click++)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, click, 30, y, 0);
                TestHost.Raise(Fields, "OnMouseDown", e);
                TestHost.Raise(Fields, "OnMouseUp", e);
            }
        }

        /// <summary>Clicks Excel and gives the lines of the sheet that the Excel stand-in shows.</summary>
        public string[] ExportToExcel()
        {
            return TestHost.Output(() => Click("btn_excel"));
        }

        public void Dispose()
        {
            Form.Close();
        }
    }
}
