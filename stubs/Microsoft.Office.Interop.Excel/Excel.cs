// Stand-in for Microsoft Excel's primary interop assembly (Microsoft.Office.Interop.Excel), which is not served
// here and needs Excel itself. It declares only the interfaces, members and enum values that ExcelIO uses, with
// Excel's documented values, and has no behaviour: ExcelIO only builds against it. On Windows the real interop
// assembly takes its place.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The real interop Application interface carries a CoClass attribute, so new Application()
    /// starts Excel. This stub has none and cannot be created with new.
    /// </summary>
    public interface Application
    {
        Window ActiveWindow { get; }
        XlReferenceStyle ReferenceStyle { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        int Count { get; }
        Workbook Add([Optional] object Template);
        Workbook get_Item(object Index);
        /// <summary>
        /// Here Open takes only the file name. The real Workbooks.Open also accepts fourteen
        /// optional arguments, such as ReadOnly and Password.
        /// </summary>
        Workbook Open(string Filename);
    }

    public interface Workbook
    {
        object ActiveSheet { get; }
        Chart ActiveChart { get; }
        Sheets Charts { get; }
        Sheets Worksheets { get; }
        Names Names { get; }
        void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
        void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview,
            [Optional] object ActivePrinter, [Optional] object PrintToFile, [Optional] object Collate, [Optional] object PrToFileName);
    }

    public interface Sheets : IEnumerable
    {
        object get_Item(object Index);
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Shapes Shapes { get; }
        HPageBreaks HPageBreaks { get; }
        VPageBreaks VPageBreaks { get; }
        Hyperlinks Hyperlinks { get; }
        Comments Comments { get; }
        PageSetup PageSetup { get; }
        Range get_Range(object Cell1, [Optional] object Cell2);
        void Activate();
        void Copy([Optional] object Before, [Optional] object After);
        object ChartObjects([Optional] object Index);
        object CheckBoxes([Optional] object Index);
        object TextBoxes([Optional] object Index);
        void Paste([Optional] object Destination, [Optional] object Link);
        void PasteSpecial([Optional] object Format, [Optional] object Link, [Optional] object DisplayAsIcon, [Optional] object IconFileName,
            [Optional] object IconIndex, [Optional] object IconLabel, [Optional] object NoHTMLFormatting);
        void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview,
            [Optional] object ActivePrinter, [Optional] object PrintToFile, [Optional] object Collate, [Optional] object PrToFileName);
        void Protect([Optional] object Password);
        void Unprotect([Optional] object Password);
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface Range : IEnumerable
    {
        [IndexerName("_Default")]
        object this[object RowIndex, [Optional] object ColumnIndex] { get; set; }
        Range Cells { get; }
        Range MergeArea { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        int Row { get; }
        object RowHeight { get; set; }
        object ColumnWidth { get; set; }
        object Top { get; }
        object Left { get; }
        object Width { get; }
        object Height { get; }
        object Hidden { get; set; }
        object HorizontalAlignment { get; set; }
        object VerticalAlignment { get; set; }
        object Text { get; }
        object Value2 { get; set; }
        object Formula { get; set; }
        object NumberFormat { get; set; }
        object MergeCells { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        Borders Borders { get; }
        Validation Validation { get; }
        Comment Comment { get; }
        Phonetic Phonetic { get; }
        Phonetics Phonetics { get; }
        object get_Value([Optional] object RangeValueDataType);
        void set_Value([Optional] object RangeValueDataType, [Optional] object value);
        string get_Address([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, XlReferenceStyle ReferenceStyle,
            [Optional] object External, [Optional] object RelativeTo);
        Characters get_Characters([Optional] object Start, [Optional] object Length);
        object AutoFit();
        object Copy([Optional] object Destination);
        void Merge([Optional] object Across);
        bool Replace(object What, object Replacement, [Optional] object LookAt, [Optional] object SearchOrder, [Optional] object MatchCase,
            [Optional] object MatchByte, [Optional] object SearchFormat, [Optional] object ReplaceFormat);
        object Select();
        Comment AddComment([Optional] object Text);
    }

    public interface Font
    {
        object Name { get; set; }
        object FontStyle { get; set; }
        object Size { get; set; }
        object ColorIndex { get; set; }
        object Bold { get; set; }
        object Italic { get; set; }
        object Underline { get; set; }
        object Strikethrough { get; set; }
        object Superscript { get; set; }
        object Subscript { get; set; }
    }

    public interface Characters
    {
        Font Font { get; }
        string Text { get; set; }
    }

    public interface Interior
    {
        /// <summary>
        /// Only ColorIndex is declared here. Excel's Interior also has Color, Pattern and further
        /// members.
        /// </summary>
        object ColorIndex { get; set; }
    }

    public interface Borders
    {
        [IndexerName("_Default")]
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        object LineStyle { get; set; }
        object Weight { get; set; }
        object ColorIndex { get; set; }
        object Color { get; set; }
    }

    public interface Validation
    {
        bool ShowError { get; set; }
        bool ShowInput { get; set; }
        bool IgnoreBlank { get; set; }
        bool InCellDropdown { get; set; }
        int IMEMode { get; set; }
        string ErrorTitle { get; set; }
        string ErrorMessage { get; set; }
        void Add(XlDVType Type, [Optional] object AlertStyle, [Optional] object Operator, [Optional] object Formula1, [Optional] object Formula2);
        void Modify([Optional] object Type, [Optional] object AlertStyle, [Optional] object Operator, [Optional] object Formula1, [Optional] object Formula2);
        void Delete();
    }

    public interface Comment
    {
        bool Visible { get; set; }
        Shape Shape { get; }
        string Text([Optional] object Text, [Optional] object Start, [Optional] object Overwrite);
    }

    public interface Comments
    {
        int Count { get; }
        [IndexerName("_Default")]
        Comment this[int Index] { get; }
    }

    public interface Phonetic
    {
        bool Visible { get; set; }
        int CharacterType { get; set; }
        int Alignment { get; set; }
    }

    public interface Phonetics
    {
        void Add(int Start, int Length, string Text);
    }

    public interface Hyperlinks
    {
        object Add(object Anchor, string Address, [Optional] object SubAddress, [Optional] object ScreenTip, [Optional] object TextToDisplay);
    }

    public interface Shapes
    {
        int Count { get; }
        Shape Item(object Index);
        Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height);
        Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height);
        Shape AddLine(float BeginX, float BeginY, float EndX, float EndY);
    }

    public interface Shape
    {
        string Name { get; set; }
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        MsoTriState LockAspectRatio { get; set; }
        MsoShapeType Type { get; }
        MsoAutoShapeType AutoShapeType { get; set; }
        LineFormat Line { get; }
        TextFrame TextFrame { get; }
        void Select([Optional] object Replace);
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale);
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale);
        void IncrementLeft(float Increment);
        void IncrementTop(float Increment);
        void Cut();
    }

    public interface TextFrame
    {
        Characters Characters([Optional] object Start, [Optional] object Length);
    }

    public interface LineFormat
    {
        float Weight { get; set; }
        MsoLineStyle Style { get; set; }
        MsoTriState Visible { get; set; }
    }

    public interface TextBox
    {
        string Text { get; set; }
    }

    public interface CheckBoxes
    {
        int Count { get; }
        object Item(object Index);
        CheckBox Add(double Left, double Top, double Width, double Height);
    }

    public interface CheckBox
    {
        string Text { get; set; }
        object Value { get; set; }
    }

    public interface HPageBreaks
    {
        int Count { get; }
        [IndexerName("_Default")]
        HPageBreak this[int Index] { get; }
        HPageBreak get_Item(int Index);
        HPageBreak Add(object Before);
    }

    public interface HPageBreak
    {
        Range Location { get; set; }
        void DragOff(XlDirection Direction, int RegionIndex);
    }

    public interface VPageBreaks
    {
        int Count { get; }
        VPageBreak Add(object Before);
    }

    public interface VPageBreak
    {
    }

    public interface PageSetup
    {
        string PrintArea { get; set; }
    }

    public interface Names : IEnumerable
    {
        Name Add([Optional] object Name, [Optional] object RefersTo, [Optional] object Visible, [Optional] object MacroType, [Optional] object ShortcutKey,
            [Optional] object Category, [Optional] object NameLocal, [Optional] object RefersToLocal, [Optional] object CategoryLocal,
            [Optional] object RefersToR1C1, [Optional] object RefersToR1C1Local);
    }

    public interface Name
    {
        string Name { get; set; }
        object RefersTo { get; set; }
    }

    public interface Window
    {
        XlWindowView View { get; set; }
    }

    public interface ChartObjects : IEnumerable
    {
        int Count { get; }
        object Item(object Index);
    }

    public interface ChartObject
    {
        Chart Chart { get; }
        double Left { get; set; }
        double Top { get; set; }
        object Activate();
        object Delete();
    }

    public interface Chart
    {
        string Name { get; set; }
        object Elevation { get; set; }
        XlChartType ChartType { get; set; }
        ChartTitle ChartTitle { get; }
        Legend Legend { get; }
        object SeriesCollection([Optional] object Index);
        object Axes([Optional] object Type, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary);
        void Activate();
    }

    public interface ChartTitle
    {
        string Text { get; set; }
    }

    public interface Legend
    {
        double Height { get; set; }
        object LegendEntries([Optional] object Index);
        object Delete();
    }

    public interface LegendEntries
    {
        LegendEntry Item(object Index);
    }

    public interface LegendEntry
    {
        object Delete();
    }

    public interface SeriesCollection
    {
        int Count { get; }
        Series Item(object Index);
        Series NewSeries();
    }

    public interface Series
    {
        string Name { get; set; }
        string Formula { get; set; }
        string FormulaR1C1 { get; set; }
        object Values { get; set; }
        object XValues { get; set; }
        XlMarkerStyle MarkerStyle { get; set; }
        XlChartType ChartType { get; set; }
        Border Border { get; }
        Interior Interior { get; }
        ChartFormat Format { get; }
        object Delete();
    }

    public interface ChartFormat
    {
        LineFormat Line { get; }
        FillFormat Fill { get; }
    }

    public interface FillFormat
    {
        float Transparency { get; set; }
        void Solid();
    }

    public interface Axis
    {
        double MinimumScale { get; set; }
        double MaximumScale { get; set; }
        object TickLabelSpacing { get; set; }
    }

    /// <summary>
    /// These enums hold only some of the real enums' members, so code naming any other member
    /// builds against Excel but not against this stub.
    /// </summary>
    public enum XlDVType { xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3 }
    public enum XlDVAlertStyle { xlValidAlertStop = 1, xlValidAlertWarning = 2, xlValidAlertInformation = 3 }
    public enum XlFormatConditionOperator { xlBetween = 1, xlNotBetween = 2, xlEqual = 3, xlNotEqual = 4, xlGreater = 5, xlLess = 6, xlGreaterEqual = 7, xlLessEqual = 8 }
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum Constants { xlGeneral = 1, xlCenter = -4108, xlTop = -4160, xlBottom = -4107, xlLeft = -4131, xlRight = -4152 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118, xlDouble = -4119, xlSlantDashDot = 13, xlLineStyleNone = -4142 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }
    public enum XlIMEMode { xlIMEModeNoControl = 0 }
    public enum XlBordersIndex { xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
    public enum XlChartType { xlColumnStacked = 52, xlAreaStacked = 76 }
    public enum XlDirection { xlDown = -4121 }
    public enum XlMarkerStyle { xlMarkerStyleNone = -4142 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleDouble = -4119 }
    public enum XlWindowView { xlNormalView = 1, xlPageBreakPreview = 2 }
}

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The real MsoTriState also has msoCTrue, msoTriStateToggle and msoTriStateMixed.
    /// </summary>
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum MsoAutoShapeType { msoShapeRectangle = 1 }
    public enum MsoLineStyle { msoLineSingle = 1 }
    public enum MsoScaleFrom { msoScaleFromTopLeft = 0 }
    public enum MsoShapeType { msoAutoShape = 1 }
}
