// Stand-in for ArcObjects, the API of ArcMap 10.1, which does not run here. It declares, in the
// namespaces that the add-in names, only the interfaces, enums and add-in base classes that the
// add-in calls, with only the members that it calls. InMemory.cs holds the plain classes that do
// the work behind them.
using System;

namespace ESRI.ArcGIS.esriSystem
{
    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }
}

namespace ESRI.ArcGIS.Framework
{
    public interface IApplication
    {
        IDocument Document { get; }
        ICommandItem CurrentTool { get; set; }
    }

    public interface IDocument { }

    public interface ICommandItem { }

    public interface IDockableWindowManager { }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Framework;

    public interface IMxApplication { }

    public interface IMxDocument : IDocument
    {
        IMap FocusMap { get; }
        object SelectedItem { get; }
        IContentsView CurrentContentsView { get; }
        IContentsView get_ContentsView(int index);
    }

    public interface IContentsView
    {
        /// <summary>DBNull.Value when nothing is selected.</summary>
        object SelectedItem { get; }
    }

    public interface IDocumentEvents_Event { }
}

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint = 1,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4
    }
}

namespace ESRI.ArcGIS.Geodatabase
{
    using ESRI.ArcGIS.Geometry;

    public enum esriFieldType
    {
        esriFieldTypeInteger,
        esriFieldTypeDouble,
        esriFieldTypeString,
        esriFieldTypeDate,
        esriFieldTypeOID,
        esriFieldTypeGeometry
    }

    public enum esriWorkspaceType
    {
        esriFileSystemWorkspace,
        esriLocalDatabaseWorkspace,
        esriRemoteDatabaseWorkspace
    }

    public interface ITable
    {
        IFields Fields { get; }
        int RowCount(IQueryFilter queryFilter);
        ICursor Search(IQueryFilter queryFilter, bool recycling);
    }

    public interface IDataset
    {
        string Name { get; }
        IWorkspace Workspace { get; }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        /// <summary>-1 when no field has that name.</summary>
        int FindField(string name);
        /// <summary>-1 when no field has that alias.</summary>
        int FindFieldByAliasName(string name);
    }

    public interface IField
    {
        string Name { get; }
        string AliasName { get; }
        esriFieldType Type { get; }
        IDomain Domain { get; }
    }

    public interface IRow
    {
        IFields Fields { get; }
        /// <summary>DBNull.Value for a null value.</summary>
        object get_Value(int index);
    }

    public interface ICursor
    {
        /// <summary>Null after the last row.</summary>
        IRow NextRow();
    }

    public interface ISelectionSet
    {
        int Count { get; }
        void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor);
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; }
    }

    public interface IWorkspace
    {
        IWorkspaceFactory WorkspaceFactory { get; }
    }

    public interface IWorkspaceFactory
    {
        esriWorkspaceType WorkspaceType { get; }
    }

    public interface IWorkspaceDomains { }

    public interface IDomain { }

    public interface ICodedValueDomain2
    {
        int CodeCount { get; }
        object get_Value(int index);
        string get_Name(int index);
    }

    public interface ISubtypes
    {
        /// <summary>-1 without subtypes.</summary>
        int SubtypeFieldIndex { get; }
        string get_SubtypeName(int subtypeCode);
        IDomain get_Domain(int subtypeCode, string fieldName);
    }

    public interface IFeatureClass
    {
        esriGeometryType ShapeType { get; }
    }
}

namespace ESRI.ArcGIS.Carto
{
    using ESRI.ArcGIS.Geodatabase;

    public interface IMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int index);
    }

    public interface IActiveView
    {
        IMap FocusMap { get; }
    }

    public interface ILayer
    {
        string Name { get; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; }
    }

    public interface ICompositeLayer
    {
        int Count { get; }
        ILayer get_Layer(int index);
    }

    public interface IStandaloneTable
    {
        string Name { get; }
    }

    public interface IStandaloneTableCollection
    {
        int StandaloneTableCount { get; }
        IStandaloneTable get_StandaloneTable(int index);
    }

    public interface IDisplayTable
    {
        ITable DisplayTable { get; }
        ISelectionSet DisplaySelectionSet { get; }
    }

    public interface ITableFields
    {
        FieldInfo get_FieldInfo(int index);
    }

    public class FieldInfo
    {
        public bool Visible { get; set; } = true;
    }

    public interface ITableDefinition
    {
        string DefinitionExpression { get; }
    }
}

namespace ESRI.ArcGIS.Desktop.AddIns
{
    /// <summary>Marks the class that the host creates and initializes when it loads the add-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute { }

    public abstract class AddInEntryPoint
    {
        protected abstract bool Initialize(object hook);
        protected abstract void Shutdown();

        /// <summary>The host's call when it loads the add-in with its hook.</summary>
        public bool Load(object hook)
        {
            return Initialize(hook);
        }

        /// <summary>The host's call when it unloads the add-in.</summary>
        public void Unload()
        {
            Shutdown();
        }
    }

    public abstract class Button
    {
        public bool Enabled { get; protected set; }

        protected abstract void OnClick();
        protected abstract void OnUpdate();

        /// <summary>The host's call before it shows the button: OnUpdate sets Enabled.</summary>
        public void Update()
        {
            OnUpdate();
        }

        /// <summary>The host's call when the button is clicked.</summary>
        public void Click()
        {
            OnClick();
        }
    }
}
