/*
 * Reads the attribute rows of the layer or table selected in the ArcMap table of contents and
 * writes them to a new Excel worksheet or to a CSV file on the user's desktop. GetSelectedItem
 * finds the selected item and stores the feature layer, table and dataset in fields. GetFieldList
 * then builds two matching arrays of the visible non-shape fields and records whether the source
 * is a geodatabase and which field holds subtypes. PopulateLayerArray, or
 * PopulateLayerArray_AppJob with caller-chosen fields, sizes layerData from the selection or the
 * definition query and fills it through a LoopThruLayer method, which swaps coded values for their
 * descriptions. ExportToExcel or ExportToCSV then writes the headers and layerData. Each step
 * reads fields that the earlier steps set, so the calls must run in that order, as QuickExport
 * does.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Drawing;

namespace ArcExcel
{
    /// <summary>
    /// Holds all state between the steps in instance fields, so one instance serves one export at a
    /// time, and each call overwrites what the previous export left.
    /// </summary>
    internal class ArcExcel_appCode
    {
        private IApplication application;
        private IMxDocument mxDocument;
        private IContentsView contentsView;
        /// <summary>
        /// The layer's display table. PopulateLayerArray reads its selection set and definition
        /// expression from it when no display table is passed in.
        /// </summary>
        private IDisplayTable displayTable;
        /// <summary>
        /// Starts as the selected item and is then replaced by its display table. Field
        /// enumeration, row counts and searches all run against this table.
        /// </summary>
        private ITable currentSelectedTable;
        private IDataset dataSource;
        private ITableFields tableFields;
        private IWorkspace layerWorkspace;
        private IWorkspaceDomains workspaceDomains;
        /// <summary>
        /// Created once and reused. Each populate call overwrites its WhereClause before using it.
        /// </summary>
        private IQueryFilter query = new QueryFilterClass();
        private ITableDefinition tableDefinition;
        private ISelectionSet selectionSet;
        private ICursor cursor;
        private IRow pRow;
        private ICursor tableCursor;
        /// <summary>
        /// Reused for each field while GetFieldList checks visibility. Only the last value is kept.
        /// </summary>
        private FieldInfo fieldInfo;
        private ISubtypes subtypes;
        private IDomain fieldDomain;
        private IDomain subtypeDomain;
        private ICodedValueDomain2 cvDomain;
        private ICodedValueDomain2 cvDomainSub;

        /// <summary>
        /// Serves as the worksheet name in QuickExport and as the prefix of one of the shape
        /// aliases that GetFieldList drops.
        /// </summary>
        private string selectedItemName;
        /// <summary>
        /// -1 when there is no feature layer. The loops treat both -1 and 0 as "no subtypes".
        /// </summary>
        private int subtypeFieldIndex;
        private int selectedFeatureCount;
        private int featureCount;
        private string[] fieldListAlias;
        /// <summary>
        /// Lines up with fieldListAlias index by index, because GetFieldList adds to both lists in
        /// the same step.
        /// </summary>
        private string[] fieldList_fullName;
        /// <summary>
        /// Rows by columns. Row x is the x-th cursor row and column y is the y-th exported field.
        /// PopulateLayerArray sets it to null when filling fails.
        /// </summary>
        private object[,] layerData;
        private int numOfFilesCreated;
        /// <summary>
        /// Only GetFieldList sets this, and only to true, for local or remote database workspaces.
        /// It chooses which LoopThruLayer branch runs.
        /// </summary>
        private bool geodatabase;
        private bool csv;

        /// <summary>
        /// Null when the selected item is a standalone table. GetFieldList reads subtypes only
        /// through it.
        /// </summary>
        private IFeatureLayer featureLayer;

        // Gets a list of appropriate fields (not the SHAPE field) and an array that is a list of all the fields without the SHAPE field.
        public void GetFieldList(ITableFields inputTableFields, IDataset inputDataSource)
        {
            // The empty catch leaves both field arrays at their previous values, null on first
            // use. The later fieldListAlias.Length in PopulateLayerArray then throws, and that
            // catch nulls layerData.
            try { 
                int cnter = 0;
                string fieldAlias;
                string tempFieldNameFull;

                // Both lists grow together, so index k in each one refers to the same field.
                System.Collections.ArrayList tempAliasList = new System.Collections.ArrayList();
                System.Collections.ArrayList tempFullList = new System.Collections.ArrayList();

                // mxDocument is refreshed here, but the field lookup below does not read it.
                application = ArcMap.Application;
                mxDocument = (IMxDocument)application.Document;

                // With no input fields, the item selected in the contents view that GetSelectedItem
                // chose is cast to ITableFields. dataSource then must already have been set by
                // GetSelectedItem.
                if (inputTableFields == null)
                {
                    tableFields = (ITableFields)contentsView.SelectedItem;
                }
                else
                {
                    tableFields = inputTableFields;
                    dataSource = inputDataSource;
                }

                // Check if Geodatabase or shape - CSV
                if (dataSource.Workspace.WorkspaceFactory.WorkspaceType.ToString() == "esriLocalDatabaseWorkspace" ||
                    dataSource.Workspace.WorkspaceFactory.WorkspaceType.ToString() == "esriRemoteDatabaseWorkspace")
                {
                    // The data loops use domains and subtypes only when this flag is set.
                    geodatabase = true;

                    // Subtypes are read only through a feature layer. A standalone table in a
                    // geodatabase is exported without subtypes.
                    if (featureLayer != null)
                    {
                        // The feature class is read as ISubtypes, and its subtype field index
                        // tells the loops which column holds subtype codes.
                        subtypes = (ISubtypes)featureLayer.FeatureClass;
                        subtypeFieldIndex = subtypes.SubtypeFieldIndex;
                        // The layer name, not the dataset name, is what shows up in a qualified
                        // shape alias such as "Name.Shape".
                        selectedItemName = featureLayer.Name;
                    }
                    else
                    {
                        subtypeFieldIndex = -1;
                        selectedItemName = dataSource.Name;
                    }

                    // The workspace is kept together with its domain interface.
                    layerWorkspace = dataSource.Workspace;
                    workspaceDomains = (IWorkspaceDomains)layerWorkspace;
                }
                // Shp and CSV are the two options
                else
                {
                    selectedItemName = dataSource.Name;

                }

                // Fields are counted and named from currentSelectedTable, while visibility comes
                // from tableFields at the same index. This assumes both list the fields in the
                // same order.
                for (cnter = 0; cnter < currentSelectedTable.Fields.FieldCount; cnter++)
                {
                    fieldAlias = currentSelectedTable.Fields.get_Field(cnter).AliasName; // alias
                    tempFieldNameFull = currentSelectedTable.Fields.get_Field(cnter).Name; // comparisson
                    // Hidden fields (Visible false) are dropped along with the shape variants
                    // below. Hiding a field in ArcMap therefore removes its column from the quick
                    // export.
                    fieldInfo = (FieldInfo)tableFields.get_FieldInfo(cnter);

                    // Ditches other un-needed fields. Similar strings because of some funky stuff with shp string to match exactly
                    if (fieldAlias != "SHAPE" && fieldAlias != "Shape" && fieldAlias != selectedItemName + ".Shape" && fieldAlias != "arc:Shape" && fieldInfo.Visible == true)
                    {
                        tempAliasList.Add(fieldAlias);
                        tempFullList.Add(tempFieldNameFull);
                    }
                }

                // The lengths of these two arrays set the column count of layerData and the width
                // of the header row in the non-app export paths.
                fieldListAlias = tempAliasList.ToArray(typeof(string)) as string[];
                fieldList_fullName = tempFullList.ToArray(typeof(string)) as string[];
            }
            catch { }
        } // Ends GetFieldList

        // Check which layer is selected in the table of contents and return the table in which the layer is based on.
        public void GetSelectedItem(ITable inputTable, IFeatureLayer inputFeatureLayer)
        {
            // A null table means the selection is read from ArcMap itself, trying contents views
            // 0, 1 and 2 in turn until one has a selected item.
            if (inputTable == null)
            {
                // Looks at the CurrentContentsView, SourceView, and then ResultsView. Currently ResultsView is not being used. Used to look for table/layer in different contentsView options
                contentsView = GetContentsViewFromArcMap(ArcMap.Application, 0);
                object tempSelectedItem = contentsView.SelectedItem;

                // If there is no selected item in the table of contents, check next view.
                if (Convert.ToString(tempSelectedItem) == "")
                {
                    contentsView = GetContentsViewFromArcMap(ArcMap.Application, 1);
                    tempSelectedItem = contentsView.SelectedItem;
                }

                // If there is no selected item in the table of contents, check next view.
                if (Convert.ToString(tempSelectedItem) == "")
                {
                    contentsView = GetContentsViewFromArcMap(ArcMap.Application, 2);
                    // The third view's item is taken only when it is not empty. Otherwise
                    // tempSelectedItem keeps whatever the second view gave.
                    if (Convert.ToString(contentsView.SelectedItem) != "")
                    {
                        tempSelectedItem = contentsView.SelectedItem;
                    }
                }

                try
                {
                    // The as-casts give null instead of throwing when the item does not support an
                    // interface. featureLayer is null for a plain table.
                    featureLayer = tempSelectedItem as IFeatureLayer;
                    currentSelectedTable = tempSelectedItem as ITable;
                    // dataSource is taken from the selected item before currentSelectedTable is
                    // replaced by its display table, so GetFieldList reads the workspace of the
                    // original item.
                    dataSource = (IDataset)currentSelectedTable;
                    displayTable = currentSelectedTable as IDisplayTable;
                    // If the item is not an IDisplayTable, displayTable is null and this throws.
                    // The empty catch then keeps the assignments made above.
                    currentSelectedTable = displayTable.DisplayTable;
                }
                catch { }
            }
            // Normally evaluates to else when running the tool non-add-in. AddIn.Current_SelectionChanged fires when the selected layer is changed in the
            // table of contents.
            else
            {
                // dataSource and displayTable are not set on this path, so callers pass them to
                // GetFieldList and PopulateLayerArray.
                featureLayer = inputFeatureLayer;
                currentSelectedTable = inputTable;
            }
        } // Ends GetSelectedItem

        /// <summary>
        /// Besides returning the view, this overwrites the contentsView and mxDocument fields.
        /// GetFieldList later reads contentsView.SelectedItem when called without input fields.
        /// </summary>
        public IContentsView GetContentsViewFromArcMap(IApplication application, int index)
        {
            mxDocument = (IMxDocument)application.Document;
            contentsView = mxDocument.get_ContentsView(index);
            return contentsView;
        } // Ends GetContentsViewFromArcMap

        // Create a an array of objects the correct size that will hold the values from the cursor.
        public void PopulateLayerArray(IDisplayTable inputDisplayTable)
        {
            try
            {
                // This is kind of odd. If this functionality isn't important to use, the tool will ignore it. Can be set on a layer level and a feature level.
                // Feature level is much more accurate.
                // Set IDisplayTable if tool is not run as an add-in and therefore needs to manually do this. Can also set it to a different selection set.
                if (inputDisplayTable == null)
                {
                    // Depends on displayTable having been set by GetSelectedItem, which happens
                    // only when it ran with a null table.
                    selectionSet = displayTable.DisplaySelectionSet;
                }
                else
                {
                    selectionSet = inputDisplayTable.DisplaySelectionSet;
                    displayTable = inputDisplayTable;
                }

                // The number of selected rows decides the source. Zero exports every row that
                // passes the layer's definition query, and any other count exports just the
                // selection.
                selectedFeatureCount = selectionSet.Count;

                // No features are selected, use IQueryFilter with table.
                if (selectedFeatureCount == 0)
                {
                    tableDefinition = (ITableDefinition)displayTable;

                    // Using the layer's definition expression as the where clause makes the
                    // exported rows match the rows the layer shows.
                    query.WhereClause = tableDefinition.DefinitionExpression;
                    // The same query sizes the array, so its row count matches the rows the cursor
                    // will return.
                    featureCount = currentSelectedTable.RowCount(query);

                    layerData = new object[featureCount, fieldListAlias.Length];
                    // The recycling cursor reuses one row object for each NextRow. LoopThruLayer
                    // copies every value out of it before moving on, so nothing holds the row
                    // afterwards.
                    tableCursor = currentSelectedTable.Search(query, true);

                    LoopThruLayer();
                }
                // Uses the Display Selection to populate the layer array.
                else
                {
                    layerData = new object[selectedFeatureCount, fieldListAlias.Length];
                    // A null filter returns every row of the selection set, in the order the
                    // selection gives them.
                    selectionSet.Search(null, true, out cursor);
                    tableCursor = cursor;

                    LoopThruLayer();
                }
            }
            // Partial data is dropped, so the export stops with its message.
            catch { layerData = null; }
        } // Ends PopulateLayerArray

        // Primarily used when the tool is an application job. Able to change things in layerData population from user-inputs.
        public void PopulateLayerArray_AppJob(IDisplayTable inputDisplayTable, string[] inputCheckedFields, bool inputAlias, bool inputSubDomain, bool inputCSV) 
        {

            // Unlike PopulateLayerArray there is no try here, so an exception reaches the caller
            // and layerData keeps whatever was allocated or filled.
            if (inputDisplayTable == null)
            {
                selectionSet = displayTable.DisplaySelectionSet;
            }
            else
            {
                selectionSet = inputDisplayTable.DisplaySelectionSet;
                displayTable = inputDisplayTable;
            }

            selectedFeatureCount = selectionSet.Count;

            // No features are selected, use the table.
            if (selectedFeatureCount == 0)
            {
                tableDefinition = (ITableDefinition)displayTable;
                query.WhereClause = tableDefinition.DefinitionExpression;
                featureCount = currentSelectedTable.RowCount(query);

                // Columns follow inputCheckedFields in the order given, not the order of the
                // table's fields.
                layerData = new object[featureCount, inputCheckedFields.Length];
                tableCursor = currentSelectedTable.Search(query, true);

                LoopThruLayer_AppJob(inputCheckedFields, inputAlias, inputSubDomain, inputCSV);
            }
            // Use the Display Selection.
            else
            {
                layerData = new object[selectedFeatureCount, inputCheckedFields.Length];
                selectionSet.Search(null, true, out cursor);
                tableCursor = cursor;

                LoopThruLayer_AppJob(inputCheckedFields, inputAlias, inputSubDomain, inputCSV);
            }
        } // Ends PopulateLayerArray_AppJob

        // Fills up the values for the layerData array.
        public void LoopThruLayer()
        {
            // x is the layerData row and y the column. y goes back to 0 after each cursor row.
            int x = 0;
            int y = 0;
            int currentSubtype;
            string dataType;

            // The loops below are do/while and read pRow before testing it, so with zero rows
            // layerData is left empty.
            pRow = tableCursor.NextRow();
            if (pRow == null)
            {
                return;
            }

            if (geodatabase == true)
            {
                // A subtype index of 0 is handled like "no subtype field", together with -1.
                if (subtypeFieldIndex != -1 && subtypeFieldIndex != 0) // Do something if the cmbSubtypeDomain is checked
                {
                    #region subtype
                    do
                    {
                        // The aliases are walked in array order, so column y of layerData is
                        // fieldListAlias[y].
                        foreach (string fieldAlias in fieldListAlias)
                        {
                            // Pull valid values from the selected item
                            int fieldIndex = pRow.Fields.FindFieldByAliasName(fieldAlias);
                            // The field type is passed on as its enum name text, for example
                            // "esriFieldTypeString", which DetermineValidData compares against.
                            dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                            // The domain comes from currentSelectedTable at the index found in the
                            // row, which relies on the row and the table numbering fields alike.
                            fieldDomain = currentSelectedTable.Fields.get_Field(fieldIndex).Domain;
                            cvDomain = fieldDomain as ICodedValueDomain2;
                            // The subtype code is read as text for every column. DBNull gives
                            // empty text, which skips all subtype handling for that row.
                            string tempSubtypeValue = pRow.get_Value(subtypeFieldIndex).ToString();
                            
                            // If the value of the row equals SubtypeFieldIndex
                            if (fieldIndex == subtypeFieldIndex)
                            {
                                if (tempSubtypeValue != "")
                                {
                                    // int.Parse throws on non-integer subtype text. Any exception
                                    // here is caught in PopulateLayerArray, which drops the
                                    // partial data.
                                    currentSubtype = int.Parse(tempSubtypeValue);
                                    // The subtype field itself gets its subtype name, not its
                                    // code. With an empty code the cell stays null.
                                    layerData[x, y] = DetermineValidData(subtypes.get_SubtypeName(currentSubtype).ToString(), dataType);
                                }
                            }
                            // If null is not inputted into the array
                            else if (tempSubtypeValue != "")
                            {
                                currentSubtype = int.Parse(tempSubtypeValue);
                                // fieldList_fullName[y] only lines up with the current alias
                                // because both arrays were built together in GetFieldList.
                                subtypeDomain = subtypes.get_Domain(currentSubtype, fieldList_fullName[y]);
                                if (subtypeDomain != null)
                                {
                                    // The raw value stays unless a coded value matches it, as
                                    // with a range domain.
                                    layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                                    cvDomainSub = subtypeDomain as ICodedValueDomain2;

                                    if (cvDomainSub != null)
                                    {
                                        // When the first code does not match, the raw value is
                                        // written; a later matching code overwrites it and breaks.
                                        // So the raw value stays only when no code matches.
                                        for (int j = 0; j < cvDomainSub.CodeCount; j++)
                                        {
                                            // Codes are compared with Equals on the boxed values.
                                            // For example, a row value 2 with codes 1 "Open" and 2
                                            // "Closed" ends up as "Closed".
                                            if (cvDomainSub.get_Value(j).Equals(pRow.get_Value(fieldIndex)))
                                            {
                                                layerData[x, y] = DetermineValidData(cvDomainSub.get_Name(j).ToString(), dataType);
                                                break;
                                            }
                                            else
                                            {
                                                layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // No domain is set for this subtype and field, so the raw
                                    // value is written.
                                    layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                                }                                
                            }
                            else if (cvDomain != null)
                            {
                                // The raw value stays when no coded value equals it, as with a
                                // null row value.
                                layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                                for (int i = 0; i < cvDomain.CodeCount; i++)
                                {
                                    if (cvDomain.get_Value(i).Equals(pRow.get_Value(fieldIndex)))
                                    {
                                        layerData[x, y] = DetermineValidData(cvDomain.get_Name(i).ToString(), dataType);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // No coded domain applies, so the raw value is written.
                                layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                            }

                            y = y + 1;
                        }
                        // The next row is fetched before x advances, and the do/while stops once
                        // the cursor returns null.
                        pRow = tableCursor.NextRow();
                        x = x + 1;
                        y = 0;
                    } while (pRow != null);
                    #endregion subtype
                }
                else
                {
                    #region no subtype
                    do
                    {

                        foreach (string fieldAlias in fieldListAlias)
                        {
                            int fieldIndex = pRow.Fields.FindFieldByAliasName(fieldAlias);
                            dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                            fieldDomain = currentSelectedTable.Fields.get_Field(fieldIndex).Domain;

                            cvDomain = fieldDomain as ICodedValueDomain2;

                            if (cvDomain != null)
                            {
                                layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                                for (int i = 0; i < cvDomain.CodeCount; i++)
                                {
                                    if (cvDomain.get_Value(i).Equals(pRow.get_Value(fieldIndex)))
                                    {
                                        layerData[x, y] = DetermineValidData(cvDomain.get_Name(i).ToString(), dataType);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                            }

                            y = y + 1;
                        }
                        pRow = tableCursor.NextRow();
                        x = x + 1;
                        y = 0;
                    } while (pRow != null);
                    #endregion no subtype
                }
            }             
            else
            {
                #region non geodatabase 
                // Shapefile and CSV sources have no workspace domains, so raw values are written
                // as they are.
                do
                {
                    foreach (string fieldAlias in fieldListAlias)
                    {
                        int fieldIndex = pRow.Fields.FindFieldByAliasName(fieldAlias);
                        dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                        layerData[x, y] = DetermineValidData(pRow.get_Value(fieldIndex).ToString(), dataType);
                        y = y + 1;
                    }
                    pRow = tableCursor.NextRow();
                    x = x + 1;
                    y = 0;
                } while (pRow != null);
                #endregion non geodatabase
            }           
        } // Ends LoopThruLayer

        /// <summary>
        /// Works like LoopThruLayer but uses the caller's field list and options. inputAlias looks
        /// fields up by alias or by name, inputSubdomain false skips all domain and subtype
        /// lookups, and inputCSV keeps raw objects without the apostrophe prefixing.
        /// </summary>
        public void LoopThruLayer_AppJob(string[] inputCheckedFields, bool inputAlias, bool inputSubdomain, bool inputCSV)
        {
            object fieldValueUD;
            object fieldValue;

            int x = 0;
            int y = 0;
            int currentSubtype;
            string dataType;

            // With no rows the method returns at once and layerData keeps its zero-row shape.
            pRow = tableCursor.NextRow();
            if (pRow == null)
            {
                return;
            }
            if (geodatabase == true)
            {
                if (inputSubdomain == true)
                {
                    if (subtypeFieldIndex != -1 && subtypeFieldIndex != 0) // Do something if the cmbSubtypeDomain is checked
                    {
                        #region subtype

                        do
                        {
                            foreach (string checkedField in inputCheckedFields)
                            {
                                // Pull valid values from the selected item
                                int fieldIndex;

                                if (inputAlias == true)
                                {
                                    fieldIndex = pRow.Fields.FindFieldByAliasName(checkedField);
                                }
                                else
                                {
                                    // With inputAlias false the checked entries are field names,
                                    // so the lookup matches names and not aliases.
                                    fieldIndex = pRow.Fields.FindField(checkedField);
                                }
                                
                                dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                                fieldDomain = currentSelectedTable.Fields.get_Field(fieldIndex).Domain;
                                cvDomain = fieldDomain as ICodedValueDomain2;
                                // Read for every column, so a subtype code that is not an integer
                                // throws on the first column of that row.
                                string tempSubtypeValue = pRow.get_Value(subtypeFieldIndex).ToString();

                                // If the value of the row equals SubtypeFieldIndex
                                if (fieldIndex == subtypeFieldIndex)
                                {
                                    if (tempSubtypeValue != "")
                                    {
                                        currentSubtype = int.Parse(tempSubtypeValue);
                                        // inputCSV keeps the subtype name as the object returned,
                                        // without passing it through DetermineValidData.
                                        fieldValueUD = subtypes.get_SubtypeName(currentSubtype);

                                        if (inputCSV == true)
                                        {
                                            fieldValue = fieldValueUD;
                                        }
                                        else
                                        {
                                            fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                        }
                                        
                                        layerData[x, y] = fieldValue;
                                    }
                                }
                                // If null is not inputted into the array
                                else if (tempSubtypeValue != "")
                                {
                                    currentSubtype = int.Parse(tempSubtypeValue);
                                    // The field name comes from the row, since the checked fields
                                    // need not line up with fieldList_fullName.
                                    subtypeDomain = subtypes.get_Domain(currentSubtype, pRow.Fields.get_Field(fieldIndex).Name);
                                    if (subtypeDomain != null)
                                    {
                                        // The raw value stays unless a coded value matches it.
                                        fieldValueUD = pRow.get_Value(fieldIndex);
                                        // The raw value is written first and is replaced only when
                                        // a coded value matches it in the loop below.
                                        layerData[x, y] = inputCSV ? fieldValueUD : DetermineValidData(fieldValueUD.ToString(), dataType);
                                        cvDomainSub = subtypeDomain as ICodedValueDomain2;

                                        if (cvDomainSub != null)
                                        {
                                            for (int j = 0; j < cvDomainSub.CodeCount; j++)
                                            {
                                                if (cvDomainSub.get_Value(j).Equals(pRow.get_Value(fieldIndex)))
                                                {
                                                    fieldValueUD = cvDomainSub.get_Name(j);

                                                    if (inputCSV == true)
                                                    {
                                                        fieldValue = fieldValueUD;
                                                    }
                                                    else
                                                    {
                                                        fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                                    }
                                                    
                                                    layerData[x, y] = fieldValue;
                                                    break;
                                                }
                                                else
                                                {
                                                    // A non-matching code rewrites the raw value. A
                                                    // later match still overwrites it and breaks, so the
                                                    // raw value remains only when nothing matches.
                                                    fieldValueUD = pRow.get_Value(fieldIndex);

                                                    if (inputCSV == true)
                                                    {
                                                        fieldValue = fieldValueUD;
                                                    }
                                                    else
                                                    {
                                                        fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                                    }

                                                    layerData[x, y] = fieldValue;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        fieldValueUD = pRow.get_Value(fieldIndex);

                                        if (inputCSV == true)
                                        {
                                            fieldValue = fieldValueUD;
                                        }
                                        else
                                        {
                                            fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                        }

                                        layerData[x, y] = fieldValue;
                                    }
                                }
                                else if (cvDomain != null)
                                {
                                    fieldValueUD = pRow.get_Value(fieldIndex);
                                    layerData[x, y] = inputCSV ? fieldValueUD : DetermineValidData(fieldValueUD.ToString(), dataType);
                                    for (int i = 0; i < cvDomain.CodeCount; i++)
                                    {
                                        if (cvDomain.get_Value(i).Equals(pRow.get_Value(fieldIndex)))
                                        {
                                            fieldValueUD = cvDomain.get_Name(i);

                                            if (inputCSV == true)
                                            {
                                                fieldValue = fieldValueUD;
                                            }
                                            else
                                            {
                                                fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                            }
                                            
                                            layerData[x, y] = fieldValue;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    fieldValueUD = pRow.get_Value(fieldIndex);

                                    if (inputCSV == true)
                                    {
                                        fieldValue = fieldValueUD;
                                    }
                                    else
                                    {
                                        fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                    }

                                    layerData[x, y] = fieldValue;
                                }

                                y = y + 1;
                            }
                            pRow = tableCursor.NextRow();
                            x = x + 1;
                            y = 0;
                        } while (pRow != null);
                        #endregion subtype
                    }
                    else
                    {
                        #region no subtype
                        // Used when subdomains are requested but the layer has no subtype field.
                        // Only field-level coded domains are applied.
                        do
                        {
                            // pull valid values from the selected item
                            foreach (string checkedField in inputCheckedFields)
                            {
                                int fieldIndex;

                                if (inputAlias == true)
                                {
                                    fieldIndex = pRow.Fields.FindFieldByAliasName(checkedField);
                                }
                                else
                                {
                                    fieldIndex = pRow.Fields.FindField(checkedField);
                                }

                                dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                                fieldDomain = currentSelectedTable.Fields.get_Field(fieldIndex).Domain;

                                cvDomain = fieldDomain as ICodedValueDomain2;

                                if (cvDomain != null)
                                {
                                    fieldValueUD = pRow.get_Value(fieldIndex);
                                    layerData[x, y] = inputCSV ? fieldValueUD : DetermineValidData(fieldValueUD.ToString(), dataType);
                                    for (int i = 0; i < cvDomain.CodeCount; i++)
                                    {
                                        if (cvDomain.get_Value(i).Equals(pRow.get_Value(fieldIndex)))
                                        {
                                            fieldValueUD = cvDomain.get_Name(i);

                                            if (inputCSV == true)
                                            {
                                                fieldValue = fieldValueUD;
                                            }
                                            else
                                            {
                                                fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                            }
                                            
                                            layerData[x, y] = fieldValue;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    fieldValueUD = pRow.get_Value(fieldIndex);

                                    if (inputCSV == true)
                                    {
                                        fieldValue = fieldValueUD;
                                    }
                                    else
                                    {
                                        fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                                    }

                                    layerData[x, y] = fieldValue;
                                }

                                y = y + 1;
                            }
                            pRow = tableCursor.NextRow();
                            x = x + 1;
                            y = 0;
                        } while (pRow != null);
                        #endregion no subtype
                    }
                    
                }
                else // subdomains not active
                {
                    #region no subdomains
                    // With subdomains off, coded fields are exported as their stored codes, not
                    // their descriptions.
                    do
                    {
                        foreach (string checkedField in inputCheckedFields)
                        {
                            int fieldIndex;

                            if (inputAlias == true)
                            {
                                fieldIndex = pRow.Fields.FindFieldByAliasName(checkedField);
                            }
                            else
                            {
                                fieldIndex = pRow.Fields.FindField(checkedField);
                            }

                            dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                            fieldValueUD = pRow.get_Value(fieldIndex);

                            if (inputCSV == true)
                            {
                                fieldValue = fieldValueUD;
                            }
                            else
                            {
                                fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                            }

                            layerData[x, y] = fieldValue;
                            y = y + 1;
                        }
                        pRow = tableCursor.NextRow();
                        x = x + 1;
                        y = 0;
                    } while (pRow != null);
                    #endregion no subdomains
                }
            }             
            else
            {
                #region non geodatabase 
                // Non-geodatabase sources ignore inputSubdomain and write raw values through the
                // same alias or name lookup.
                do
                {
                    foreach (string checkedField in inputCheckedFields)
                    {
                        int fieldIndex;

                        if (inputAlias == true)
                        {
                            fieldIndex = pRow.Fields.FindFieldByAliasName(checkedField);
                        }
                        else
                        {
                            fieldIndex = pRow.Fields.FindField(checkedField);
                        }

                        dataType = pRow.Fields.get_Field(fieldIndex).Type.ToString();
                        fieldValueUD = pRow.get_Value(fieldIndex);

                        if (inputCSV == true)
                        {
                            fieldValue = fieldValueUD;
                        }
                        else
                        {
                            fieldValue = DetermineValidData(fieldValueUD.ToString(), dataType);
                        }

                        layerData[x, y] = fieldValue;
                        y = y + 1;
                    }
                    pRow = tableCursor.NextRow();
                    x = x + 1;
                    y = 0;
                } while (pRow != null);
                #endregion non geodatabase
            }
        } // Ends LoopThruLayer_AppJob

        // Excel export function
        public void ExportToExcel(string dateTimeStamp, string name, string alias, bool app, string[] inputCheckedFields)
        {
            try
            {
                // Each call starts a new Excel instance and a new workbook, and writes to its
                // first worksheet.
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook xlWorkbook;
                Microsoft.Office.Interop.Excel.Worksheet xlWorksheet;

                xlApp.DisplayAlerts = true;
                xlWorkbook = xlApp.Workbooks.Add(System.Reflection.Missing.Value);
                xlWorksheet = (Worksheet)xlWorkbook.Worksheets[1];

                // Excel rejects some sheet names, such as ones longer than 31 characters. That
                // throws into the catch below.
                xlWorksheet.Name = name;

                // Input Field Headers
                if (alias == "Checked") // write over
                {
                    // With app true the header row is the caller's checked fields, matching the
                    // columns PopulateLayerArray_AppJob built.
                    if (app == true) // Output Checked Fields in order of the Range (from top down)
                    {
                        // Resizing A1 to one row by n columns and assigning the string array
                        // writes the whole header row in a single call.
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).set_Value(System.Reflection.Missing.Value, inputCheckedFields); // Populate Field Names
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Font.Bold = true; // Bold Field Names
                        // ColorTranslator.ToOle converts the gray to the OLE color format that
                        // Excel's Interior.Color expects.
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Interior.Color = ColorTranslator.ToOle(Color.FromArgb(204, 204, 204));
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Borders.Color = Color.Black.ToArgb();
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                        // Input Attribute Data. Excel takes no range of zero rows, so a table without rows
                        // gets its headers only.
                        if (layerData.GetLength(0) > 0)
                        {
                            // The whole two-dimensional array is assigned to the A2 block in one
                            // call. This sends all the data in a single interop call instead of
                            // one per cell.
                            xlWorksheet["A2"].get_Resize(layerData.GetLength(0), inputCheckedFields.Length).set_Value(System.Reflection.Missing.Value, layerData); // Populate data
                        }
                    }
                    else // Keep Fields and Data in order as they appear in ArcMap
                    {
                        // Aliases in the order GetFieldList found them, which is the same order
                        // LoopThruLayer filled the columns in.
                        xlWorksheet["A1"].get_Resize(1, fieldListAlias.Length).set_Value(System.Reflection.Missing.Value, fieldListAlias); // Populate Field Names
                        xlWorksheet["A1"].get_Resize(1, fieldListAlias.Length).Font.Bold = true; // Bold Field Names
                        xlWorksheet["A1"].get_Resize(1, fieldListAlias.Length).Interior.Color = ColorTranslator.ToOle(Color.FromArgb(204, 204, 204));
                        xlWorksheet["A1"].get_Resize(1, fieldListAlias.Length).Borders.Color = Color.Black.ToArgb();
                        xlWorksheet["A1"].get_Resize(1, fieldListAlias.Length).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                        // Input Attribute Data
                        if (layerData.GetLength(0) > 0)
                        {
                            xlWorksheet["A2"].get_Resize(layerData.GetLength(0), fieldListAlias.Length).set_Value(System.Reflection.Missing.Value, layerData); // Populate data
                        }
                    }
                }
                else // Output Field Names instead of aliases
                {
                    // Any alias value other than "Checked" writes field names instead of aliases.
                    if (app == true) // Output Field Names that are checked
                    {
                        // Input Field Headers
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).set_Value(System.Reflection.Missing.Value, inputCheckedFields); // Populate Field Names
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Font.Bold = true; // Bold Field Names
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Interior.Color = ColorTranslator.ToOle(Color.FromArgb(204, 204, 204));
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).Borders.Color = Color.Black.ToArgb();
                        xlWorksheet["A1"].get_Resize(1, inputCheckedFields.Length).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                        // Input Attribute Data
                        if (layerData.GetLength(0) > 0)
                        {
                            xlWorksheet["A2"].get_Resize(layerData.GetLength(0), inputCheckedFields.Length).set_Value(System.Reflection.Missing.Value, layerData); // Populate data
                        }
                    }
                    else // Output Field Names
                    {
                        // Input Field Headers
                        xlWorksheet["A1"].get_Resize(1, fieldList_fullName.Length).set_Value(System.Reflection.Missing.Value, fieldList_fullName); // Populate Field Names
                        xlWorksheet["A1"].get_Resize(1, fieldList_fullName.Length).Font.Bold = true; // Bold Field Names
                        xlWorksheet["A1"].get_Resize(1, fieldList_fullName.Length).Interior.Color = ColorTranslator.ToOle(Color.FromArgb(204, 204, 204));
                        xlWorksheet["A1"].get_Resize(1, fieldList_fullName.Length).Borders.Color = Color.Black.ToArgb();
                        xlWorksheet["A1"].get_Resize(1, fieldList_fullName.Length).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                        // Input Attribute Data
                        if (layerData.GetLength(0) > 0)
                        {
                            xlWorksheet["A2"].get_Resize(layerData.GetLength(0), fieldList_fullName.Length).set_Value(System.Reflection.Missing.Value, layerData); // Populate data
                        }
                    }
                }

                // AutoFit runs on every column of the active sheet, after both the headers and the
                // data are in place.
                xlApp.Cells.EntireColumn.AutoFit();

                // Add export datetime if requested
                if (dateTimeStamp == "Checked")
                {
                    // Row 1 is the header and data fills rows 2 to n+1, so n+4 leaves two blank
                    // rows. With 10 data rows the stamp goes in row 14.
                    int index = layerData.GetLength(0) + 4;
                    ((Range)xlApp.Cells[index, 1]).set_Value(System.Reflection.Missing.Value, "Export Date: " + System.DateTime.Now);
                    ((Range)xlApp.Cells[index, 1]).Font.Bold = true;
                }

                // The workbook is shown unsaved, and saving is left to the user in Excel.
                xlApp.Visible = true;
                
            }
            catch (Exception ex)
            {
                // A null layerData from a failed populate makes GetLength throw above, so that
                // failure also ends here with both messages.
                MessageBox.Show("Please select a valid layer or table from the ArcMap table of contents...");
                MessageBox.Show(ex.Message);
            }
        } // Ends ExportToExcel

        public void ExportToCSV(string dateTimeStamp, string name, string alias, bool app, string[] inputCheckedFields)
        {
            try
            {
                // The file goes to the user's Desktop folder under C:\Users and is named after the
                // export. StreamWriter overwrites an existing file with that name.
                string fileName = @"C:\Users\" + System.Environment.UserName + @"\Desktop\" + name + ".csv";
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(fileName))
                {
                    // Input Field Headers
                    #region Field Headers
                    for (int i = 0; i < inputCheckedFields.Length; i++)
                    {
                        if (i == inputCheckedFields.Length - 1)
                        {
                            file.Write("{0}", CsvValue(inputCheckedFields[i]));
                        }
                        else
                        {
                            file.Write("{0},", CsvValue(inputCheckedFields[i]));
                        }
                    }
                    #endregion Field Headers

                    // Input Attribute Data
                    #region Attribute Data
                    for (int i = 0; i <= layerData.GetUpperBound(0); i++)
                    {
                        file.WriteLine();
                        // The column count is taken from layerData itself, not from the header
                        // list.
                        for (int j = 0; j <= layerData.GetUpperBound(1); j++)
                        {
                            if (j == layerData.GetUpperBound(1))
                            {
                                file.Write(CsvValue(layerData[i, j]));
                            }
                            else
                            {
                                file.Write(CsvValue(layerData[i, j]) + ",");
                            }
                        }
                    }
                    #endregion Attribute Data
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Please select a valid layer or table from the ArcMap table of contents...");
                MessageBox.Show(ex.Message);
            }
        } // Ends ExportToCSV

        // Quotes a value that holds a comma, quote or line break, with its quotes doubled, so it stays one CSV field.
        private static string CsvValue(object value)
        {
            // Convert.ToString turns null into an empty string, so an empty cell becomes an empty
            // field.
            string text = Convert.ToString(value);
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            // For example, the text He said "hi", x becomes "He said ""hi"", x" with the
            // surrounding quotes.
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        } // Ends CsvValue

        // Used for when there are multiple active data frames and need to determine index number
        public int GetIndexNumberFromSelectedItem(IActiveView activeView, string itemName)
        {
            // Returns the index of the first layer in the focus map whose name equals itemName. It
            // returns -1 when nothing matches or either argument is null.
            if (activeView != null && itemName != null)
            {
                IMap map = activeView.FocusMap;
                // LayerCount and get_Layer cover only the top level of the map, so layers inside
                // group layers are not searched.
                int layerCount = map.LayerCount;
                for (int i = 0; i < layerCount; i++) // Interate through each layer
                {
                    if (itemName == map.get_Layer(i).Name)
                    {
                        return i;
                    }
                }
            }
            return -1;
        } // Ends GetIndexNumberFromSelectedItem

        public ITable GetSelectedTableInContentsView(IContentsView currentContentsView)
        {
            // Only option for selecting tables
            if (currentContentsView != null && currentContentsView.SelectedItem is ESRI.ArcGIS.Geodatabase.ITable)
            {
                ITable currentTable = (ESRI.ArcGIS.Geodatabase.ITable)currentContentsView.SelectedItem;
                return currentTable;
            }
            else
            {
                return null;
            }
        } // Ends GetSelectedTableInContentsView

        // Keeps data as text in Excel: prefixes an apostrophe to date-like values and to numeric text in string fields.
        // Date and double fields are returned unchanged.
        public object DetermineValidData(string inValue, string fieldType)
        {
            // Compares against enum names because the loops pass the field type as text.
            if (fieldType != esriFieldType.esriFieldTypeDate.ToString() && fieldType != esriFieldType.esriFieldTypeDouble.ToString())
            {
                DateTime checkTime;
                int checkInteger;

                // Any value that DateTime.TryParse accepts gets a leading apostrophe, which Excel
                // treats as "store as text" and does not display.
                if (DateTime.TryParse(inValue, out checkTime))
                {
                    return "'" + inValue;
                }
                else if (fieldType == esriFieldType.esriFieldTypeString.ToString() && int.TryParse(inValue, out checkInteger))
                {
                    return "'" + inValue;
                }
                else
                {
                    return inValue;
                }                
            }
            else
            {
                // Date and double fields are passed through, so Excel may turn them into its own
                // date or number values.
                return inValue;
            }

        } // Ends DetermineValidData

        // QuickExport workflow
        public void QuickExport()
        {
            // The null arguments make every step take its input from ArcMap and from the fields
            // the step before it set. The export uses aliases, has no date stamp and is named
            // after selectedItemName.
            GetSelectedItem(null, null); // Used to look for table/layer in different contentsView options
            GetFieldList(null, null);
            PopulateLayerArray(null);
            ExportToExcel("Unchecked", selectedItemName, "Checked", false, null); // Checked or Unchecked
        } // Ends QuickExport
    }
}
