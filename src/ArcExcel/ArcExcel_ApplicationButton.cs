/*
 * Adds a button that opens the export form, unless the current time is past a fixed deadline; in
 * that case it shows a message and returns. OnUpdate keeps the button disabled until
 * ArcMap.Application yields a host, which is what lets OnClick use it without a null check.
 */
using System;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using Excel = Microsoft.Office.Interop.Excel;   // Excel lib 
using System.Windows.Forms;

namespace ArcExcel
{
    public class ArcExcel_ApplicationButton : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ArcExcel_ApplicationButton()
        {
        }      
        protected override void OnClick()
        {
            DateTime deadline = new DateTime(2020, 12, 30); 
            if (DateTime.Now > deadline)
            {
                MessageBox.Show("ArcExcel has expired.  Please contact Melnovel Valritor - support@vendor.example for more details...");
                return;
            }

            ArcExcel_Form frm = new ArcExcel_Form();
            // Show is modeless and a new form is built each time, so repeated clicks open separate
            // forms.
            frm.Show();

            ArcMap.Application.CurrentTool = null;
        }
        protected override void OnUpdate()
        {
            Enabled = ArcMap.Application != null;
        }
    }
}
