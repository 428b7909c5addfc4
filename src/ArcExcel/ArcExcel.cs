/*
 * Gives the add-in its identity strings and one static way into the hosting ArcMap application.
 * ThisAddIn holds fixed metadata and component IDs, and ToUID turns such strings into UID objects.
 * ArcMap caches the host application once the add-in hook is available. It then derives the
 * document, the MX application, the dockable window manager and the document events from that
 * object by casting, so each of them is null whenever the application is null or lacks the
 * interface.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using Excel = Microsoft.Office.Interop.Excel;
using ESRI.ArcGIS.ArcMapUI;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Desktop.AddIns;


namespace ArcExcel
{
    internal static class ThisAddIn
    {
        internal static string Name { get { return "ArcExcel"; } }
        internal static string AddInID { get { return "{a31dc7d9-3c50-473c-9707-630862b70ad5}"; } }
        internal static string Company { get { return "Melnovel Valritor"; } }
        internal static string Version { get { return "1.0"; } }
        internal static string Description { get { return "ArcExcel for ArcMap 10.1"; } }
        internal static string Author { get { return "Melnovel Valritor - MelroRa, LLC"; } }
        internal static string Date { get { return "2/29/2016"; } }

        /// <summary>
        /// Extension on string: creates a UID and sets its Value to the text, so
        /// IDs.ArcExcel_QuickExport.ToUID() yields a UID for that component ID.
        /// </summary>
        internal static UID ToUID(this string id)
        {
            UID uid = new UIDClass();
            uid.Value = id;
            return uid;
        }

        internal class IDs
        {
            internal static string ArcExcel_ApplicationButton { get { return "Melnovel_Valritor_ArcExcel_ArcExcel_ApplicationButton"; } }
            internal static string ArcExcel_QuickExport { get { return "Melnovel_Valritor_ArcExcel_ArcExcel_QuickExport"; } }
        }

    }

    internal static class ArcMap
    {
        private static IApplication s_app = null;
        public static IApplication Application
        {
            get
            {
                // Only a non-null hook is cached; while the hook is unavailable, every read asks
                // the startup object again.
                if (s_app == null)
                    s_app = Internal.AddInStartupObject.GetHook<IMxApplication>() as IApplication;
                return s_app;
            }
        }
        public static IMxDocument Document
        {
            get
            {
                if (Application != null)
                    return Application.Document as IMxDocument;

                return null;
            }
        }
        public static IMxApplication ThisApplication
        {
            get
            {
                return Application as IMxApplication;
            }
        }

        public static IDockableWindowManager DockableWindowManager
        {
            get
            {
                return Application as IDockableWindowManager;
            }
        }

        private static IDocumentEvents_Event s_docEvent;
        public static IDocumentEvents_Event Events
        {
            get
            {
                // Re-reads the document on every call, so the field holds the latest cast and is
                // null when there is no document or it lacks the events interface.
                s_docEvent = Document as IDocumentEvents_Event;
                return s_docEvent;
            }
        }
    }
}
