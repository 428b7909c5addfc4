/*
 * A toolbar button for ArcMap: each click first compares the local clock with a fixed cutoff, and
 * once past it only shows an expiry message; otherwise it creates an ArcExcel_appCode and runs its
 * QuickExport.
 */
using System;
using System.Windows.Forms;

namespace ArcExcel
{
    public class ArcExcel_QuickExport : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ArcExcel_QuickExport()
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

            ArcExcel_appCode appCode = new ArcExcel_appCode();
            appCode.QuickExport();
        }
        protected override void OnUpdate()
        {
            Enabled = ArcMap.Application != null;
        }
    }
}
