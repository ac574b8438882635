/*
 * Wraps Excel COM interop calls on the workbook held in m_pBook. It places form checkboxes,
 * autoshapes and lines on the active worksheet, sized from a target cell's bounds. It also selects
 * an embedded chart or a chart sheet and edits its title, axes, series and legend. SetActiveChart
 * stores the chosen ChartObject in m_pChartObj, and the title, axis, series and legend methods all
 * work on that shared field, so a chart must be selected before they do anything useful.
 * Intermediate COM wrappers are released with Marshal.ReleaseComObject once their properties have
 * been read or set.
 */
using Microsoft.Office.Interop.Excel;

namespace ExcelIO {
    public partial class ExcelIO {

        /// <summary>
        /// シート上にチェックボックスを追加
        /// </summary>
        /// <param name="sCell">チェックボックスを追加するセルのアドレス</param>
        /// <param name="sCaption">チェックボックスのTEXT</param>
        /// <param name="bSelect">選択済みか否か</param>
        public bool AddCheckBox(string sCell, string sCaption, bool bSelect) {
            // Works on whichever sheet is active when the call is made, so the caller must
            // activate the target sheet first.
            Worksheet oWs = (Worksheet)m_pBook.ActiveSheet;

            // ポジション取得
            Range oRange = oWs.get_Range(sCell);
            // CheckBoxes() with no argument returns the sheet's whole form-checkbox collection,
            // which is what Add is called on.
            CheckBoxes oChecks = (CheckBoxes)oWs.CheckBoxes();

            // 座標取得
            double dLeft = System.Convert.ToDouble(oRange.Left);
            double dTop = System.Convert.ToDouble(oRange.Top);
            double dWidth = System.Convert.ToDouble(oRange.Width);
            double dHeight = System.Convert.ToDouble(oRange.Height);

            // The checkbox gets the cell's exact rectangle, so for a cell at Left 48, Top 30,
            // Width 48, Height 15 it covers that same 48 by 15 point box.
            CheckBox oCheck = oChecks.Add(dLeft, dTop, dWidth, dHeight);

            // チェックボックスに文字を設定
            oCheck.Text = sCaption;

            // ステータスを設定
            oCheck.Value = bSelect;


            // Released in reverse order of acquisition. The checkbox itself stays on the sheet;
            // only the .NET wrappers are freed.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oCheck);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oChecks);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oWs);

            // Returns true whenever no COM exception is thrown; failures surface as exceptions
            // rather than false.
            return true;
        }


        /// <summary>
        /// シート上にチェックボックスを追加
        /// </summary>
        /// <param name="nCol">チェックボックスを追加するセルのカラム</param>
        /// <param name="nRow">チェックボックスを追加するセルのロウ</param>
        public bool AddCheckBox(int nCol, int nRow)
            => AddCheckBox(getCellAddressName(nCol, nRow));



        /// <summary>
        /// シート上にチェックボックスを追加
        /// </summary>
        /// <param name="nCol">チェックボックスを追加するセルのカラム</param>
        /// <param name="nRow">チェックボックスを追加するセルのロウ</param>
        /// <param name="sCaption">チェックボックスのTEXT</param>
        /// <param name="bSelect">選択済みか否か</param>
        public bool AddCheckBox(int nCol, int nRow, string sCaption, bool bSelect)
            => AddCheckBox(getCellAddressName(nCol, nRow), sCaption, bSelect);



        /// <summary>
        /// シートにあるチェックボックスにレ点を付ける
        /// </summary>
        /// <param name="sShapeName">制御対象のシェイプ名を指定する</param>
        public void SetCheckBox(string sShapeName) {
            // Shorthand that always ticks the box, equivalent to passing bOn as true.
            SetCheckBox(sShapeName, true);
        }

        /// <summary>
        /// シートにあるチェックボックスにレ点を付ける
        /// </summary>
        /// <param name="sShapeName">制御対象のシェイプ名を指定する</param>
        /// <param name="bOn">レ点を入れるかけさないか</param>
        public void SetCheckBox(string sShapeName, bool bOn) {
            Worksheet oWs = (Worksheet)m_pBook.ActiveSheet;
            CheckBoxes oChecks = (CheckBoxes)oWs.CheckBoxes();

            // The count is read once up front; with no checkboxes on the sheet the method returns
            // at once after releasing both wrappers.
            int nCount = oChecks.Count;
            if (nCount < 1) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oChecks);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oWs);
                return;
            }

            // COM collections are 1-based, hence Item(i + 1); i = 0 reads the first checkbox.
            for (int i = 0; i < nCount; i++) {
                CheckBox pCheck = (CheckBox)oChecks.Item(i + 1);
                // The match is made on the checkbox's displayed Text, not on its shape Name, so
                // callers must pass the caption that was set, for example through AddCheckBox.
                if (pCheck.Text == sShapeName) {
                    // Only the first checkbox whose text matches is changed; the loop stops after
                    // it, so later duplicates keep their state.
                    pCheck.Value = bOn;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pCheck);
                    break;
                }
                // Non-matching checkboxes are released on each pass so that no wrapper survives
                // the loop.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCheck);
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oChecks);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oWs);
        }



        /// <summary>
        /// シートにAutoShapを挿入する
        /// </summary>
        /// <param name="sCell">挿入する位置セルのアドレス</param>
        /// <param name="dShiftX">位置の微調整Ｘ軸</param>
        /// <param name="dShiftY">位置の微調整Ｙ軸</param>
        /// <param name="iShape">挿入する形Official参照</param>
        public void AddAutoShape(string sCell, double dShiftX, double dShiftY, int iShape, string sText) {
            // Shapes are added to the active sheet; sCell is resolved on that same sheet.
            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;

            // The shape takes this cell's size, and its position is the cell's top-left corner
            // plus the shift offsets.
            Range pRange = pWs.get_Range(sCell);
            Microsoft.Office.Interop.Excel.Shapes pShapes = pWs.Shapes;
            // iShape is cast straight to MsoAutoShapeType, so it must be a value of that
            // enumeration. With a cell at Left 100, Top 20 and shifts 5 and -2, the shape is
            // placed at (105, 18).
            Microsoft.Office.Interop.Excel.Shape pShape =
                pShapes.AddShape((Microsoft.Office.Core.MsoAutoShapeType)iShape,
                System.Convert.ToSingle(pRange.Left) + System.Convert.ToSingle(dShiftX),
                System.Convert.ToSingle(pRange.Top) + System.Convert.ToSingle(dShiftY),
                System.Convert.ToSingle(pRange.Width), System.Convert.ToSingle(pRange.Height));

            // シェイプに文字を設定
            TextFrame pFrame = pShape.TextFrame;
            // Characters() with no arguments covers the whole text frame, so setting Text replaces
            // any existing text in the shape.
            Characters pChars = pFrame.Characters();
            pChars.Text = sText;

            // Release order runs from the innermost text object out to the worksheet.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pChars);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pFrame);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);
        }



        /// <summary>
        /// シートにAutoShapを挿入する
        /// </summary>
        /// <param name="nCol">挿入する位置セルのカラム</param>
        /// <param name="nRow">挿入する位置セルのロウ</param>
        /// <param name="dShiftX">位置の微調整Ｘ軸</param>
        /// <param name="dShiftY">位置の微調整Ｙ軸</param>
        /// <param name="iShape">挿入する形Official参照</param>
        public void AddAutoShape(int nCol, int nRow, double dShiftX, double dShiftY, int iShape, string sText) {
            // Converts the column and row into an address string through getCellAddressName and
            // reuses the address-based overload.
            AddAutoShape(getCellAddressName(nCol, nRow), dShiftX, dShiftY, iShape, sText);
        }



        /// <summary>
        /// 矢印を挿入する
        /// </summary>
        /// <param name="dBeginX">始まり位置Ｘ</param>
        /// <param name="dBeginY">始まり位置Ｙ</param>
        /// <param name="dEndX">終わり位置Ｘ</param>
        /// <param name="dEndY">終わり位置Ｙ</param>
        /// <param name="dThick">矢印の太さ</param>
        public void AddArrowLine(double dBeginX, double dBeginY, double dEndX, double dEndY, double dThick) {
            // The line is drawn on the active sheet in points measured from the sheet's top-left
            // corner, independent of any cell.
            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;

            Microsoft.Office.Interop.Excel.Shapes pShapes = pWs.Shapes;
            // AddLine takes floats, so the double coordinates are narrowed before the call.
            Microsoft.Office.Interop.Excel.Shape pShape =
                pShapes.AddLine((float)dBeginX, (float)dBeginY,
                (float)dEndX, (float)dEndY);
            // Weight is the line thickness in points; a value of 2 gives a 2-point line.
            pShape.Line.Weight = (float)dThick;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);
        }


        /// <summary>
        /// 指定したシェイプの間にあるほかの指定シェイプのLeft位置を取得する
        /// </summary>
        /// <param name="autoShapeType">AutoShapeの形状を指定する</param>
        /// <param name="left">左側の基準のシェイプのLeftを指定する</param>
        /// <param name="right">右側の基準のシェイプのLeftを指定する</param>
        /// <param name="top">取得対象のシェイプのTopを指定する</param>
        /// <returns>指定した左右の位置の間にある取得対象のシェイプのLeft位置を返す</returns>
        public double GetAutoShapeLeftLocate(
            Microsoft.Office.Core.MsoAutoShapeType autoShapeType,
            Microsoft.Office.Core.MsoShapeType shapeType,
            double left,
            double right,
            double top) {

            // -1 is the sentinel returned when no shape matches, since a real Left position inside
            // the left to right window is never negative.
            double retLeft = -1;

            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;

            Microsoft.Office.Interop.Excel.Shapes pShapes = pWs.Shapes;

            // Shapes are scanned in collection order from index 1 to Count inclusive, so the
            // result is the first match in that order, not the nearest one.
            int num = pShapes.Count;
            for (int i = 1; i < num + 1; i++) {
                Microsoft.Office.Interop.Excel.Shape pShape = pShapes.Item(i);

                // A shape matches only if both its autoshape type and its shape type equal the
                // arguments, its Left lies strictly between left and right, and its Top is above
                // the given top. With left 10, right 200 and top 300, a shape at Left 50, Top 120
                // matches, while one at Left 10 does not.
                if (pShape.AutoShapeType == autoShapeType &&
                    pShape.Type == shapeType &&
                    left < pShape.Left && pShape.Left < right &&
                    top > pShape.Top) {
                    // The match's Left is copied into a double before its wrapper is released, so
                    // the value stays valid after the release.
                    retLeft = pShape.Left;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
                    break;
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
            }


            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);

            return retLeft;
        }




        /// <summary>
        /// Returns 0 when no workbook is open, the same value the search overload uses for "not
        /// found".
        /// </summary>
        private int _getChartSheetIndex(string sheetName) {
            if (null != m_pBook) {
                return _getChartSheetIndex(sheetName, m_pBook.Charts);
            }
            return 0;
        }

        /// <summary>
        /// Searches a Sheets collection of chart sheets by name and returns a 1-based position. For
        /// charts named A, B, C, searching for B leaves nChart at 1 and returns 2; an unknown name
        /// returns 0.
        /// </summary>
        private int _getChartSheetIndex(string sheetName, Sheets chs) {
            int nChart = 0;
            int nRet = 0;
            // foreach over the COM collection yields each chart sheet, and each one is released
            // whether or not it matched.
            foreach (Microsoft.Office.Interop.Excel.Chart pChart in chs) {
                // The comparison is an ordinal string equality, so it is case-sensitive.
                if (sheetName == pChart.Name) {
                    nRet = nChart + 1;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
                    break;
                }
                nChart++;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
            }
            return nRet;
        }





        /// <summary>
        /// チャートグラフのシートを選択する
        /// </summary>
        /// <param name="sChartName">チャートのシート名を指定する</param>
        public bool SetActiveChartSheet(string sChartName) {
            // The 1-based position from the name lookup is reused directly as the get_Item index,
            // so the two must agree on ordering.
            int nRet = _getChartSheetIndex(sChartName);
            // A result of 0 means the name was not found or no workbook is open, and the method
            // reports false without touching Excel.
            if (nRet <= 0) {
                return false;
            }

            // チャートシートはシート上のグラフではないので、ブックのチャートシートから選択する
            Sheets pChartSheets = m_pBook.Charts;
            // get_Item on the Charts collection is 1-based, matching the value _getChartSheetIndex
            // returns.
            Chart pChart = (Chart)pChartSheets.get_Item(nRet);
            // Activate makes the chart sheet the active sheet in the workbook; m_pChartObj is not
            // changed here.
            pChart.Activate();

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pChartSheets);

            return true;
        }

        /// <summary>
        /// チャートグラフのシートを選択する
        /// </summary>
        /// <param name="iChart">チャートの枚数番号を指定する</param>
        [System.Obsolete("SetActiveChartへ移管")]
        public bool SetActiveChartSheet(int iChart)
            => SetActiveChart(iChart);




        /// <summary>
        /// チャートグラフを含むシートを選択する
        /// </summary>
        /// <param name="nChartIdx">挿入されたチャートの枚数番号を指定する</param>
        public bool SetActiveChart(int nChartIdx) {

            // Only charts embedded on the currently active worksheet are considered.
            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;



            // ChartObjects() with no argument returns the sheet's collection of embedded chart
            // containers.
            ChartObjects pCharts = (ChartObjects)pWs.ChartObjects();

            if (null == pCharts) {
                return false;
            }


            // Only the upper bound is checked; nChartIdx is treated as a 1-based index, so 1
            // selects the first embedded chart.
            int nCnt = pCharts.Count;
            if (nChartIdx > nCnt) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharts);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);
                return false;
            }

            // The selected ChartObject is kept in m_pChartObj and is not released, because every
            // later chart-editing method reads it.
            m_pChartObj = (Microsoft.Office.Interop.Excel.ChartObject)pCharts.Item(nChartIdx);

            // Activate selects the embedded chart in the Excel UI, which some series edits need
            // according to their own remarks.
            m_pChartObj.Activate();


            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharts);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);

            // Returns true once the chart is stored and activated; false means the index was
            // larger than the chart count.
            return true;
        }





        /// <summary>
        /// チャートを削除する
        /// </summary>
        /// <param name="nChartIdx">削除するチャートの枚数</param>
        public bool DeleteChart(int nChartIdx) {

            // Starts as true and only turns false if Delete throws.
            bool bRet = true;

            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;

            ChartObjects pCharts = (ChartObjects)pWs.ChartObjects();

            if (null == pCharts) {
                return false;
            }


            int nCnt = pCharts.Count;
            // An index beyond the number of embedded charts is rejected before Item is called.
            if (nChartIdx > nCnt) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharts);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);
                return false;
            }

            Microsoft.Office.Interop.Excel.ChartObject pChart =
                (Microsoft.Office.Interop.Excel.ChartObject)pCharts.Item(nChartIdx);


            // The delete is wrapped so that a COM failure becomes a false return; the finally
            // block frees all three wrappers on both paths.
            try {
                pChart.Delete();
            } catch {
                bRet = false;
            } finally {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharts);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);
            }


            return bRet;
        }




        /// <summary>
        /// 挿入されているチャートの枚数を取得する
        /// </summary>
        /// <returns>挿入されているチャートの枚数</returns>
        public int GetChartNum() {

            // Counts only embedded charts on the active worksheet, not chart sheets in the
            // workbook.
            int nCount = 0;

            Worksheet pWs = (Worksheet)m_pBook.ActiveSheet;


            ChartObjects pCharts = (ChartObjects)pWs.ChartObjects();

            // A sheet with no embedded charts gives 0 here.
            nCount = pCharts.Count;



            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharts);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWs);

            return nCount;
        }




        /// <summary>
        /// 選択されているチャートのタイトルを変更する
        /// </summary>
        /// <param name="sTitle">変更後のチャートのタイトルを指定する</param>
        public void ChangeChartTitle(string sTitle) {

            // Without a selected chart this method silently does nothing.
            if (null != m_pChartObj) {
                Chart pChart = m_pChartObj.Chart;
                // Setting Text through ChartTitle assumes the chart already shows a title.
                pChart.ChartTitle.Text = sTitle;
            }

        }




        /// <summary>
        /// チャートグラフの目盛りを変更する
        /// </summary>
        /// <param name="nMinVal">最小値を指定する</param>
        /// <param name="nMaxVal">最大値を指定する</param>
        /// <param name="nAxisType">変更する軸の種類を指定する
        /// 0…X軸, 1…Y軸
        /// </param>
        public bool SetChartAxis(int nMinVal, int nMaxVal, int nAxisType) {
            // Integer bounds are widened to double and forwarded, so SetChartAxis(0, 100, 1)
            // behaves the same as SetChartAxis(0.0, 100.0, 1).
            return SetChartAxis(System.Convert.ToDouble(nMinVal), System.Convert.ToDouble(nMaxVal), nAxisType);
        }



        /// <summary>
        /// チャートグラフの目盛りを変更する
        /// </summary>
        /// <param name="dMinVal">最小値を指定する</param>
        /// <param name="dMaxVal">最大値を指定する</param>
        /// <param name="nAxisType">変更する軸の種類を指定する
        /// 0…X軸, 1…Y軸
        /// </param>
        public bool SetChartAxis(double dMinVal, double dMaxVal, int nAxisType) {

            // 0 selects the primary category (X) axis; any other value, not only 1, selects the
            // primary value (Y) axis.
            if (nAxisType == 0) {
                // Reads the chart from m_pChartObj, so SetActiveChart must have been called first.
                Chart pChart = m_pChartObj.Chart;
                Microsoft.Office.Interop.Excel.Axis pAxis =
                    (Microsoft.Office.Interop.Excel.Axis)pChart.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlCategory, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
                // MinimumScale and MaximumScale are set in that order; passing 0 and 100 for the
                // value axis fixes the Y range to 0 through 100.
                pAxis.MinimumScale = dMinVal;
                pAxis.MaximumScale = dMaxVal;

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAxis);

            }else {
                Chart pChart = m_pChartObj.Chart;
                Microsoft.Office.Interop.Excel.Axis pAxis =
                    (Microsoft.Office.Interop.Excel.Axis)pChart.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);

                pAxis.MinimumScale = dMinVal;
                pAxis.MaximumScale = dMaxVal;

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pAxis);

            }

            // Always returns true when no exception is thrown; an invalid range shows up as a COM
            // exception rather than false.
            return true;
        }



        /// <summary>
        /// チャートグラフの目盛りを取得する
        /// </summary>
        /// <param name="nAxisType">変更する軸の種類を指定する
        /// 0…X軸, 1…Y軸</param>
        /// <param name="pMinVal">最小値が返される</param>
        /// <param name="pMaxVal">最大値が返される</param>
        [System.Obsolete("SetChartAxisへ移管")]
        public double GetChartScale(int nAxisType, ref double pMinVal, ref double pMaxVal) {

            // Uses the same axis mapping as SetChartAxis: 0 means the category axis, anything else
            // the value axis.
            Microsoft.Office.Interop.Excel.XlAxisType type;
            if (nAxisType == 0) {
                type = Microsoft.Office.Interop.Excel.XlAxisType.xlCategory;
            } else {
                type = Microsoft.Office.Interop.Excel.XlAxisType.xlValue;
            }
            Chart pChart = m_pChartObj.Chart;
            Microsoft.Office.Interop.Excel.Axis pAxis =
                (Microsoft.Office.Interop.Excel.Axis)pChart.Axes(type, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
            // The current scale bounds are handed back through the ref parameters; the caller's
            // values are overwritten.
            pMinVal = pAxis.MinimumScale;
            pMaxVal = pAxis.MaximumScale;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pAxis);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);

            // The return value is always 0; the results are only in pMinVal and pMaxVal.
            return 0;
        }





        /// <summary>
        /// X軸目盛りの自動間隔を変更する
        /// </summary>
        /// <param name="nNum">変更する間隔の大きさを指定する</param>
        public void SetAxisMajorUnit(int nNum) {
            // Always targets the primary category (X) axis of the chart in m_pChartObj.
            Chart pChart = m_pChartObj.Chart;
            Microsoft.Office.Interop.Excel.Axis pAxis =
                (Microsoft.Office.Interop.Excel.Axis)pChart.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlCategory, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
            //MajorUnitIsAutoは使用できないため、TickLabelSpacingを使用
            pAxis.TickLabelSpacing = (nNum / OFFICE_2002_NO) + 1;


            // Both wrappers are released after the spacing is applied.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pAxis);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pChart);
        }



        /// <summary>
        /// チャートグラフに挿入されているグラフの線数を取得する
        /// </summary>
        /// <returns>挿入されているグラフの線数を返す</returns>
        public int GetChartSeriesNum() {

            // Returns 0 when no chart has been selected, which callers such as DeleteSeriesAll
            // treat as an empty chart.
            if (null != m_pChartObj) {
                Chart pChart = m_pChartObj.Chart;
                // SeriesCollection() with no argument returns the whole collection so its Count
                // can be read.
                SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();
                int nCount = pSC.Count;

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);

                return nCount;
            }
            return 0;

        }



        /// <summary>
        /// セルの参照データを変更する
        /// </summary>
        /// <param name="nSeriesIndex">変更したい線の枚数を指定する</param>
        /// <param name="sRangeXVal">軸の値の参照範囲を指定する</param>
        /// <param name="sRangeVal">プロットの値の参照範囲を指定する</param>
        /// <remarks>実行するにはアクティブセルを対象のシートに置く必要がある</remarks>
        public bool ModifySeriesCollection(int nSeriesIndex, string sRangeXVal, string sRangeVal) {

            // Stays true unless assigning the ranges throws.
            bool bRet = true;

            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            // nSeriesIndex is 1-based, so 1 is the first series.
            Series pSeries = (Series)pChart.SeriesCollection(nSeriesIndex);
            try {
                // XValues takes the category range and Values the plotted range as reference
                // strings; if XValues fails, Values is not attempted.
                pSeries.XValues = sRangeXVal;
                pSeries.Values = sRangeVal;
            } catch (System.Exception) {
                //ベースグラフが選択されていないのでエラーが発生するため、
                //エラーを無視して処理を進める
                bRet = false;
            } finally {

                // The series wrapper is freed on both the success and the failure path.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            }

            return bRet;
        }



        /// <summary>
        /// グラフの凡例を変更する
        /// </summary>
        /// <param name="nSeriesIndex">変更したい線の枚数を指定する</param>
        /// <param name="sName">変更後の凡例を指定する</param>
        public bool SetSeriesName(int nSeriesIndex, string sName) {

            // Stays true unless the rename throws.
            bool bRet = true;

            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            // The index is 1-based, like the other series methods.
            Series pSeries = (Series)pChart.SeriesCollection(nSeriesIndex);
            try {
                // The name shown in the legend for this series is replaced with sName.
                pSeries.Name = sName;
            } catch (System.Exception) {
                //ベースグラフが選択されていないのでエラーが発生するため、
                //エラーを無視して処理を進める
                bRet = false;
            } finally {

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            }

            return bRet;
        }



        /// <summary>
        /// グラフから線を削除する
        /// </summary>
        /// <param name="nSeriesIndex">削除したい線の枚数を指定する</param>
        public bool DeleteSeries(int nSeriesIndex) {

            // Starts false and becomes true only once one of the two delete paths succeeds.
            bool bRet = false;

            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();
            try {
                // The first attempt removes the series itself through the collection, using a
                // 1-based index.
                Series pSeries = pSC.Item(nSeriesIndex);
                pSeries.Delete();
                bRet = true;
            } catch (System.Exception) {
                bRet = false;
            } finally {

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);
            }

            // If removing the series failed, the method falls back to deleting the legend entry at
            // the same index, which hides the series in the legend but leaves the series in the
            // chart.
            if (!bRet) {
                LegendEntries pEnt = (LegendEntries)pChart.Legend.LegendEntries();
                try {
                    LegendEntry pSeries = pEnt.Item(nSeriesIndex);
                    pSeries.Delete();
                    bRet = true;
                } catch (System.Exception) {
                    bRet = false;
                } finally {

                    // The legend entries wrapper is released whether or not the fallback delete
                    // worked.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pEnt);
                }
            }

            return bRet;

        }


        /// <summary>
        /// 線をすべて削除する
        /// </summary>
        public bool DeleteSeriesAll() {

            // The count is taken once before the loop so the number of deletions is fixed.
            int nSeriesIndex = GetChartSeriesNum();

            for (int i = 1; i <= nSeriesIndex; i++) {

                // Always deletes index 1, because the remaining series shift down after each
                // delete; with 3 series, index 1 is removed three times. The first failure stops
                // the loop and returns false.
                if (!DeleteSeries(1)) {
                    return false;
                }
            }

            // An empty chart, or no chart selected, reaches this line with no deletions and
            // returns true.
            return true;

        }


        /// <summary>
        /// セルの参照データを変更する
        /// </summary>
        /// <param name="nSeriesIndex">変更したい線の枚数を指定する</param>
        /// <param name="sFormula">参照先の文字列を指定する</param>
        /// <remarks>実行するにはアクティブセルを対象のシートに置く必要がある</remarks>
        public bool ModifySeriesCollection(int nSeriesIndex, string sFormula) {

            // Stays true unless setting the formula throws.
            bool bRet = true;
            if (null == m_pChartObj) {
                return false;
            }


            Chart pChart = m_pChartObj.Chart;
            Series pSeries = (Series)pChart.SeriesCollection(nSeriesIndex);
            try {

                // FormulaR1C1 takes the whole series definition in R1C1 notation, replacing name,
                // X values and Y values in one assignment.
                pSeries.FormulaR1C1 = sFormula;
            } catch (System.Exception) {
                //ベースグラフが選択されていないのでエラーが発生するため、
                //エラーを無視して処理を進める
                bRet = false;
            } finally {

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            }

            return bRet;
        }



        /// <summary>
        /// グラフの系列の線の色を変更する
        /// </summary>
        /// <param name="nSeriesIndex">変更したい線の枚数を指定する</param>
        /// <param name="cr">変更後の色を指定する</param>
        /// <param name="sFormula">参照先の文字列を指定する</param>
        /// <returns></returns>
        public bool ModifySeriesCollection(int nSeriesIndex, System.Drawing.Color cr, string sFormula) {

            // Stays true unless the formula or the colour assignment throws.
            bool bRet = true;
            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            Series pSeries = (Series)pChart.SeriesCollection(nSeriesIndex);

            try {
                // The formula is set first; if it throws, the colour is left unchanged.
                pSeries.FormulaR1C1 = sFormula;

                // ColorTranslator.ToOle packs the colour in the OLE order red + green * 256 + blue
                // * 65536, so pure red (255, 0, 0) becomes 255.
                pSeries.Border.Color = System.Drawing.ColorTranslator.ToOle(cr);

            } catch (System.Exception) {
                //ベースグラフが選択されていないのでエラーが発生するため、
                //エラーを無視して処理を進める
                bRet = false;
            } finally {

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            }

            return bRet;
        }



        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sRangeX">参照するシートと軸の値の範囲を指定する</param>
        ///<param name="sRangeY">参照するシートとプロットの値の範囲を指定する</param>
        public bool SetNewSeriesCollection(string sRangeX, string sRangeY) {
            // Delegates with colour index 0 for the new series' border.
            return SetNewSeriesCollection(sRangeX, sRangeY, 0);

        }



        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sheetName">実行が指定する場合は指定する</param>
        /// <param name="nXColS">Ｘ軸値開始列</param>
        /// <param name="nXRowS">Ｘ軸値開始行</param>
        /// <param name="nXColE">Ｘ軸値終了列</param>
        /// <param name="nXRowE">Ｘ軸値終了行</param>
        /// <param name="nYColS">Ｙ軸値開始列</param>
        /// <param name="nYRowS">Ｙ軸値開始行</param>
        /// <param name="nYColE">Ｙ軸値終了列</param>
        /// <param name="nYRowE">Ｙ軸値終了行</param>
        public bool SetNewSeriesCollection(string sheetName, int nXKeiretu, int nYKeiretu, int nXColS, int nXRowS, int nXColE, int nXRowE,
                                        int nYColS, int nYRowS, int nYColE, int nYRowE) {
            // Returns false without building any formula when no chart is selected.
            if (null == m_pChartObj) {
                return false;
            }

            // nXKeiretu is used as the row and nYKeiretu as the column of the single cell that
            // becomes the series name.
            string sXKeiretu = nXKeiretu.ToString();
            string sYKeiretu = this.getColumnName(nYKeiretu);

            // Each pair stores the row number as text and the column name from getColumnName, and
            // the pairs are recombined as $column$row in the formulas below.
            string sXColS = nXRowS.ToString();
            string sXRowS = this.getColumnName(nXColS);
            string sXColE = nXRowE.ToString();
            string sXRowE = this.getColumnName(nXColE);
            string sYColS = nYRowS.ToString();
            string sYRowS = this.getColumnName(nYColS);
            string sYColE = nYRowE.ToString();
            string sYRowE = this.getColumnName(nYColE);

            // If getColumnName(nYKeiretu) gives C and nXKeiretu is 1 on sheet Data, this becomes
            // ='Data'!$C$1; the sheet name is quoted so names with spaces still parse.
            string sFormula = "='" + sheetName + "'!$" + sYKeiretu + "$" + sXKeiretu;
            // Builds an absolute A1 range such as ='Data'!$A$2:$A$10 from the start and end cells
            // of the X values.
            string sRangeX = "='" + sheetName + "'!$" + sXRowS + "$" + sXColS + ":$" + sXRowE + "$" + sXColE;
            string sRangeY = "='" + sheetName + "'!$" + sYRowS + "$" + sYColS + ":$" + sYRowE + "$" + sYColE;

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();

            // NewSeries appends an empty series first, so the series exists even if the
            // assignments below fail.
            Series pSeries = pSC.NewSeries();
            try {
                // Values are assigned before XValues and Name; the first failure skips the rest.
                pSeries.Values = sRangeY;
                pSeries.XValues = sRangeX;
                pSeries.Name = sFormula;
            } catch (System.Exception) {
                //ベースグラフが選択されていないのでエラーが発生するため、
                //エラーを無視して処理を進める
            }


            // The method returns true even if an assignment failed, because the catch block does
            // not change the result.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);


            return true;
        }



        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sRangeX">参照するシートと軸の値の範囲を指定する</param>
        ///<param name="sRangeY">参照するシートとプロットの値の範囲を指定する</param>
        public bool SetNewSeriesCollection(string sRangeX, string sRangeY, int nColorIndex) {
            // Returns false when no chart is selected; otherwise any COM failure below escapes as
            // an exception, since there is no try block.
            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();

            // The new series is appended at the end of the collection and then given its X and Y
            // ranges.
            Series pSeries = pSC.NewSeries();
            pSeries.XValues = sRangeX;
            pSeries.Values = sRangeY;

            Border pBorder = pSeries.Border;
            // Sets the series border colour by palette index rather than by RGB value.
            pBorder.ColorIndex = nColorIndex;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pBorder);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);


            return true;
        }



        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sFormula">文字列関数を指定する</param>
        /// <param name="autoSetColor">EXCELで自動で色を設定するかどうか。
        /// falseでグラフ色設定、trueでEXCELで自動設定。</param>
        /// <param name="sereiesCr">グラフの色を指定</param>
        /// <param name="lineStyle">LineStyleを指定する</param>
        /// <param name="thinType">Thinnessを指定する</param>
        public bool SetNewSeriesCollection(string sFormula, System.Drawing.Color sereiesCr, bool autoSetColor, int lineStyle, int thinType) {
            // Returns false when no chart is selected.
            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();

            // NewSeries appends at the end, so pSC.Item(pSC.Count) in the lines below always
            // refers to the series just added.
            pSC.NewSeries();

            // The R1C1 formula gives the new series its name, X values and Y values in one
            // assignment.
            pSC.Item(pSC.Count).FormulaR1C1 = sFormula;

            // When autoSetColor is true the border colour is left to Excel; otherwise the colour
            // is mapped to a palette index through getExcelColorIndex.
            if (!autoSetColor) {
                pSC.Item(pSC.Count).Border.ColorIndex = getExcelColorIndex(sereiesCr);
            }

            // The integer lineStyle and thinType are mapped to Excel line style and weight values
            // by getLineStyle and getBorderWeight.
            pSC.Item(pSC.Count).Border.LineStyle = getLineStyle(lineStyle);
            pSC.Item(pSC.Count).Border.Weight = getBorderWeight(thinType);



            // Markers are turned off for the new series unless the whole chart is a stacked column
            // chart, so line series appear without point symbols.
            if (pChart.ChartType != XlChartType.xlColumnStacked) {
                pSC.Item(pSC.Count).MarkerStyle = XlMarkerStyle.xlMarkerStyleNone;
            }

            // Only the collection wrapper is released; the per-series wrappers obtained through
            // Item are not held in variables.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);

            return true;
        }



        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sFormula">文字列関数を指定する</param>
        /// <param name="autoSetColor">EXCELで自動で色を設定するかどうか。
        /// falseでグラフ色設定、trueでEXCELで自動設定。</param>
        /// <param name="sereiesCr">グラフの色を指定</param>
        /// <param name="lineStyle">LineStyleを指定する</param>
        /// <param name="thin">Thinnessを指定する</param>
        public bool SetNewSeriesCollectionBar
            (string sFormula, System.Drawing.Color sereiesCr, bool autoSetColor,
            int lineStyle, float thin) {
            // Returns false when no chart is selected.
            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();

            // The appended series is addressed afterwards as the last item, pSC.Item(pSC.Count).
            pSC.NewSeries();

            pSC.Item(pSC.Count).FormulaR1C1 = sFormula;

            if (!autoSetColor) {
                // For bars the fill (Interior) is coloured, not the border as in the line-series
                // method.
                pSC.Item(pSC.Count).Interior.ColorIndex = getExcelColorIndex(sereiesCr);
            }

            // Only this series becomes a stacked column, so a line chart can end up combining
            // lines and stacked bars.
            pSC.Item(pSC.Count).ChartType = XlChartType.xlColumnStacked;

            // The bar outline is made a visible single line whose weight is thin points.
            pSC.Item(pSC.Count).Format.Line.Style = Microsoft.Office.Core.MsoLineStyle.msoLineSingle;
            pSC.Item(pSC.Count).Format.Line.Weight= thin;
            pSC.Item(pSC.Count).Format.Line.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);

            return true;
        }






        /// <summary>
        /// グラフにデータを追加する
        /// </summary>
        /// <param name="sFormula">文字列関数を指定する</param>
        /// <param name="autoSetColor">EXCELで自動で色を設定するかどうか。
        /// falseでグラフ色設定、trueでEXCELで自動設定。</param>
        /// <param name="sereiesCr">グラフの色を指定</param>
        /// <param name="lineStyle">LineStyleを指定する</param>
        /// <param name="thin">Thinnessを指定する</param>
        public bool SetNewSeriesCollectionArea
            (string sFormula, System.Drawing.Color sereiesCr, bool autoSetColor,
            int lineStyle, float thin) {
            // Returns false when no chart is selected.
            if (null == m_pChartObj) {
                return false;
            }

            Chart pChart = m_pChartObj.Chart;
            SeriesCollection pSC = (SeriesCollection)pChart.SeriesCollection();

            pSC.NewSeries();

            // The R1C1 formula defines the new series before it is styled.
            pSC.Item(pSC.Count).FormulaR1C1 = sFormula;

            if (!autoSetColor) {
                pSC.Item(pSC.Count).Interior.ColorIndex = getExcelColorIndex(sereiesCr);
            }


            pSC.Item(pSC.Count).Format.Line.Style = Microsoft.Office.Core.MsoLineStyle.msoLineSingle;
            pSC.Item(pSC.Count).Format.Line.Weight = thin;
            // The area's outline is hidden, so its weight and style only matter if the line is
            // made visible later.
            pSC.Item(pSC.Count).Format.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;

            // Only this series is switched to stacked area, leaving the other series' chart types
            // unchanged.
            pSC.Item(pSC.Count).ChartType = XlChartType.xlAreaStacked;

            // Solid() switches the fill to a single colour before transparency is applied.
            pSC.Item(pSC.Count).Format.Fill.Solid();
            // Transparency 0.3 leaves the area 70 percent opaque so that series behind it remain
            // visible.
            pSC.Item(pSC.Count).Format.Fill.Transparency = 0.3f;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);

            return true;
        }



        /// <summary>
        /// Each row i of the five arrays describes one series: column 0 holds a row number and
        /// column 1 holds a column number, which must be a boxed int for the casts below.
        /// </summary>
        public bool SetNewMultiSeriesCollection(string sheetName, object[,] nKeiretu,
            object[,] oSX, object[,] oEX, object[,] oSData, object[,] oEData) {

            if (null == m_pChartObj) {
                return false;
            }

            bool res = true;

            // Reads the chart through m_pChartObj, so SetActiveChart must have run first.
            SeriesCollection pSC = (SeriesCollection)m_pChartObj.Chart.SeriesCollection();

            // The row count is the total element count divided by 2, which assumes every array has
            // exactly two columns; a 3 by 2 array gives 3 series.
            int n = nKeiretu.Length / 2;

            for (int i = 0; i < n; i++) {
                string sXKeiretu = nKeiretu[i, 0].ToString();
                // The name cell takes its row from nKeiretu[i, 0] and its column from
                // getColumnName of nKeiretu[i, 1].
                string sYKeiretu = this.getColumnName((int)nKeiretu[i, 1]);

                string colSX = oSX[i, 0].ToString();
                string rowSX = this.getColumnName((int)oSX[i, 1]);
                string colEX = oEX[i, 0].ToString();
                string rowEX = this.getColumnName((int)oEX[i, 1]);

                string colSD = oSData[i, 0].ToString();
                string rowSD = this.getColumnName((int)oSData[i, 1]);
                string colED = oEData[i, 0].ToString();
                string rowED = this.getColumnName((int)oEData[i, 1]);

                // A new series is appended for every row before its formula is built, so a failed
                // formula still leaves an empty series in the chart.
                Series pSeries = pSC.NewSeries();
                try {
                    // Ranges are written without a leading equals sign because they are embedded
                    // inside the SERIES formula below.
                    string strFormulaSD = "'" + sheetName + "'!$" + rowSD + "$" + colSD +
          ":$" + rowED + "$" + colED;
                    string strFormulaSX = "'" + sheetName + "'!$" + rowSX + "$" + colSX +
          ":$" + rowEX + "$" + colEX;
                    string strFormula = "'" + sheetName + "'!$" + sYKeiretu + "$" + sXKeiretu;

                    // Builds =SERIES(name, X range, Y range, 1), where the last argument is the
                    // plot order; for sheet Data this could read
                    // =SERIES('Data'!$B$1,'Data'!$A$2:$A$5,'Data'!$B$2:$B$5,1).
                    pSeries.Formula = "=SERIES(" + strFormula + "," + strFormulaSX + "," +
                      strFormulaSD + ",1)";

                } catch (System.Exception) {
                    // A failing row marks the result false, but the loop goes on to the remaining
                    // rows.
                    res = false;
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);
            }
            // The collection wrapper is released after all rows have been processed.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pSC);

            return res;

        }

        /// <summary>
        /// 凡例を削除する
        /// </summary>
        /// <returns></returns>
        public bool DeleteLegend() {

            // Becomes true only if the legend delete completes without an exception.
            bool retVal = false;

            if (null == m_pChartObj) {
                return false;
            }

            try {
#pragma warning disable 0618
                // Removes the whole legend box from the selected chart.
                m_pChartObj.Chart.Legend.Delete();
#pragma warning restore 0618
                retVal = true;

            } catch (System.Exception) {

                retVal = false;

            }

            return retVal;

        }

        /// <summary>
        /// 凡例リストの削除
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool DeleteLegendEntory(int index) {

            // Becomes true only if the legend entry is fetched and deleted without an exception.
            bool retVal = false;

            if (null == m_pChartObj) {
                return false;
            }

            LegendEntry pLegdEntry = null;
            try {
#pragma warning disable 0618
                // The index is 1-based and counts legend entries, which can differ from series
                // positions once entries have been deleted.
                pLegdEntry = (LegendEntry)m_pChartObj.Chart.Legend.LegendEntries(index);
#pragma warning restore 0618
                pLegdEntry.Delete();
                retVal = true;

            } catch (System.Exception) {

                retVal = false;

            } finally {

                // The entry is released only if it was obtained, so a failure inside LegendEntries
                // does not try to release a null reference.
                if (pLegdEntry != null) {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pLegdEntry);
                }

            }

            return retVal;

        }

        /// <summary>
        /// 凡例リストの削除
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public bool DeleteLegendEntory(string sName) {

            // Becomes true once an entry whose series name matches has been deleted.
            bool retVal = false;

            if (null == m_pChartObj) {
                return false;
            }

            LegendEntry pLegdEntry = null;
            try {

                // The series count is re-read on every pass through GetChartSeriesNum; indices are
                // 1-based.
                for (int i = 1; i <= GetChartSeriesNum(); i++) {

                    Series pSeries = (Series)m_pChartObj.Chart.SeriesCollection(i);
                    // The name comparison is exact; only the first series with the matching name
                    // is affected.
                    if (pSeries.Name == sName) {
#pragma warning disable 0618
                        // Assumes that legend entry i belongs to series i, so the entry at the
                        // same position as the matching series is deleted.
                        pLegdEntry = (LegendEntry)m_pChartObj.Chart.Legend.LegendEntries(i);
#pragma warning restore 0618
                        pLegdEntry.Delete();
                        retVal = true;
                    }

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pSeries);

                    // The loop stops right after the first successful delete, once that series
                    // wrapper has been released.
                    if (retVal) {
                        break;
                    }

                }


            } catch (System.Exception) {
                // Any COM failure during the search or the delete makes the result false.
                retVal = false;

            } finally {

                if (pLegdEntry != null) {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pLegdEntry);
                }

            }

            return retVal;


        }


        /// <summary>
        /// 凡例の高さを設定
        /// </summary>
        /// <returns></returns>
        public bool SetLegendHeight() {

            // Becomes true only if the height is set without an exception.
            bool retVal = false;

            if (null == m_pChartObj) {
                return false;
            }


            try {

                // Height grows with the number of series in the chart selected through
                // m_pChartObj.
                int seriesNum = GetChartSeriesNum();

#pragma warning disable 0618
                // Allows 15 points per series, so a chart with 4 series gets a 60-point legend and
                // one with no series gets a height of 0.
                m_pChartObj.Chart.Legend.Height = (seriesNum * 15);
#pragma warning restore 0618

                retVal = true;

            } catch (System.Exception) {

                retVal = false;

            }

            return retVal;

        }

    }
}
