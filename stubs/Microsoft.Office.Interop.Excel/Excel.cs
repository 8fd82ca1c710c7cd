// Stand-in for Microsoft.Office.Interop.Excel (Excel's COM interop assembly, which no package
// registry serves). It declares only the types and members SoldaLix calls, so that SoldaLix
// compiles unchanged. Excel is a host program and is not rebuilt here: creating an Application
// fails as it does on a machine without Excel, and none of the other members does any work.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel program. Real interop starts Excel through COM; here no Excel is installed, so
    /// construction throws the COM "class not registered" error.
    /// </summary>
    public class Application
    {
        public Application()
        {
            throw new COMException("Excel (Microsoft.Office.Interop.Excel) is not installed on this machine.", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; }

        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null);
    }

    public interface _Workbook
    {
        Application Application { get; }
        Sheets Sheets { get; }

        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local);

        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Workbook : _Workbook
    {
    }

    /// <summary>
    /// The sheets of a workbook, indexed from 1.
    /// </summary>
    public interface Sheets : IEnumerable
    {
        object this[object Index] { get; }
    }

    public interface _Worksheet
    {
        string Name { get; set; }

        /// <summary>Range["A1", "B2"] or Range[Cells[r1, c1], Cells[r2, c2]].</summary>
        Range Range { get; }

        /// <summary>Cells[row, column], indexed from 1.</summary>
        Range Cells { get; }

        void Copy(object Before, object After);
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface Range
    {
        Range this[object Cell1, object Cell2] { get; }

        /// <summary>A single value, or an object[,] indexed from 1 for a block of cells.</summary>
        dynamic Value { get; set; }

        object RowHeight { get; set; }
        object HorizontalAlignment { get; set; }
        object NumberFormat { get; set; }
        object Orientation { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        Borders Borders { get; }

        void Merge(object Across = null);
    }

    public interface Font
    {
        object Name { get; set; }
        object Size { get; set; }
    }

    public interface Interior
    {
        object ColorIndex { get; set; }
    }

    public interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        object LineStyle { get; set; }
        object Weight { get; set; }
    }

    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12,
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlDot = -4118,
        xlLineStyleNone = -4142,
    }

    public enum XlBorderWeight
    {
        xlHairline = 1,
        xlThin = 2,
        xlMedium = -4138,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }

    public enum XlOrientation
    {
        xlVertical = -4166,
    }

    public enum Constants
    {
        xlBoth = 1,
        xlCenter = -4108,
        xlRight = -4152,
    }
}
