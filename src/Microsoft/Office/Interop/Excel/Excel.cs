/*
 * Declares the Excel COM types the add-in calls through, as embedded interfaces matched to Excel's
 * type library by their GUIDs. A caller starts from Application and adds a Workbook through
 * Workbooks. It takes a sheet from Workbook.Worksheets, casts it to Worksheet, and then reads and
 * writes Range objects got from Cells or the Range indexer. Ranges are styled through Font,
 * Interior, Borders and HorizontalAlignment.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// A pure IDispatch interface: each call is bound by its DispId through Invoke, not by member
	/// order.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("00020855-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[DefaultMember("_Default")]
	public interface Borders : IEnumerable
	{
		/// <summary>
		/// Color is a VARIANT, so callers assign a boxed value and read back an object.
		/// </summary>
		object Color
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(99)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(99)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("00020870-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface Interior
	{
		object Color
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(99)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(99)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	[Guid("0002084D-0000-0000-C000-000000000046")]
	public interface Font
	{
		object Bold
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(96)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(96)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	[Guid("00020846-0000-0000-C000-000000000046")]
	public interface Range : IEnumerable
	{
		Borders Borders
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(435)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(237)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object AutoFit();

		/// <summary>
		/// Default member (DispId 0): Cells[row, column] picks one cell using Excel's 1-based
		/// indexes, so Cells[1, 1] is the top-left cell.
		/// </summary>
		[IndexerName("_Default")]
		object this[[Optional][MarshalAs(UnmanagedType.Struct)][In] object RowIndex, [MarshalAs(UnmanagedType.Struct)][In][Optional] object ColumnIndex]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: Optional]
			[param: In]
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig)]
			set;
		}

		Range EntireColumn
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(246)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		Font Font
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(146)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// A VARIANT; an XlHAlign value can be stored here boxed, as with
		/// (object)XlHAlign.xlHAlignCenter.
		/// </summary>
		object HorizontalAlignment
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(136)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(136)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		Interior Interior
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(129)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Value takes an optional parameter, so it is exposed as accessor methods;
		/// RangeValueDataType may be omitted to read or write the plain value.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(6)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Value([MarshalAs(UnmanagedType.Struct)][Optional][In] object RangeValueDataType);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(6)]
		[SpecialName]
		void set_Value([MarshalAs(UnmanagedType.Struct)][Optional][In] object RangeValueDataType, [MarshalAs(UnmanagedType.Struct)][In][Optional] object value);

		/// <summary>
		/// Keeps the range's top-left cell and sizes it to RowSize by ColumnSize; Cells[2, 1]
		/// resized to (3, 4) covers rows 2 to 4 and columns 1 to 4, so one set_Value can fill that
		/// block.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[DispId(256)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		Range get_Resize([MarshalAs(UnmanagedType.Struct)][In][Optional] object RowSize, [MarshalAs(UnmanagedType.Struct)][In][Optional] object ColumnSize);
	}

	/// <summary>
	/// The type-library identity makes this enum equivalent to Excel's own XlHAlign, so the member
	/// values are the codes Excel receives and must stay as they are.
	/// </summary>
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlHAlign")]
	public enum XlHAlign
	{
		xlHAlignCenter = -4108,
		xlHAlignCenterAcrossSelection = 7,
		xlHAlignDistributed = -4117,
		xlHAlignFill = 5,
		xlHAlignGeneral = 1,
		xlHAlignJustify = -4130,
		xlHAlignLeft = -4131,
		xlHAlignRight = -4152
	}

	[ComImport]
	[Guid("000208DB-0000-0000-C000-000000000046")]
	[DefaultMember("_Default")]
	[TypeIdentifier]
	public interface Workbooks : IEnumerable
	{
		/// <summary>
		/// LCIDConversion(1) makes the runtime pass the thread's locale ID as unmanaged argument 1,
		/// so callers supply only Template, which may be omitted for a blank workbook.
		/// </summary>
		[DispId(181)]
		[LCIDConversion(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Workbook Add([Optional][MarshalAs(UnmanagedType.Struct)][In] object Template);
	}

	[ComImport]
	[TypeIdentifier]
	[Guid("000208D8-0000-0000-C000-000000000046")]
	public interface _Worksheet
	{
		string Name
		{
			[DispId(110)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(110)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		Range Cells
		{
			[DispId(238)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Indexed property named Range: ws.Range["A1", "C2"] returns the rectangle spanned by the
		/// two corners, here six cells.
		/// </summary>
		[IndexerName("Range")]
		Range this[[In][MarshalAs(UnmanagedType.Struct)] object Cell1, [MarshalAs(UnmanagedType.Struct)][Optional][In] object Cell2]
		{
			[DispId(197)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// CoClass lets code write new Application(), which creates the COM object behind
	/// ApplicationClass.
	/// </summary>
	[ComImport]
	[Guid("000208D5-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[CoClass(typeof(ApplicationClass))]
	public interface Application
	{
		Workbooks Workbooks
		{
			[DispId(572)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The cells of the active worksheet.
		/// </summary>
		Range Cells
		{
			[DispId(238)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Setting false suppresses Excel's prompts, so automated steps do not stop on a dialog.
		/// </summary>
		bool DisplayAlerts
		{
			[DispId(343)]
			get;
			[DispId(343)]
			[param: In]
			set;
		}

		/// <summary>
		/// An instance created through COM stays hidden until this is set to true.
		/// </summary>
		bool Visible
		{
			[DispId(558)]
			get;
			[DispId(558)]
			[param: In]
			set;
		}
	}

	[ComImport]
	[Guid("000208DA-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface Workbook
	{
		Sheets Worksheets
		{
			[DispId(494)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("000208D7-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface Sheets
	{
		/// <summary>
		/// Default member with DispId 0. Worksheets[1] is the first sheet, as an object that the
		/// caller casts.
		/// </summary>
		[IndexerName("_Default")]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	/// <summary>
	/// The coclass interface of _Worksheet.
	/// </summary>
	[ComImport]
	[Guid("000208D8-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface Worksheet : _Worksheet
	{
	}
}
