/*
 * Lists the layers and standalone tables of ArcMap's focus map in a combo box, loads the chosen
 * item's fields into a checked list where the user can check, sort and reorder them, and passes
 * the checked field names and option flags to ArcExcel_appCode for export to Excel or CSV. Opening
 * the combo box sets mxDocument, map and standAloneTables, and layerDropDown_SelectedIndexChanged
 * reads them, so the drop-down must have opened at least once before a selection. A selection sets
 * currentSelectedTable, featureLayer, dataSource and displayTable, which AddFieldsToCheckList and
 * the export handlers then read. The class-level loop counters, above all i, are reset by each
 * loop that uses them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

namespace ArcExcel
{
    public partial class ArcExcel_Form : Form
    {
        #region Constants and Fields
        IApplication application;
        IContentsView contentsView;
        /// <summary>
        /// Holds the selected layer or table as IDisplayTable. It is also cast to ITableFields to
        /// read each field's visibility.
        /// </summary>
        IDisplayTable displayTable;
        /// <summary>
        /// The table whose fields are listed and exported. It is null when the selected name does
        /// not resolve to a table.
        /// </summary>
        ITable currentSelectedTable;
        IDataset dataSource;
        IFields fields;
        ITableFields tableFields;
        ESRI.ArcGIS.Carto.FieldInfo fieldInfo;
        IMxDocument mxDocument;
        IMap map;
        IStandaloneTable table;
        IFeatureLayer featureLayer;
        ILayer pLayer;
        ICompositeLayer pCLayer;
        ICompositeLayer pCLayer2;
        ICompositeLayer pCLayer3;
        ICompositeLayer pCLayer4;
        ICompositeLayer pCLayer5;
        ICompositeLayer pCLayer6;

        /// <summary>
        /// Class-level loop counters. Each for loop that uses them sets its counter to 0 before
        /// starting.
        /// </summary>
        int i;
        int j;
        int k;
        int l;
        int m;
        int n;
        int o;
        /// <summary>
        /// Set to false by AddFieldsToCheckList when any field is hidden, and decides whether
        /// "&lt;Select All&gt;" starts checked.
        /// </summary>
        bool fieldVisible;
        string name;
        string dateTimeStamp;
        /// <summary>
        /// Set by LoopThruTables when the drop-down opens, and read again when the selection
        /// changes.
        /// </summary>
        IStandaloneTableCollection standAloneTables;
        /// <summary>
        /// Rebuilt on each export from the checked rows, in their on-screen order.
        /// </summary>
        string[] checkedFields;
        /// <summary>
        /// True only from the start of an export until its export call returns.
        /// </summary>
        bool appJob;
        bool alias;
        bool subDomain;
        /// <summary>
        /// Set only when the selection matches a top-level feature layer, not a layer inside a
        /// group.
        /// </summary>
        string shapeType;
        /// <summary>
        /// Chooses the CSV path and is passed to PopulateLayerArray_AppJob.
        /// </summary>
        bool csv;

        #endregion

        #region Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcExcel_Form"/> class.
        /// </summary>
        public ArcExcel_Form()
        {
            // Creates the controls and wires all the event handlers used below.
            InitializeComponent();
        }



        /// <summary>
        /// Checks text box of name of file to be saved, when clicked
        /// </summary>
        private void txt_name_Click(object sender, EventArgs e)
        {
            // "Name (optional)" acts as a placeholder. It is cleared on click only while it is
            // still shown, so text the user typed survives later clicks.
            if (txt_name.Text == "Name (optional)")
            {
                txt_name.Clear();
            }
            txt_name.ForeColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Checks name of file to be saved, when left
        /// </summary>
        private void txt_name_Leave(object sender, EventArgs e)
        {
            // Putting the gray placeholder back on an empty box means DetermineName falls back to
            // the dataset name.
            if (txt_name.Text == "")
            {
                txt_name.ForeColor = System.Drawing.Color.Gray;
                txt_name.Text = "Name (optional)";
            }
        }
        #endregion
        #region Layer and Table combo box
        /// <summary>
        /// Allows to select layer or table from  drop down
        /// </summary>
        private void layerDropDown_DropDown(object sender, EventArgs e)
        {
            // The field list is loaded next in table order, and that order relies on the list not
            // being sorted.
            fieldsCheckBox.Sorted = false;
            // The list is rebuilt on every drop-down, so layers added or removed since the last
            // opening show up.
            layerDropDown.Items.Clear();
            // mxDocument and map are refreshed here, and later handlers read them.
            mxDocument = (IMxDocument)ArcMap.Application.Document;
            map = mxDocument.FocusMap;
                        
            // Layer names come first, then table names, which sets the order of entries in the
            // combo box.
            LoopThruLayers();
            LoopThruTables();

            // Passes the combo box on as sender, because ResizeComboBox casts sender to ComboBox.
            ResizeComboBox(sender, e);
        }
        #region Loop Layers

        /// <summary>
        /// Loops through all layers, including group layers
        /// </summary>
        public void LoopThruLayers()
        {
            // Adds each top-level layer name, then walks depth-first into group layers down to six
            // levels below the top. Each group's name is followed by its children's names.
            // Duplicate names are added as separate entries.
            for (i = 0; i < map.LayerCount; i++)
            {
                ILayer pLayer = map.get_Layer(i);
                layerDropDown.Items.Add(pLayer.Name);

                try
                {
                    // The cast throws for a layer that is not a group. The empty catch then ends
                    // the descent for that layer only, and its siblings are still listed.
                    ICompositeLayer pCLayer = (ICompositeLayer)pLayer;
                    for (j = 0; j < pCLayer.Count; j++)
                    {
                        layerDropDown.Items.Add(pCLayer.get_Layer(j).Name);
                        try
                        {
                            ICompositeLayer pCLayer2 = (ICompositeLayer)pCLayer.get_Layer(j);
                            for (k = 0; k < pCLayer2.Count; k++)
                            {
                                layerDropDown.Items.Add(pCLayer2.get_Layer(k).Name);
                                try
                                {
                                    ICompositeLayer pCLayer3 = (ICompositeLayer)pCLayer2.get_Layer(k);
                                    for (l = 0; l < pCLayer3.Count; l++)
                                    {
                                        layerDropDown.Items.Add(pCLayer3.get_Layer(l).Name);
                                        try
                                        {
                                            ICompositeLayer pCLayer4 = (ICompositeLayer)pCLayer3.get_Layer(l);
                                            for (m = 0; m < pCLayer4.Count; m++)
                                            {
                                                layerDropDown.Items.Add(pCLayer4.get_Layer(m).Name);
                                                try
                                                {
                                                    ICompositeLayer pCLayer5 = (ICompositeLayer)pCLayer4.get_Layer(m);
                                                    for (n = 0; n < pCLayer5.Count; n++)
                                                    {
                                                        layerDropDown.Items.Add(pCLayer5.get_Layer(n).Name);
                                                        try
                                                        {
                                                            ICompositeLayer pCLayer6 = (ICompositeLayer)pCLayer5.get_Layer(n);
                                                            for (o = 0; o < pCLayer6.Count; o++)
                                                            {
                                                                // This is the deepest level walked. Group layers
                                                                // found here are listed, but their children are not.
                                                                layerDropDown.Items.Add(pCLayer6.get_Layer(o).Name);
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }
        #endregion
        #region Loop Tables

        /// <summary>
        /// Loops through all stand alone tables in map
        /// </summary>
        public void LoopThruTables()
        {
            // The focus map is cast to its table collection and kept in a field for the selection
            // handler.
            standAloneTables = (IStandaloneTableCollection) mxDocument.FocusMap;
            // This local i hides the class-level counter.
            for (int i = 0; i < standAloneTables.StandaloneTableCount; i++)
            {
                table = standAloneTables.get_StandaloneTable(i);
                dataSource = (IDataset)table;
                // The entry shows the dataset name of each standalone table.
                layerDropDown.Items.Add(dataSource.Name);
            }
        }
        #endregion
        #region Resize combo box for content size

        /// <summary>
        /// Resizes combo box width to fit content size
        /// </summary>
        public void ResizeComboBox(Object sender, EventArgs e)
        {
            // sender must be a ComboBox, or the cast throws.
            ComboBox senderComboBox = (ComboBox)sender;
            // Starts from the current width, so the drop-down can only grow across calls, never
            // shrink.
            int width = senderComboBox.DropDownWidth;
            System.Drawing.Graphics g = senderComboBox.CreateGraphics();
            System.Drawing.Font font = senderComboBox.Font;
            // Room for a scroll bar is added only when there are more items than MaxDropDownItems,
            // because only then does the list show one.
            int vertScrollBarWidth =
                (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                        ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            // Every item must be a string, or the foreach cast throws.
            foreach (string s in senderComboBox.Items)
            {
                // For example, a name measuring 180.6 px gives 180, plus a 17 px scroll bar gives
                // 197. That widens a 195 px drop-down to 197.
                newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            // The Graphics object from CreateGraphics is released once measuring ends.
            g.Dispose();
            senderComboBox.DropDownWidth = width;
        }
        #endregion
        #region Changed Selected Layer or Table and load fields

        /// <summary>
        /// Changes selected layer or table
        /// </summary>
        private void layerDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing all four fields first keeps the previous selection from carrying over when
            // nothing matches.
            currentSelectedTable = null;
            featureLayer = null;
            dataSource = null;
            displayTable = null;

            //loops through every layer to get selected field using combobox's text
            for (i = 0; i < mxDocument.FocusMap.LayerCount; i++)
            {
                try
                {
                    // The selection is matched by name against each top-level layer. A null
                    // SelectedItem, or a matched layer that is not a table or feature layer,
                    // throws here, and the catch clears all four fields.
                    if (layerDropDown.SelectedItem.ToString() == mxDocument.FocusMap.get_Layer(i).Name)
                    {
                        currentSelectedTable =
                            (ITable) mxDocument.FocusMap.get_Layer(i);
                        featureLayer =
                            (IFeatureLayer) mxDocument.FocusMap.get_Layer(i);
                        shapeType = featureLayer.FeatureClass.ShapeType.ToString();
                        dataSource = (IDataset) currentSelectedTable;
                        displayTable = currentSelectedTable as IDisplayTable;
                        // The layer's display table replaces it. AddFieldsToCheckList indexes
                        // these fields and displayTable's FieldInfo by the same i, so the two are
                        // expected to share field order.
                        currentSelectedTable = displayTable.DisplayTable;
                    }                    
                }
                catch
                {
                    // Resets the fields after a failed cast, so a partly assigned match never
                    // survives.
                    currentSelectedTable = null;
                    featureLayer = null;
                    dataSource = null;
                    displayTable = null;
                }

                //If's the selected layer is a group layer, will extract layer or table
                if (currentSelectedTable == null)
                {
                    try
                    {
                       // Group layers met on the way are searched in turn, so a layer at any depth is found.
                       List<ICompositeLayer> groups = new List<ICompositeLayer> { (ICompositeLayer)mxDocument.FocusMap.get_Layer(i) };
                       // groups grows while it is scanned, and Count is read again on each pass,
                       // so nested groups are searched breadth-first. For example, with A holding
                       // group B and layer C, groups starts as [A], scanning A adds B, and g = 1
                       // then scans B.
                       for (int g = 0; g < groups.Count; g++)
                       for (int x = 0; x < groups[g].Count; x++)
                       {
                           ICompositeLayer pCLayer = groups[g];
                           // The earlier cast of the top-level layer throws when that layer is not
                           // a group. The empty catch skips it.
                           if (pCLayer.get_Layer(x) is ICompositeLayer)
                           {
                               groups.Add((ICompositeLayer)pCLayer.get_Layer(x));
                           }
                           // A later match with the same name overwrites an earlier one. A cast
                           // that throws ends the search of this top-level layer and keeps
                           // whatever was assigned before it.
                           if (layerDropDown.SelectedItem.ToString() == pCLayer.get_Layer(x).Name)
                           {
                               currentSelectedTable =
                                   (ITable)pCLayer.get_Layer(x);                                  
                               featureLayer =
                                   (IFeatureLayer) pCLayer.get_Layer(x);
                               dataSource = (IDataset) currentSelectedTable;
                               displayTable = currentSelectedTable as IDisplayTable;
                               currentSelectedTable = displayTable.DisplayTable;
                           }                           
                       }
                    }
                    catch
                    {

                   }
                }
            }
                        
            //loops for the selected table
            for (i = 0; i < standAloneTables.StandaloneTableCount; i++)
            {
                // A standalone table with the selected name overrides any layer match.
                // featureLayer is not reset here, so it keeps any value from the layer search.
                if (layerDropDown.SelectedItem.ToString() ==
                    standAloneTables.get_StandaloneTable(i).Name)
                {
                    currentSelectedTable =
                        (ITable)
                        standAloneTables.get_StandaloneTable(i);
                    dataSource = (IDataset) currentSelectedTable;
                    displayTable = currentSelectedTable as IDisplayTable;
                    // Uses the display table, as in the layer cases.
                    currentSelectedTable = displayTable.DisplayTable;
                }
            }

            // Reloads the field list using the current alias setting.
            if(chkBx_fieldAlias.Checked)
            {
                AddFieldsToCheckList(true);
            }
            else
            {
                AddFieldsToCheckList(false);
            }
        }

        #region Add Fields to Checkbox list
        /// <summary>
        /// Fills selected table fields into checkbox list
        /// </summary>
        private void AddFieldsToCheckList(bool alias)
        {
            // Reset so that only fields of the new table decide the "<Select All>" check.
            fieldVisible = true;
            // dataSource now names the display table set by the selection handler, and
            // DetermineName uses that name.
            dataSource = (IDataset) currentSelectedTable;
            // The list is cleared before the null check, so a failed selection leaves the list
            // empty.
            fieldsCheckBox.Items.Clear();
            tableFields = (ITableFields)displayTable;
            // A group layer or other item without a table leaves the list empty.
            if (currentSelectedTable == null)
            {
                return;
            }

            // Item i is field i only because the list was just cleared and is unsorted, which
            // SetItemChecked(i) relies on. The callers set Sorted to false first.
            for (i = 0; i < currentSelectedTable.Fields.FieldCount; i++)
            {
                string fieldName = currentSelectedTable.Fields.get_Field(i).Name;
                // Reads the display settings of field i, whose Visible flag sets the initial
                // check.
                fieldInfo = (ESRI.ArcGIS.Carto.FieldInfo)tableFields.get_FieldInfo(i);

                if(alias)
                {
                    fieldsCheckBox.Items.Add(currentSelectedTable.Fields.get_Field(i).AliasName);
                    
                    // Visible fields start checked. One hidden field is enough to leave "<Select
                    // All>" unchecked.
                    if (fieldInfo.Visible)
                    {
                        fieldsCheckBox.SetItemChecked(i, true);
                    }
                    else
                    {
                        fieldVisible = false;
                    }
                }
                else
                {
                    fieldsCheckBox.Items.Add(currentSelectedTable.Fields.get_Field(i).Name);

                   if (fieldInfo.Visible)
                    {
                        fieldsCheckBox.SetItemChecked(i, true);
                    }
                    else
                    {
                        fieldVisible = false;
                    }
                }
            }

            //Remove shape field
           for (i = 0; i < fieldsCheckBox.Items.Count; i++)
            {
                if (fieldsCheckBox.Items[i].ToString() == "SHAPE" || fieldsCheckBox.Items[i].ToString() == "Shape" 
                    || fieldsCheckBox.Items[i].ToString() == dataSource.Name + ".Shape" ||
                    fieldsCheckBox.Items[i].ToString() == "arc:Shape" ||
                    fieldsCheckBox.Items[i].ToString() == layerDropDown.SelectedItem + ".SHAPE" ||
                    fieldsCheckBox.Items[i].ToString() == layerDropDown.SelectedItem + ".Shape")
                {
                        fieldsCheckBox.Items.RemoveAt(i);
                }         
            }

            //Add 'select all' check box and sets check
            fieldsCheckBox.Items.Insert(0, "<Select All>");
            // "<Select All>" starts checked only when every field in the table was visible, the
            // shape field included.
            if (fieldVisible)
            {
                fieldsCheckBox.SetItemChecked(0, true);
            }        
        }
        #endregion
        #endregion
        #region Check/Uncheck all checkboxes using <Select All> checkbox selection and double click

        /// <summary>
        /// Detect field list box for click on <Select All> checkbox to check entire list
        /// </summary>
        private void fieldsCheckBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only when row 0, the "<Select All>" row, is the selected row. It then copies
            // that row's check state to every field row.
            if (fieldsCheckBox.SelectedIndex == 0)
            {
                // The state is compared through its enum name, so Indeterminate counts as
                // unchecked.
                if (fieldsCheckBox.GetItemCheckState(0).ToString() == "Checked")
                {
                    for (int i = 1; i < fieldsCheckBox.Items.Count; i++)
                    {
                        fieldsCheckBox.SetItemChecked(i, true);
                    }
                }
                else
                {
                    for (int i = 1; i < fieldsCheckBox.Items.Count; i++)
                    {
                        fieldsCheckBox.SetItemChecked(i, false);
                    }
                }
            }
        }

        /// <summary>
        /// Detect field list box for double click on <Select All> checkbox to check entire list
        /// </summary>
        private void fieldsCheckBox_DoubleClick(object sender, EventArgs e)
        {
            // Guards the read of row 0 below.
            if (fieldsCheckBox.Items.Count == 0)
            {
                return;
            }

            // Applies row 0's state to every row, row 0 included. An Indeterminate state matches
            // neither branch, so nothing changes.
            if (fieldsCheckBox.GetItemCheckState(0).ToString() == "Checked")
            {
                for (int i = 0; i < fieldsCheckBox.Items.Count; i++)
                {
                    fieldsCheckBox.SetItemChecked(i, true);
                }
            }

            if (fieldsCheckBox.GetItemCheckState(0).ToString() == "Unchecked")
            {
                for (int i = 0; i < fieldsCheckBox.Items.Count; i++)
                {
                    fieldsCheckBox.SetItemChecked(i, false);
                }
            }
        }
        #endregion
        #region Sort Field name

        /// <summary>
        /// Detect click on sort button and sorts field names alphabetically.
        /// If reclicked, back to default sorting
        /// </summary>
        private void btn_SortAbc_Click(object sender, EventArgs e)
        {
            // Turning sorting off rebuilds the list from the table, which restores field order and
            // visibility checks and drops manual moves and check changes. Turning it on sorts the
            // items in place, "<Select All>" included, so that entry need not stay at index 0.
            if (fieldsCheckBox.Sorted)
            {
                fieldsCheckBox.Sorted = false;

                if (chkBx_fieldAlias.Checked)
                {
                    AddFieldsToCheckList(true);
                }
                else
                {
                    AddFieldsToCheckList(false);
                }
            }
            else
            {
                fieldsCheckBox.Sorted = true;
            }
        }
        #endregion
        #region Move Items Up and Down

        /// <summary>
        /// Sets direction as up for field sort
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Moves the selected field one row up.
            MoveUp();
        }
        /// <summary>
        /// Sets direction as down for field sort
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            // Moves the selected field one row down.
            MoveDown();
        }
        /// <summary>
        /// sets direction to up
        /// </summary>
        public void MoveUp()
        {
            // A direction of -1 means one row toward the top.
            MoveItem(-1);
        }

        /// <summary>
        /// Sets direction to down
        /// </summary>
        public void MoveDown()
        {
            // A direction of +1 means one row toward the bottom.
            MoveItem(1);
        }

        /// <summary>
        /// sorts field names up or down by user click
        /// </summary>
        public void MoveItem(int direction)
        {
            // A sorted list would put the reinserted item back in sorted order, so sorting is
            // turned off first. The current order is kept as it is.
            fieldsCheckBox.Sorted = false;
            // Checking selected item
            if (fieldsCheckBox.SelectedItem == null || fieldsCheckBox.SelectedIndex < 1)
                return; // No selected item - nothing to do

            // Calculate new index using move direction
            int newIndex = fieldsCheckBox.SelectedIndex + direction;

            // Rows below 1 are refused, so nothing moves above "<Select All>". For example, row 1
            // moved up gives 0 and returns, and the last row moved down gives Count and returns.
            if (newIndex < 1 || newIndex >= fieldsCheckBox.Items.Count)
                return; // Index out of range - nothing to do

            // Item and check state are captured before removal, because the index changes
            // afterwards.
            object selected = fieldsCheckBox.SelectedItem;
            bool selectedChecked = fieldsCheckBox.GetItemChecked(fieldsCheckBox.SelectedIndex);

            // Removing removable element
            fieldsCheckBox.Items.Remove(selected);
            // Insert it in new position
            fieldsCheckBox.Items.Insert(newIndex, selected);

            // Restore selection
            fieldsCheckBox.SetSelected(newIndex, true);
            // Remove and Insert drop the item's check state, so it is set back as it was.
            fieldsCheckBox.SetItemChecked(newIndex, selectedChecked);
        }
        #endregion
        #region Determine name to save

        /// <summary>
        /// Determines name to save, with user or default
        /// </summary>
        public void DetermineName()
        {
            // The placeholder text means no name was given, so the dataset name is used. A null
            // dataSource throws here, and the export handler's catch shows the error.
            name = txt_name.Text;
            if (name == "Name (optional)")
            {
                name = dataSource.Name;
            }  
        }
        #endregion
        #region Export results

        /// <summary>
        /// When user clicks on it, it will export selected table to excel
        /// </summary>
        private void btn_excel_Click(object sender, EventArgs e)
        {
            // Exports the checked fields of the current selection to Excel, using the alias and
            // domain options and an optional name and date-time stamp.
            try
            {
                // The wait cursor is set back to default on every exit path below.
                Cursor = Cursors.WaitCursor;
                csv = false;

                // An empty list means no table is loaded, so there is nothing to export.
                if (fieldsCheckBox.Items.Count == 0)
                {
                    Cursor = Cursors.Default;
                    return;
                }  

                // Marks that an export is running, and the flag is passed to ExportToExcel.
                appJob = true;
                
                //Checks if fieldalias checkbox is checked off
                if (chkBx_fieldAlias.CheckState.ToString() == "Checked")
                {
                    alias = true;
                }
                else
                {
                    alias = false;
                }

                //Checks if domain and subtype is checked off
                if (chkBx_dmnSub.CheckState.ToString() == "Checked")
                {
                    subDomain = true;
                }
                else
                {
                    subDomain = false;
                }

                #region Populate array of fields

                //get number of fields checked
                int j=0;
                // Counts checked rows other than "<Select All>" to size the array. For example,
                // "<Select All>" plus three checked fields gives 4 checked rows and j = 3.
                for (int i = 0; i < fieldsCheckBox.CheckedItems.Count; i++)
                {        
                    if (fieldsCheckBox.CheckedItems[i].ToString() != "<Select All>")
                    {
                        j++;
                    }
                }
                checkedFields = new string[j];

                //add fields to array
                int x = 0;
                // Copies in list order, so sorting and manual moves set the column order passed
                // on.
                foreach (string fieldsSelected in fieldsCheckBox.CheckedItems)
                {
                    if (fieldsSelected != "<Select All>")
                    {
                        checkedFields[x] = fieldsSelected;
                        x++;
                    }             
                }
                #endregion

                //Calls program and populates array of layer information
                ArcExcel_appCode aeApp = new ArcExcel_appCode();
                // A new ArcExcel_appCode is created per export, so no instance state carries over
                // between clicks. It is given the table, the field information and the checked
                // names before ExportToExcel runs.
                aeApp.GetSelectedItem(currentSelectedTable, featureLayer);
                aeApp.GetFieldList(tableFields, dataSource);
                aeApp.PopulateLayerArray_AppJob(displayTable, checkedFields, alias, subDomain, csv);

                // Resolves the name after the data is prepared and just before export.
                DetermineName();
                // The check states are passed as their enum names, such as "Checked".
                dateTimeStamp = chk_DateTimeStamp.CheckState.ToString();
                aeApp.ExportToExcel(dateTimeStamp, name, 
                    chkBx_fieldAlias.CheckState.ToString(), appJob, checkedFields);
                // Cleared only after a successful export. After an exception it stays true until
                // the next export sets it again.
                appJob = false;

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // Any failure during export is shown to the user after the cursor is reset.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region Check/Uncheck Field alias checkbox to change field name sort

        /// <summary>
        /// Detects change in use alias check box to change field name sort
        /// </summary>
        private void chkBx_fieldAlias_CheckedChanged(object sender, EventArgs e)
        {
            // An empty list means no table is loaded, so there is nothing to reload.
            if (fieldsCheckBox.Items.Count == 0)
            {
                return;
            }
            else
            {
                fieldsCheckBox.Items.Clear();
                // Unsorted before reloading, because AddFieldsToCheckList checks rows by index.
                // The reload drops manual order and check changes.
                fieldsCheckBox.Sorted = false;
                if (chkBx_fieldAlias.CheckState.ToString() == "Checked")
                {
                    AddFieldsToCheckList(true);
                }
                else
                {
                    AddFieldsToCheckList(false);
                }
            }         
        }

        #endregion
        #region CSV tool

        /// <summary>
        /// When user clicks on it, it will export selected table to CSV
        /// </summary>
        private void btnCSV_Click(object sender, EventArgs e)
        {
            // Same steps as the Excel export, but with csv set to true and ExportToCSV called. Its
            // button starts hidden.
            try
            {
                Cursor = Cursors.WaitCursor;
                // Passed into PopulateLayerArray_AppJob to choose the CSV path.
                csv = true;

                if (fieldsCheckBox.Items.Count == 0)
                {
                    Cursor = Cursors.Default;
                    return;
                }  

                appJob = true;
                
                //Checks if fieldalias checkbox is checked off
                if (chkBx_fieldAlias.CheckState.ToString() == "Checked")
                {
                    alias = true;
                }
                else
                {
                    alias = false;
                }

                //Checks if domain and subtype is checked off
                if (chkBx_dmnSub.CheckState.ToString() == "Checked")
                {
                    subDomain = true;
                }
                else
                {
                    subDomain = false;
                }

                #region Populate array of fields

                //get number of fields checked
                int j=0;
                for (int i = 0; i < fieldsCheckBox.CheckedItems.Count; i++)
                {        
                    if (fieldsCheckBox.CheckedItems[i].ToString() != "<Select All>")
                    {
                        j++;
                    }
                }
                checkedFields = new string[j];

                //add fields to array
                int x = 0;
                foreach (string fieldsSelected in fieldsCheckBox.CheckedItems)
                {
                    if (fieldsSelected != "<Select All>")
                    {
                        checkedFields[x] = fieldsSelected;
                        x++;
                    }             
                }
                #endregion

                //Calls program and populates array of layer information
                ArcExcel_appCode aeApp = new ArcExcel_appCode();
                aeApp.GetSelectedItem(currentSelectedTable, featureLayer);
                aeApp.GetFieldList(tableFields, dataSource);
                aeApp.PopulateLayerArray_AppJob(displayTable, checkedFields, alias, subDomain, csv);

                DetermineName();
                dateTimeStamp = chk_DateTimeStamp.CheckState.ToString();
                aeApp.ExportToCSV(dateTimeStamp, name,
                    chkBx_fieldAlias.CheckState.ToString(), appJob, checkedFields);
                appJob = false;
                // Reset only on success. The Excel handler sets it to false again anyway.
                csv = false;

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }

           
        }

        /// <summary>
        /// Shows the help cursor while the mouse is over the picture.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            Cursor = System.Windows.Forms.Cursors.Help;
        }

        /// <summary>
        /// Restores the normal cursor when the mouse leaves the picture.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Shows a fixed about message in a message box.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("ArcExcel for ArcMap 10.1.  Developed by Sample Mapping Co.  Please contact Jordan Sample - jordan.sample@contoso.example for more info.  ");
        }
        #endregion
    }
    #endregion
}
