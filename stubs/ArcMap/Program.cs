// Stand-in for ArcMap 10.1, which does not run here: the start. It does the host's part and no
// more: it opens a document whose focus map holds one small feature layer in a geodatabase
// (selected in the table of contents) and one standalone table, reads the add-in's
// Config.esriaddinx, loads the library it names, creates the [StartupObject] class and loads it
// with the application as hook, and shows a window with one button per Button of the manifest,
// captioned from it, enabled as the add-in's OnUpdate says, whose click runs the add-in's OnClick.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ArcMapStandIn
{
    public class AddInManifest
    {
        private static readonly XNamespace Ns = "http://schemas.esri.com/Desktop/AddIns";
        private readonly string folder;
        private readonly XElement addIn;

        public AddInManifest(string path)
        {
            folder = Path.GetDirectoryName(Path.GetFullPath(path));
            addIn = XDocument.Load(path).Root.Element(Ns + "AddIn");
        }

        /// <summary>Loads the library that the manifest names and initializes its [StartupObject] class with the hook.</summary>
        public Assembly Load(object hook)
        {
            Assembly library = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Attribute("library")));
            Type startup = library.GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            ((AddInEntryPoint)Activator.CreateInstance(startup)).Load(hook);
            return library;
        }

        /// <summary>Each Button of the manifest, created from its class, with its caption.</summary>
        public List<KeyValuePair<string, ESRI.ArcGIS.Desktop.AddIns.Button>> CreateButtons(Assembly library)
        {
            return addIn.Descendants(Ns + "Button").Select(b => new KeyValuePair<string, ESRI.ArcGIS.Desktop.AddIns.Button>(
                (string)b.Attribute("caption"),
                (ESRI.ArcGIS.Desktop.AddIns.Button)Activator.CreateInstance(library.GetType(addIn.Attribute("namespace").Value + "." + b.Attribute("class").Value))))
                .ToList();
        }
    }

    public static class Program
    {
        /// <summary>A document with a parcel layer in a file geodatabase, selected in the table of contents, and an owners table.</summary>
        public static MxApplication OpenDocument()
        {
            Workspace geodatabase = new Workspace(esriWorkspaceType.esriLocalDatabaseWorkspace);
            CodedValueDomain zoning = new CodedValueDomain();
            zoning.AddCode("R", "Residential");
            zoning.AddCode("C", "Commercial");
            FeatureClass parcels = new FeatureClass("Parcels", geodatabase, new Fields(
                new Field("OBJECTID", "OBJECTID", esriFieldType.esriFieldTypeOID),
                new Field("SHAPE", "Shape", esriFieldType.esriFieldTypeGeometry),
                new Field("PARCEL_NO", "Parcel Number", esriFieldType.esriFieldTypeString),
                new Field("ZONING", "Zoning", esriFieldType.esriFieldTypeString, zoning)),
                esriGeometryType.esriGeometryPolygon);
            parcels.AddRow(1, null, "0012", "R");
            parcels.AddRow(2, null, "0013", "C");
            Table owners = new Table("Owners", geodatabase, new Fields(
                new Field("OBJECTID", "OBJECTID", esriFieldType.esriFieldTypeOID),
                new Field("NAME", "Owner Name", esriFieldType.esriFieldTypeString)));
            owners.AddRow(1, "A. Smith");

            Map map = new Map();
            FeatureLayer layer = new FeatureLayer("Parcels", parcels);
            map.Layers.Add(layer);
            map.StandaloneTables.Add(new StandaloneTable(owners));
            MxDocument document = new MxDocument(map);
            ((ContentsView)document.CurrentContentsView).SelectedItem = layer;
            return new MxApplication { Document = document };
        }

        [STAThread]
        public static void Main()
        {
            MxApplication application = OpenDocument();
            AddInManifest manifest = new AddInManifest(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.esriaddinx"));
            Assembly library = manifest.Load(application);

            Form window = new Form { Text = "ArcMap", Width = 320, Height = 120 };
            FlowLayoutPanel toolbar = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var button in manifest.CreateButtons(library))
            {
                button.Value.Update();
                System.Windows.Forms.Button control = new System.Windows.Forms.Button { Text = button.Key, AutoSize = true, Enabled = button.Value.Enabled };
                control.Click += (sender, e) => button.Value.Click();
                toolbar.Controls.Add(control);
            }
            window.Controls.Add(toolbar);
            Application.Run(window);
        }
    }
}
