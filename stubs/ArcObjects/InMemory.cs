// Stand-in for ArcObjects (see ArcObjects.cs): plain in-memory classes for the application, its
// document and map, layers, standalone tables, tables and feature classes with their fields, rows,
// cursors, selection sets, coded-value and range domains, subtypes and workspaces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESRI.ArcGIS.Geodatabase
{
    using ESRI.ArcGIS.Geometry;

    public class WorkspaceFactory : IWorkspaceFactory
    {
        public WorkspaceFactory(esriWorkspaceType workspaceType)
        {
            WorkspaceType = workspaceType;
        }

        public esriWorkspaceType WorkspaceType { get; }
    }

    /// <summary>A geodatabase (local or remote database workspace) or a folder of shapefiles or CSV files.</summary>
    public class Workspace : IWorkspace, IWorkspaceDomains
    {
        public Workspace(esriWorkspaceType workspaceType)
        {
            WorkspaceFactory = new WorkspaceFactory(workspaceType);
        }

        public IWorkspaceFactory WorkspaceFactory { get; }
    }

    public class CodedValueDomain : IDomain, ICodedValueDomain2
    {
        private readonly List<KeyValuePair<object, string>> codes = new List<KeyValuePair<object, string>>();

        /// <summary>The code keeps the type of the field's values.</summary>
        public void AddCode(object value, string name)
        {
            codes.Add(new KeyValuePair<object, string>(value, name));
        }

        public int CodeCount { get { return codes.Count; } }
        public object get_Value(int index) { return codes[index].Key; }
        public string get_Name(int index) { return codes[index].Value; }
    }

    /// <summary>A domain of values between a minimum and a maximum; it gives no descriptions.</summary>
    public class RangeDomain : IDomain { }

    public class Field : IField
    {
        public Field(string name, string aliasName, esriFieldType type, IDomain domain = null)
        {
            Name = name;
            AliasName = aliasName;
            Type = type;
            Domain = domain;
        }

        public string Name { get; }
        public string AliasName { get; }
        public esriFieldType Type { get; }
        public IDomain Domain { get; }
    }

    public class Fields : IFields
    {
        private readonly List<IField> fields;

        public Fields(params IField[] fields)
        {
            this.fields = fields.ToList();
        }

        public int FieldCount { get { return fields.Count; } }
        public IField get_Field(int index) { return fields[index]; }

        public int FindField(string name)
        {
            return fields.FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public int FindFieldByAliasName(string name)
        {
            return fields.FindIndex(f => string.Equals(f.AliasName, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Row : IRow
    {
        private readonly object[] values;

        public Row(IFields fields, object[] values)
        {
            Fields = fields;
            this.values = values;
        }

        public IFields Fields { get; }
        public object get_Value(int index) { return values[index]; }
    }

    public class Cursor : ICursor
    {
        private readonly IEnumerator<IRow> rows;

        public Cursor(IEnumerable<IRow> rows)
        {
            this.rows = rows.GetEnumerator();
        }

        public IRow NextRow()
        {
            return rows.MoveNext() ? rows.Current : null;
        }
    }

    public class SelectionSet : ISelectionSet
    {
        private readonly List<IRow> rows = new List<IRow>();

        public void Add(IRow row)
        {
            rows.Add(row);
        }

        public int Count { get { return rows.Count; } }

        public void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor)
        {
            // The query filter and the recycling flag are ignored, so every selected row comes
            // back in the order it was added; ArcObjects applies the filter's where clause to the
            // selection.
            cursor = new Cursor(rows);
        }
    }

    public class Table : ITable, IDataset
    {
        private readonly List<IRow> rows = new List<IRow>();

        public Table(string name, IWorkspace workspace, IFields fields)
        {
            Name = name;
            Workspace = workspace;
            Fields = fields;
        }

        public string Name { get; }
        public IWorkspace Workspace { get; }
        public IFields Fields { get; }

        /// <summary>Adds a row with one value a field, in field order; a null value is stored as DBNull.Value.</summary>
        public IRow AddRow(params object[] values)
        {
            IRow row = new Row(Fields, values.Select(v => v ?? DBNull.Value).ToArray());
            rows.Add(row);
            return row;
        }

        public int RowCount(IQueryFilter queryFilter)
        {
            return Where(queryFilter).Count();
        }

        public ICursor Search(IQueryFilter queryFilter, bool recycling)
        {
            // The recycling flag is ignored and each row stays its own object, whereas a recycling
            // cursor in ArcObjects reuses one row object on every NextRow call.
            return new Cursor(Where(queryFilter));
        }

        /// <summary>The rows that a where clause of the plain form FIELD = value keeps; an empty clause keeps every row.</summary>
        private IEnumerable<IRow> Where(IQueryFilter queryFilter)
        {
            string clause = queryFilter == null ? null : queryFilter.WhereClause;
            if (string.IsNullOrEmpty(clause))
                return rows;

            string[] parts = clause.Split(new[] { '=' }, 2);
            int index = Fields.FindField(parts[0].Trim());
            string value = parts[1].Trim().Trim('\'');
            // Values are compared as their ToString text against the literal with its quotes
            // stripped, unlike a geodatabase query, which applies SQL; for example, "ZONING = 'R'"
            // finds the ZONING index and keeps only the rows whose value reads R.
            return rows.Where(r => r.get_Value(index).ToString() == value).ToList();
        }
    }

    public class FeatureClass : Table, IFeatureClass, ISubtypes
    {
        private readonly string subtypeFieldName;
        private readonly Dictionary<int, string> subtypeNames = new Dictionary<int, string>();
        private readonly Dictionary<string, IDomain> subtypeDomains = new Dictionary<string, IDomain>();

        public FeatureClass(string name, IWorkspace workspace, IFields fields, esriGeometryType shapeType, string subtypeFieldName = null)
            : base(name, workspace, fields)
        {
            ShapeType = shapeType;
            this.subtypeFieldName = subtypeFieldName;
        }

        public esriGeometryType ShapeType { get; }

        public int SubtypeFieldIndex
        {
            get { return subtypeFieldName == null ? -1 : Fields.FindField(subtypeFieldName); }
        }

        public void AddSubtype(int subtypeCode, string subtypeName)
        {
            subtypeNames[subtypeCode] = subtypeName;
        }

        /// <summary>Gives a field of one subtype a domain other than the field's own.</summary>
        public void SetSubtypeDomain(int subtypeCode, string fieldName, IDomain domain)
        {
            subtypeDomains[subtypeCode + "/" + fieldName] = domain;
        }

        public string get_SubtypeName(int subtypeCode)
        {
            return subtypeNames[subtypeCode];
        }

        /// <summary>The subtype's own domain for the field, else the field's domain.</summary>
        public IDomain get_Domain(int subtypeCode, string fieldName)
        {
            IDomain domain;
            if (subtypeDomains.TryGetValue(subtypeCode + "/" + fieldName, out domain))
                return domain;
            return Fields.get_Field(Fields.FindField(fieldName)).Domain;
        }
    }
}

namespace ESRI.ArcGIS.Carto
{
    using ESRI.ArcGIS.Geodatabase;

    /// <summary>
    /// What a feature layer and a standalone table share: the table interfaces answer for the
    /// table behind them, which is also their display table, with a field info a field, a
    /// selection set and a definition query of their own.
    /// </summary>
    public abstract class TableView : ITable, IDataset, IDisplayTable, ITableFields, ITableDefinition
    {
        private readonly Table table;
        private readonly FieldInfo[] fieldInfos;

        protected TableView(Table table)
        {
            this.table = table;
            fieldInfos = Enumerable.Range(0, table.Fields.FieldCount).Select(i => new FieldInfo()).ToArray();
            Selection = new SelectionSet();
            DefinitionExpression = "";
        }

        public SelectionSet Selection { get; }
        public string DefinitionExpression { get; set; }

        public IFields Fields { get { return table.Fields; } }
        public int RowCount(IQueryFilter queryFilter) { return table.RowCount(queryFilter); }
        public ICursor Search(IQueryFilter queryFilter, bool recycling) { return table.Search(queryFilter, recycling); }
        string IDataset.Name { get { return table.Name; } }
        public IWorkspace Workspace { get { return table.Workspace; } }
        public ITable DisplayTable { get { return table; } }
        public ISelectionSet DisplaySelectionSet { get { return Selection; } }
        public FieldInfo get_FieldInfo(int index) { return fieldInfos[index]; }
    }

    public class FeatureLayer : TableView, IFeatureLayer
    {
        private readonly FeatureClass featureClass;

        public FeatureLayer(string name, FeatureClass featureClass) : base(featureClass)
        {
            Name = name;
            this.featureClass = featureClass;
        }

        public string Name { get; }
        public IFeatureClass FeatureClass { get { return featureClass; } }
    }

    public class StandaloneTable : TableView, IStandaloneTable
    {
        public StandaloneTable(Table table) : base(table)
        {
            Name = table.Name;
        }

        public string Name { get; }
    }

    public class GroupLayer : ILayer, ICompositeLayer
    {
        private readonly List<ILayer> layers;

        public GroupLayer(string name, params ILayer[] layers)
        {
            Name = name;
            this.layers = layers.ToList();
        }

        public string Name { get; }
        public int Count { get { return layers.Count; } }
        public ILayer get_Layer(int index) { return layers[index]; }
    }

    public class Map : IMap, IStandaloneTableCollection
    {
        public List<ILayer> Layers { get; } = new List<ILayer>();
        public List<IStandaloneTable> StandaloneTables { get; } = new List<IStandaloneTable>();

        public int LayerCount { get { return Layers.Count; } }
        public ILayer get_Layer(int index) { return Layers[index]; }
        public int StandaloneTableCount { get { return StandaloneTables.Count; } }
        public IStandaloneTable get_StandaloneTable(int index) { return StandaloneTables[index]; }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Framework;

    public class ContentsView : IContentsView
    {
        public object SelectedItem { get; set; }
    }

    /// <summary>A document with three contents views (the table of contents' lists); the first is current.</summary>
    public class MxDocument : IMxDocument
    {
        private readonly ContentsView[] contentsViews = { new ContentsView(), new ContentsView(), new ContentsView() };

        public MxDocument(IMap focusMap)
        {
            FocusMap = focusMap;
            CurrentContentsView = contentsViews[0];
        }

        public IMap FocusMap { get; }
        public IContentsView CurrentContentsView { get; set; }
        public object SelectedItem { get { return CurrentContentsView.SelectedItem; } }
        public IContentsView get_ContentsView(int index) { return contentsViews[index]; }
    }

    public class MxApplication : IApplication, IMxApplication
    {
        public IDocument Document { get; set; }
        public ICommandItem CurrentTool { get; set; }
    }
}
