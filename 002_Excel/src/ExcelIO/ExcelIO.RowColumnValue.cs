/*
 * Reads and writes cell values on whichever worksheet is active in m_pBook, through Excel interop,
 * and adjusts row heights, column widths, visibility and merging there. Each public method fetches
 * ActiveSheet and builds an A1-style address: rows as "n:m", columns through getColumnName, and
 * single cells through getCellAddressName. It then does one operation on that Range and releases
 * the COM objects it obtained. Typed readers pass through ReadCellValue(string, ref string), and
 * typed writers pass through SetCellValue(string, string) or _SetText, so the target sheet must be
 * active before any call.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelIO
{
    public partial class ExcelIO
    {
        /// <summary>
        /// 設置指定列的高度
        /// </summary>
        /// <param name="nH">新列高度</param>
        public void SetRowHeight(int nH, int nRow)
        {
            // Rows are addressed in whole-row form, so nRow 3 becomes "3:3". RowHeight is measured
            // in points.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            pRange.RowHeight = nH;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }
        /// <summary>
        /// Works like the int overload but keeps fractional points such as 15.75. SetRowAutoFit
        /// with padding uses this overload to write back non-integer heights.
        /// </summary>
        public void SetRowHeight(double dH, int nRow)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            pRange.RowHeight = dH;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
        }

        /// <summary>
        /// Reads one row's height in points and rounds it to an int. Convert.ToInt32 rounds half to
        /// even, so 15.75 gives 16 and 14.5 gives 14.
        /// </summary>
        public int GetRowHeight(int nRow)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            int nRetH = 0;
            try
            {
                // RowHeight comes back as object. When it can't be cast to a number, the method
                // reports 0 instead of throwing.
                nRetH = Convert.ToInt32(pRange.RowHeight);
            }
            catch (InvalidCastException pCE)
            {
                nRetH = 0;
            }


            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return nRetH;
        }

        /// <summary>
        /// Unrounded counterpart of GetRowHeight, with the same fallback of 0 when the height can't
        /// be converted.
        /// </summary>
        public double GetDblRowHeight(int nRow)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            double dRetH = 0;
            try
            {
                dRetH = Convert.ToDouble(pRange.RowHeight);
            }
            catch (InvalidCastException pCE)
            {
                dRetH = 0;
            }


            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return dRetH;
        }


        /// <summary>
        /// 設置指定列的高度
        /// </summary>
        /// <param name="nH">新列高度</param>
        /// <param name="nRowFrom">起始列號</param>
        /// <param name="nRowTo">終止列號</param>
        public void SetRowHeight(int nH, int nRowFrom, int nRowTo)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRowFrom) + ":" + Convert.ToString(nRowTo);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            pRange.RowHeight = nH;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// 自動調整行高
        /// </summary>
        /// <param name="nRow">指定行</param>
        public void SetRowAutoFit(int nRow)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            // AutoFit sizes the row to its tallest content, so the result depends on the text,
            // fonts and wrapping currently in that row.
            pRange.EntireRow.AutoFit();

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// 自動調整行高
        /// </summary>
        /// <param name="nRowFrom">起始列號</param>
        /// <param name="nRowTo">終止列號</param>
        public void SetRowAutoFit(int nRowFrom, int nRowTo)
        {
            // Both ends go into one whole-row address, so rows 2 to 5 are fitted in a single call
            // rather than one at a time.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRowFrom) + ":" + Convert.ToString(nRowTo);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            pRange.EntireRow.AutoFit();

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// Auto-fits the rows, then adds dPadding above and below each one. A row auto-fitted to 15
        /// points with dPadding 1.5 ends at 15 + 1.5 * 2 = 18.
        /// </summary>
        public void SetRowAutoFit(int nRowFrom, int nRowTo, double dPadding)
        {
            // The auto-fit must run first, because the loop below reads the fitted height as its
            // base.
            SetRowAutoFit(nRowFrom, nRowTo);

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            // Rows are visited one by one, since each needs its own height. If nRowFrom exceeds
            // nRowTo, the loop does nothing and only the auto-fit call has acted.
            for (int i = nRowFrom; i <= nRowTo; i++)
            {
                //獲取行高並记录
                string strAddr = Convert.ToString(i) + ":" + Convert.ToString(i);
                Excel.Range pRange1 = pSheet.get_Range(strAddr, Type.Missing);

                double dH = 0;

                try
                {
                    // An unreadable height falls back to 0, so that row ends up exactly dPadding *
                    // 2 tall.
                    dH = Convert.ToDouble(pRange1.RowHeight);
                }
                catch (InvalidCastException pCE)
                {
                    dH = 0;
                }

                // The per-row range is released inside the loop, before SetRowHeight opens its own
                // sheet and range for the same row.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange1);

                //扩大行高
                double dNH = dH + dPadding * 2;
                SetRowHeight(dNH, i);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }


        /// <summary>
        /// 設置指定列的寬度
        /// </summary>
        /// <param name="nW">新列寬度</param>
        public void SetColWidth(int nW, int nCol)
        {
            // ColumnWidth uses Excel's character-width unit based on the standard font, not
            // points, so nW can't be compared with the row heights above.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            // The column number becomes a name through getColumnName, and that name is doubled
            // into a whole-column address of the form name:name.
            string strCol = getColumnName(nCol);
            string strAddr = strCol + ":" + strCol;
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            pRange.ColumnWidth = nW;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// Sets the same width on every column from nColFrom to nColTo through one name:name range
        /// built from both column names.
        /// </summary>
        public void SetColWidth(int nW, int nColFrom, int nColTo)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strColFrom = getColumnName(nColFrom);
            string strColTo = getColumnName(nColTo);
            string strAddr = strColFrom + ":" + strColTo;
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            pRange.ColumnWidth = nW;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// 自動調整列寬
        /// </summary>
        /// <param name="nColFrom">起始列號</param>
        /// <param name="nColTo">終止列號</param>
        public void SetColAutoFit(int nColFrom, int nColTo)
        {
            // Builds one address from both column names and fits every column in it in a single
            // call.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strColFrom = getColumnName(nColFrom);
            string strColTo = getColumnName(nColTo);
            string strAddr = strColFrom + ":" + strColTo;
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);
            // AutoFit on EntireColumn widens or narrows each column to fit its widest content.
            pRange.EntireColumn.AutoFit();

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// 指定行是否可見
        /// </summary>
        public void SetRowVisible(bool bVisible, int nRow)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRow) + ":" + Convert.ToString(nRow);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            // EntireRow is held as its own Range so it can be released separately. Hidden is the
            // inverse of bVisible, so passing true shows the row.
            Excel.Range pRE = pRange.EntireRow;
            pRE.Hidden = !bVisible;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRE);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }

        /// <summary>
        /// 指定行是否可見
        /// </summary>
        /// <param name="nRowFrom">起始列號</param>
        /// <param name="nRowTo">終止列號</param>
        public void SetRowVisible(bool bVisible, int nRowFrom, int nRowTo)
        {
            // Hides or shows every row from nRowFrom to nRowTo at once, using the same inversion
            // of bVisible.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string strAddr = Convert.ToString(nRowFrom) + ":" + Convert.ToString(nRowTo);
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            Excel.Range pRE = pRange.EntireRow;
            pRE.Hidden = !bVisible;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRE);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }




        /// <summary>
        /// 指定列是否可見
        /// </summary>
        public void SetColVisible(bool bVisible, int nCol)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);

            string strCol = getColumnName(nCol);

            string strAddr = strCol + ":" + strCol;
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            // Hidden acts on the whole column. The EntireColumn reference is released before the
            // range it came from.
            Excel.Range pRE = pRange.EntireColumn;
            pRE.Hidden = !bVisible;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRE);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
        }
        /// <summary>
        /// Column-span version: both column numbers are turned into names and joined into one
        /// name:name range.
        /// </summary>
        public void SetColVisible(bool bVisible, int nColFrom, int nColTo)
        {
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);

            string strColFrom = getColumnName(nColFrom);
            string strColTo = getColumnName(nColTo);

            string strAddr = strColFrom + ":" + strColTo;
            Excel.Range pRange = pSheet.get_Range(strAddr, Type.Missing);

            Excel.Range pRE = pRange.EntireColumn;
            pRE.Hidden = !bVisible;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRE);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
        }

        /// <summary>
        /// 合併單元格，単元格有資料，合併後保留原始数据
        /// </summary>
        public void MergeCells(int nStartCol, int nStartRow, int nEndCol, int nEndRow)
        {
            // Cell addresses here take the column first, then the row, which is the reverse of
            // GetRange's parameter order.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            string stA1 = getCellAddressName(nStartCol, nStartRow);
            string stA2 = getCellAddressName(nEndCol, nEndRow);
            Excel.Range pRange = pSheet.get_Range(stA1, stA2);
            // Merge(false) joins the whole rectangle into a single cell. Passing true would merge
            // each row of the rectangle separately.
            pRange.Merge(false);

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

        }
        /// <summary>
        /// 合併單元格，単元格有資料，合併後保留原始数据
        /// </summary>
        public void MergeCellsBound(int nStartCol, int nStartRow, int nCols, int nRows)
        {
            // Converts a size into end coordinates. Start column 2, start row 3, 3 columns and 2
            // rows give columns 2 to 4 and rows 3 to 4.
            this.MergeCells(nStartCol, nStartRow, nStartCol + nCols - 1, nStartRow + nRows - 1);
        }
        /// <summary>
        /// 拆分合併的單元格
        /// </summary>
        public void ClearMergeCells(int nCol, int nRow)
        {
            // The same address is used for both corners below, so the range names exactly the cell
            // at nCol, nRow.
            string stA1 = getCellAddressName(nCol, nRow);
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(stA1, stA1);
            pRange.MergeCells = false;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <returns>單元格值</returns>
        public object GetCellValue(int nCol, int nRow)
        {
            // Converts column and row into an address and defers to the string overload, so both
            // overloads share its null-workbook and empty-cell rules.
            string stAddr = getCellAddressName(nCol, nRow);
            return GetCellValue(stAddr);
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格，如A1，B1...</param>
        /// <returns>單元格值</returns>
        public object GetCellValue(string sCell)
        {
            // Without an open workbook the result is null. An empty cell instead gives an empty
            // string, so callers can tell the two cases apart.
            if (m_pBook == null)
            {
                return null;
            }

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(sCell, Type.Missing);
            object c = null;
            // Value, unlike Value2, returns dates as DateTime and currency as decimal. For an
            // address naming several cells, Excel returns a 2D array instead of a single value.
            c = pRange.get_Value(System.Reflection.Missing.Value);

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            // An empty cell reads as null from Excel and is turned into an empty string here.
            if (c == null)
            {
                return "";
            }
            return c;
        }

        /// <summary>
        /// 解析行文本
        /// </summary>
        /// <param name="nRow">行號，從1開始</param>
        /// <param name="nFirstCol">首列號</param>
        /// <param name="nEndCol">結束列號</param>
        /// <param name="asText">該行數據</param>
        /// <returns>是否成功</returns>
        private bool _GetRowValue(int nRow, int nFirstCol, int nEndCol, List<string> asText)
        {
            // Rejects a missing workbook and any row or column number of 0 or less. If nFirstCol
            // is greater than nEndCol, the check passes, nothing is added and the method still
            // returns true.
            if (m_pBook == null || nFirstCol <= 0 || nRow <= 0 || nEndCol <= 0)
            {
                return false;
            }

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            for (int i = nFirstCol; i <= nEndCol; i++)
            {
                // Cells is fetched afresh in each pass, so each pass can release both the
                // collection and the cell it indexed.
                Excel.Range pRange = pSheet.Cells;
                Excel.Range pCell = (Excel.Range)pRange[nRow, i];
                // Text is the cell as displayed, with its number format applied, so a value shown
                // as 12.50 is added as "12.50" rather than 12.5. Results are appended to asText,
                // which is not cleared first.
                string sText = Convert.ToString(pCell.Text);
                asText.Add(sText);
                //釋放空間
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCell);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return true;
        }
        /// <summary>
        /// 解析列文本
        /// </summary>
        /// <param name="nCol">列號，從1開始</param>
        /// <param name="nFirstRow">首行號</param>
        /// <param name="nEndRow">結束行號</param>
        /// <param name="asText">該列數據</param>
        /// <returns>是否成功</returns>
        private bool _GetColValue(int nCol, int nFirstRow, int nEndRow, List<string> asText)
        {
            // Same checks as _GetRowValue, with rows and columns swapped.
            if (m_pBook == null || nFirstRow <= 0 || nCol <= 0 || nEndRow <= 0)
            {
                return false;
            }

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            for (int i = nFirstRow; i <= nEndRow; i++)
            {
                Excel.Range pRange = pSheet.Cells;
                // Indexing is [row, column], so the column stays fixed while i walks down the
                // rows.
                Excel.Range pCell = (Excel.Range)pRange[i, nCol];
                string sText = Convert.ToString(pCell.Text);
                asText.Add(sText);
                //釋放空間
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCell);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return true;
        }
        /// <summary>
        /// 解析區域文本
        /// </summary>
        /// <param name="nLURow">左上角行號（從1開始）</param>
        /// <param name="nLUCol">左上角列號（從1開始）</param>
        /// <param name="nRLRow">右下角行號</param>
        /// <param name="nRLCol">右下角列號</param>
        /// <param name="raRangeText">該記錄集</param>
        /// <returns>是否成功</returns>
        private bool GetRangeValue(int nLURow, int nLUCol, int nRLRow, int nRLCol, List<RangeStringArray> raRangeText)
        {
            // Returns false on a missing workbook, any corner below 1 or a null list.
            if (m_pBook == null || nLURow < 1 || nLUCol < 1 || nRLRow < 1 || nRLCol < 1 || raRangeText == null)
            {
                return false;
            }


            int nR = nRLRow - nLURow + 1;
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            for (int i = nLURow; i < nR; i++)
            {
                for (int j = nLUCol; j < nR; j++)
                {
                    Excel.Range pRange = pSheet.Cells;


                    //釋放空間
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
                }
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
            return true;
        }

        /// <summary>
        /// Reads a rectangle in one call. The corners go to getCellAddressName as column then row,
        /// and Excel returns an array indexed from 1 in both dimensions, so the top-left value is
        /// values[1, 1].
        /// </summary>
        public object[,] GetValueToArray(int nLURow, int nLUCol, int nRLRow, int nRLCol)
        {
            // A missing workbook or any coordinate below 1 returns null instead of an array.
            if (m_pBook == null || nLURow < 1 || nLUCol < 1 || nRLRow < 1 || nRLCol < 1)
            {
                return null;
            }
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(getCellAddressName(nLUCol, nLURow), getCellAddressName(nRLCol, nRLRow));
            object[,] values = (object[,])pRange.get_Value(System.Reflection.Missing.Value);
            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
            return values;
        }

        /// <summary>
        /// Returns the cells from nLUCol to nRLCol of row nRow as a one-dimensional array indexed
        /// from 0.
        /// </summary>
        public object[] GetValueToRow(int nLUCol, int nRLCol, int nRow)
        {
            if (m_pBook == null || nLUCol < 1 || nRLCol < 1)
            {
                return null;
            }

            // nCol counts the cells requested. Columns 2 to 4 give 3.
            int nCol = nRLCol - nLUCol + 1;
            object[] values;
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(getCellAddressName(nLUCol, nRow), getCellAddressName(nRLCol, nRow));
            // 1次只能取一行，不能取列
            if (nCol == 1)
            {
                // A single-cell range makes Excel return a bare value rather than an array, so it
                // is wrapped in a one-element array to keep the same return shape.
                object values1 = pRange.get_Value(System.Reflection.Missing.Value);
                values = new object[1] { values1 };
            }
            else
            {
                // With two or more cells, Excel returns object[1..1, 1..n], and GetLength(1) gives
                // n.
                object[,] values1 = (object[,])pRange.get_Value(System.Reflection.Missing.Value);
                int n = values1.GetLength(1);
                values = new object[n];

                for (int i = 0; i < n; i++)
                {
                    // Shifts Excel's 1-based column index to 0-based, so values[0] takes
                    // values1[1, 1], the first requested column.
                    values[i] = values1[1, i + 1];
                }
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
            return values;
        }

        /// <summary>
        /// 獲取單元格地址串列表
        /// </summary>
        /// <param name="listPt">該記錄集</param>
        /// <returns>單元格地址串列表</returns>
        private List<string> _GetCellRangeStrList(List<System.Drawing.Point> listPt)
        {
            // A null or empty list gives null, not an empty list.
            if (listPt == null || listPt.Count == 0)
            {
                return null;
            }
            List<string> strList = new List<string>();
            //CELL地址
            string stCellSub = string.Empty;
            string stCell = string.Empty;

            // Packs cell addresses into comma-separated strings of at most 255 characters each.
            // When adding the next address would pass 255, the current string is closed and the
            // address starts a new one. For example, if A1, B2 and C3 all fit, the single result
            // is "A1,B2,C3".
            for (int i1 = 0; i1 < listPt.Count; i1++)
            {
                stCell = getCellAddressName(listPt[i1].X, listPt[i1].Y);
                // stCellSub still carries its trailing comma, so the test measures the string as
                // it would be after appending stCell but before that address's own comma.
                if ((stCellSub + stCell).Length > 255)
                {
                    //最後一個非法，忽略
                    stCellSub = stCellSub.TrimEnd(',');
                    strList.Add(stCellSub);

                    //當前成為首個單元格地址
                    stCellSub = stCell;
                    stCellSub += ",";
                }
                else
                {
                    stCellSub += stCell;
                    stCellSub += ",";
                }

                // After the last address the pending string is flushed, so every address lands in
                // exactly one result string.
                if (i1 == listPt.Count - 1)
                {
                    //最後一個非法，忽略
                    stCellSub = stCellSub.TrimEnd(',');
                    strList.Add(stCellSub);
                }
            }
            return strList;
        }


        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <returns>單元格值</returns>
        public bool ReadCellValue(int nCol, int nRow, ref string s)
        {
            // Returns true only when the string overload found a non-empty, non-error value.
            // Otherwise s keeps what was passed in.
            bool bRet = false;
            if (ReadCellValue(getCellAddressName(nCol, nRow), ref s))
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <returns>單元格值</returns>
        public bool ReadCellValue(int nCol, int nRow, ref int n)
        {
            // Builds the address and defers to the string-address int overload. n keeps its old
            // value when the cell is empty, an error or not a whole number.
            string stAddr = getCellAddressName(nCol, nRow);
            bool bRet = false;
            if (ReadCellValue(stAddr, ref n))
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <returns>單元格值</returns>
        public bool ReadCellValue(int nCol, int nRow, ref double d)
        {
            // Builds the address and defers to the string-address double overload. d is untouched
            // on failure.
            string stAddr = getCellAddressName(nCol, nRow);
            bool bRet = false;
            if (ReadCellValue(stAddr, ref d))
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格，如A1，B1...</param>
        /// <returns>單元格值</returns>
        public bool ReadCellValue(string sCell, ref string s)
        {
            bool bRet = false;
            if (m_pBook == null)
            {
                return bRet;
            }

            // The Cells of a single-cell range is that same cell. It is fetched so its Text and
            // Value2 can be read.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(sCell, Type.Missing);
            Excel.Range pRangeCell = pRange.Cells;

            // Text decides whether the cell counts as empty, but the returned string comes from
            // Value2, the raw value. A cell showing 50% yields "0.5", and a date yields its serial
            // number. Error cells also give false.
            if (!IsErrorCell(sCell) && (string)pRangeCell.Text != string.Empty)
            {
                s = pRangeCell.Value2.ToString();
                bRet = true;
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRangeCell);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return bRet;
        }
        /// <summary>
        /// 合併單元格讀取數值
        /// </summary>
        public bool ReadMergeCellValue(int nCol, int nRow, ref string s)
        {
            // Column and row go through getCellAddressName, then the string overload does the
            // work.
            bool bRet = false;
            if (ReadMergeCellValue(getCellAddressName(nCol, nRow), ref s))
            {
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// 合併單元格取數值
        /// </summary>
        public bool ReadMergeCellValue(string sCell, ref string s)
        {
            bool bRet = false;
            if (m_pBook == null)
            {
                return bRet;
            }

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(sCell, Type.Missing);
            Excel.Range pRangeCell = null; ;


            // MergeArea is the merged block that contains the cell, or the cell alone when it is
            // not merged. The loop stops at the first cell whose Value2 is not null, and s is left
            // unchanged when none is found.
            foreach (Excel.Range range in pRange.MergeArea)
            {
                pRangeCell = range.Cells;
                if (pRangeCell.Value2 != null && !IsErrorCell(sCell))
                {
                    s = pRangeCell.Value2.ToString();
                    bRet = true;
                    break;
                }
            }

            //釋放空間
            if (pRangeCell != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRangeCell);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return bRet;
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格，如A1，B1...</param>
        /// <param name="n">單元格值</param>
        /// <returns>是否成功，失敗時單元格的值不是數字類型</returns>
        public bool ReadCellValue(string sCell, ref int n)
        {
            // Reads the cell as text first, then converts. Convert.ToInt32 on a string accepts
            // only whole numbers, so a stored 12.5, read as "12.5", fails and n is left unchanged.
            bool bRet = false;
            string s = "";
            if (ReadCellValue(sCell, ref s))
            {
                try
                {
                    n = Convert.ToInt32(s);
                    bRet = true;
                }
                catch (Exception)
                {
                }
            }
            return bRet;
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格，如A1，B1...</param>
        /// <param name="d">單元格值</param>
        public bool ReadCellValue(string sCell, ref double d)
        {
            // Parsing uses the current culture, so "12.5" parses as 12.5 only where the period is
            // the decimal separator. On failure d is left unchanged.
            bool bRet = false;
            string s = "";
            if (ReadCellValue(sCell, ref s))
            {
                try
                {
                    d = Convert.ToDouble(s);
                    bRet = true;
                }
                catch (Exception)
                {
                }
            }
            return bRet;
        }

        /// <summary>
        /// 獲取指定區域地址
        /// </summary>
        /// <param name="nLURow">左上角行號（從1開始）</param>
        /// <param name="nLUCol">左上角列號（從1開始）</param>
        /// <param name="nRLRow">右下角行號</param>
        /// <param name="nRLCol">右下角列號</param>
        /// <returns>區域地址串</returns>
        public string GetRange(int nLURow, int nLUCol, int nRLRow, int nRLCol)
        {
            // Parameters are row first, but the address puts the column name before each row
            // number. Rows 2 to 5 with columns 1 to 3 produce getColumnName(1) + "2:" +
            // getColumnName(3) + "5". No sheet or workbook is touched.
            return string.Format("{0}{1}:{2}{3}", getColumnName(nLUCol), nLURow, getColumnName(nRLCol), nRLRow);
        }

        /// <summary>
        /// 設置指定單元格值
        /// </summary>
        /// <param name="nCol">指定單元格列號，從1開始</param>
        /// <param name="nRow">指定單元格行號，從1開始</param>
        /// <param name="sText">單元格值</param>
        private bool _SetText(int nCol, int nRow, string sText)
        {
            // Rejects a missing workbook and row or column numbers of 0 or less with false, before
            // any COM object is taken.
            if (m_pBook == null || nCol <= 0 || nRow <= 0)
            {
                return false;
            }

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.Cells;

            // The indexer is [row, column], the reverse of the method's column-first parameters.
            // The value is written as a string.
            pRange[nRow, nCol] = sText;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return true;
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格：A1，B1...</param>
        /// <param name="sValue">單元格值</param>
        public void SetCellValue(string sCell, string sValue)
        {
            // Both corners use the same address, and Cells[1, 1] is the range's top-left cell, so
            // only one cell is written even if sCell names more.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            Excel.Range pRange = pSheet.get_Range(sCell, sCell);

            Excel.Range pRange1 = pRange.Cells;
            pRange1[1, 1] = sValue;
            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange1);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
        }

        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格：A1，B1...</param>
        /// <param name="nValue">單元格值</param>
        public void SetCellValue(string sCell, int nValue)
        {
            // Integers are written in their string form, so this overload and the double overloads
            // all end in the string overload above.
            string sValue = nValue.ToString();
            SetCellValue(sCell, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格：A1，B1...</param>
        /// <param name="dValue">單元格值</param>
        public void SetCellValue(string sCell, double dValue)
        {
            // ToString uses the current culture, so the decimal separator written follows the
            // machine's settings.
            string sValue = dValue.ToString();
            SetCellValue(sCell, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="sCell">指定單元格：A1，B1...</param>
        /// <param name="dValue">單元格值</param>
        public void SetCellValue(string sCell, double dValue, string sFormat)
        {
            // sFormat is a .NET numeric format string applied before the text reaches Excel. For
            // example, "F2" turns 3.14159 into "3.14".
            string sValue = dValue.ToString(sFormat);
            SetCellValue(sCell, sValue);
        }


        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <param name="sValue">單元格值</param>
        public bool SetCellValue(int nCol, int nRow, string sValue)
        {
            // Goes through _SetText, so unlike the string-address overloads this one returns false
            // on a missing workbook or non-positive coordinates.
            return _SetText(nCol, nRow, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <param name="nValue">單元格值</param>
        public bool SetCellValue(int nCol, int nRow, int? nValue)
        {
            // A null value clears the cell by writing an empty string.
            if(!nValue.HasValue)
            {
                return _SetText(nCol, nRow, "");
            }
            string sValue = nValue.ToString();
            return _SetText(nCol, nRow, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <param name="dValue">單元格值</param>
        public bool SetCellValue(int nCol, int nRow, double? dValue)
        {
            // Same null handling as the int? overload. Otherwise the culture-formatted text of the
            // double is written.
            if (!dValue.HasValue)
            {
                return _SetText(nCol, nRow, "");
            }
            string sValue = dValue.ToString();
            return _SetText(nCol, nRow, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <param name="dValue">單元格值</param>
        public bool SetCellValue(int nCol, int nRow, double dValue, string sFormat)
        {
            // The rounding happens in .NET and the cell receives text, unlike the nDecimalFixed
            // overload, which leaves the number intact.
            string sValue = dValue.ToString(sFormat);
            return _SetText(nCol, nRow, sValue);
        }
        /// <summary>
        /// 指定單元格
        /// </summary>
        /// <param name="nCol">單元格列</param>
        /// <param name="nRow">單元格列</param>
        /// <param name="dValue">單元格值</param>
        /// <param name="nDecimalFixed">约束位数</param>
        public bool SetCellValue(int nCol, int nRow, double dValue, int nDecimalFixed)
        {
            // Writes dValue as a number, not as text, then sets an Excel number format so the cell
            // shows a fixed count of decimals while keeping full precision.
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);

            pSheet.Cells[nRow, nCol] = dValue;

            // GetRangeAddress is called with the column twice and the row twice, so both ends
            // refer to the cell just written.
            string sAddr = GetRangeAddress(nCol, nCol, nRow, nRow);

            Excel.Range pRange = pSheet.get_Range(sAddr, sAddr);

            // nDecimalFixed 2 builds "0.00_ ", so 3.14159 shows as 3.14. Zero or a negative count
            // keeps "0_ ", which shows a whole number. The trailing "_ " reserves the width of a
            // space after the number.
            string strRange = "0_ ";
            if (nDecimalFixed > 0)
            {
                strRange = "0.";
                for (int i = 0; i < nDecimalFixed; i++)
                {
                    strRange += "0";
                }
                strRange += "_ ";
            }
            //设置小數點位数
            pRange.Cells.NumberFormat = strRange;

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
            return true;
        }

        /// <summary>
        /// 設置行文本
        /// </summary>
        /// <param name="nRow">行號，從1開始</param>
        /// <param name="nFirstCol">首列號</param>
        /// <param name="asText">該行數據</param>
        /// <returns>是否成功</returns>
        public bool SetRowValue(int nRow, int nFirstCol, List<string> asText)
        {
            // A missing workbook, or a row or first column of 0 or less, returns false before
            // anything is written.
            if (m_pBook == null || nFirstCol <= 0 || nRow <= 0)
            {
                return false;
            }

            // nEndCol is one past the last column, so nFirstCol 2 with three strings writes
            // columns 2, 3 and 4. An empty list writes nothing and still returns true.
            int nEndCol = nFirstCol + asText.Count;

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            int i1 = 0;
            for (int i = nFirstCol; i < nEndCol; i++)
            {
                Excel.Range pRange = pSheet.Cells;
                // i1 moves in step with i, so asText[0] lands in nFirstCol and each later string
                // in the next column.
                pRange[nRow, i] = asText[i1];
                i1++;
                //釋放空間
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return true;
        }
        /// <summary>
        /// 設置列文本
        /// </summary>
        /// <param name="nCol">列號，從1開始</param>
        /// <param name="nFirstRow">首行號</param>
        /// <param name="asText">該列數據</param>
        /// <returns>是否成功</returns>
        public bool SetColValue(int nCol, int nFirstRow, List<string> asText)
        {
            if (m_pBook == null || nFirstRow <= 0 || nCol <= 0)
            {
                return false;
            }
            // nEndRow is exclusive, so nFirstRow 5 with two strings writes rows 5 and 6 of column
            // nCol.
            int nEndRow = nFirstRow + asText.Count;

            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            int i1 = 0;
            for (int i = nFirstRow; i < nEndRow; i++)
            {
                Excel.Range pRange = pSheet.Cells;
                pRange[i, nCol] = asText[i1];
                i1++;
                //釋放空間
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);

            return true;
        }
        /// <summary>
        /// 設置區域文本
        /// </summary>
        /// <param name="nLURow">左上角行號（從1開始）</param>
        /// <param name="nLUCol">左上角列號（從1開始）</param>
        /// <param name="nRLRow">右下角行號</param>
        /// <param name="nRLCol">右下角列號</param>
        /// <param name="raRangeText">該記錄集</param>
        /// <returns>是否成功</returns>
        public bool SetRangeValue(int nLURow, int nLUCol, int nRLRow, int nRLCol, List<RangeStringArray> raRangeText)
        {
            // A missing workbook or any corner of 0 or less returns false before the sheet is
            // taken.
            if (m_pBook == null || nLURow <= 0 || nLUCol <= 0 || nRLRow <= 0 || nRLCol <= 0)
            {
                return false;
            }
            Excel._Worksheet pSheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
            int i1 = 0;
            // Writing stops at whichever runs out first, the rectangle's rows or the list. A 3-row
            // rectangle with 2 entries writes 2 rows and leaves the third untouched.
            for (int i = nLURow; i <= nRLRow && i1 < raRangeText.Count; i++)
            {
                // Each entry's m_aLine fills its row from nLUCol. Strings past nRLCol are dropped,
                // and a short line leaves the remaining cells as they were. With nLUCol 3, nRLCol
                // 5 and a two-string line, columns 3 and 4 are written and column 5 is kept.
                for (int j1 = nLUCol; j1 <= nRLCol && j1 - nLUCol < raRangeText[i1].m_aLine.Count; j1++)
                {
                    Excel.Range pRange = pSheet.Cells;
                    pRange[i, j1] = raRangeText[i1].m_aLine[j1 - nLUCol];
                    //釋放空間
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
                }
                // i1 advances once per sheet row, so entry k always maps to row nLURow + k.
                i1 += 1;
            }

            //釋放空間
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
            return true;
        }
    }
}
