/*
 * Writes values, copies and pastes ranges, and sets text, phonetic guides, fonts, colors,
 * alignment, formulas, hyperlinks and list validation on Excel cells through COM interop. Most
 * methods work on the active sheet of m_pBook. The hyperlink methods and SelectionCopyPasteRange
 * use m_pSheet, and a few overloads act on m_pSelectRange, so which sheet changes depends on which
 * of these fields is set. Many column-and-row overloads turn their numbers into an address with
 * getCellAddressName and forward to the string-address overload, which does the COM work.
 * SelectionPaste and SelectionRangePaste paste whatever SelectionCopy last put on the clipboard,
 * so the copy call has to come first.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
namespace ExcelIO
{
    public partial class ExcelIO
    {
        /// <sumamry<
        /// @brief<범위내 데이터를 입력 하는 함수<
        /// @param<nStartCol<시작열<
        /// @param<nStartRow<시작행<
        /// @param<nEndCol<종료열<
        /// @param<nEndRow<종료행<
        /// @param<aObject<데이터<
        /// @return<성공 여부<
        public bool SetRangeValue(int nStartCol, int nStartRow, int nEndCol, int nEndRow, object[,] aObject)
        {
            // All four corners must be 1 or more and the array must exist; a zero or negative
            // index, or a null array, returns false before any COM call is made.
            if (nStartCol <= 0 || nStartRow <= 0 || nEndCol <= 0 || nEndRow <= 0 || aObject == null)
            {
                return false;
            }

            
            // The two corner addresses bound the target rectangle, and get_Range with a start and
            // an end address covers every cell between them.
            string szStartAddress = getCellAddressName(nStartCol, nStartRow);
            string szEndAddress = getCellAddressName(nEndCol, nEndRow);

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            Excel.Range range = pWorksheet.get_Range(szStartAddress, szEndAddress); //범위지정.

            Excel.Range pCells = range.Cells;
            // The whole 2-D array is written in a single set_Value call, one round trip to Excel
            // rather than one per cell. Array rows map to sheet rows and array columns to sheet
            // columns, so for rows 2 to 4 and columns 1 to 3 the array should be sized [3,3].
            range.set_Value(OFFICE_2002_NO, aObject);

            // Releasing each runtime callable wrapper drops this code's hold on the Excel object.
            // References left unreleased can keep the Excel process running after the workbook is
            // closed.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCells);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

            return true;
        }

        /// <sumamry<
        /// @brief<범위내 데이터를 복사하는 함수<
        /// @param<nColFrom<시작열<
        /// @param<nColTo<종료열<
        /// @param<nRowFrom<시작행<
        /// @param<nRowTo<종료행<
        /// @return<성공 여부<
        public bool SelectionCopy(int nColFrom, int nColTo, int nRowFrom, int nRowTo)
        {
            // Unlike SetRangeValue, this check also refuses when no workbook is loaded. Note the
            // argument order: both columns come first, then both rows.
            if (m_pBook == null || nColFrom < 1 || nColTo < 1 || nRowFrom < 1 || nRowTo < 1)
            {
                return false;
            }

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            string orgCell = getCellAddressName(nColFrom, nRowFrom);        //시작셀 주소 지정.
            string endCell = getCellAddressName(nColTo, nRowTo);            //끝 셀 주소 지정.

            Excel.Range pRange = pWorksheet.get_Range(orgCell, endCell);
            // Copy with a missing destination puts the range on the clipboard instead of writing
            // it anywhere. SelectionPaste or SelectionRangePaste then places it.
            pRange.Copy(System.Type.Missing);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

            return true;
        }

        /// <sumamry<
        /// @brief<범위 입력 함수<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @return<성공 여부<
        public bool SelectionPaste(int nRow, int nCol)
        {
            // Arguments arrive as row then column, the reverse of the order getCellAddressName
            // takes below.
            if (m_pBook == null || nCol < 1 || nRow < 1)
            {
                return false;
            }

            string szAddress = getCellAddressName(nCol, nRow);

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            Excel.Range pRange = pWorksheet.get_Range(szAddress);
            // Worksheet.Paste with no destination pastes at the current selection. Selecting this
            // cell first decides where the top-left corner of the copied block lands.
            pRange.Select();

            pWorksheet.Paste(System.Type.Missing, System.Type.Missing);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

            return true;
        }

        public bool SelectionRangePaste(int nStartRow, int nStartCol, int nEndRow, int nEndCol)
        {
            if (m_pBook == null || nStartCol < 1 || nStartRow < 1 || nEndRow < 1 || nEndCol < 1)
            {
                return false;
            }

            // Joining the two corner addresses with ":" gives one range address string. Passing it
            // to get_Range covers the same rectangle as the two-argument form used elsewhere.
            string szAddress = getCellAddressName(nStartCol, nStartRow) + ":" + getCellAddressName(nEndCol, nEndRow);

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            Excel.Range pRange = pWorksheet.get_Range(szAddress);
            pRange.Select();

            pWorksheet.Paste(System.Type.Missing, System.Type.Missing);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

            return true;
        }

        public bool SelectionCopyPasteRange(string sCopyRange, string sPasteRange)
        {
            // This method uses m_pSheet, not the workbook's active sheet. Both ranges are given as
            // address strings, for example "A1:B3".
            if (m_pSheet == null)
            {
                return false;
            }

            Excel.Range pCopyRange = m_pSheet.get_Range(sCopyRange);
            Excel.Range pPasteRange = m_pSheet.get_Range(sPasteRange);
            bool bRet = true;
            try
            {
                // Copy with a destination writes straight into pPasteRange, without the separate
                // paste step the Selection methods need. An exception from Excel here is turned
                // into a false return.
                pCopyRange.Copy(pPasteRange);
            }
            catch (Exception e)
            {
                bRet = false;
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pPasteRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCopyRange);
            return bRet;
        }

        /// <sumamry<
        /// @brief<범위내 데이터 변경 함수<
        /// @param<nColFrom<시작열<
        /// @param<nColTo<종료열<
        /// @param<nRowFrom<시작행<
        /// @param<nRowTo<종료행<
        /// @param<sFrom<찾을 문자열<
        /// @param<sTo<바꿀 문자열<
        public void SetReplace(int nColFrom, int nColTo, int nRowFrom, int nRowTo, string sFrom, string sTo)
        {
            // A missing workbook returns silently. The indices are not range-checked, unlike
            // SetRangeValue.
            if (m_pBook == null)
            {
                return;
            }

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            
            string szStartAddress = getCellAddressName(nColFrom, nRowFrom);
            string szEndAddress = getCellAddressName(nColTo, nRowTo);

            Excel.Range range = pWorksheet.get_Range(szStartAddress, szEndAddress); //범위지정.

            // Range.Replace receives positional arguments for LookAt, SearchOrder, MatchCase,
            // MatchByte, SearchFormat and ReplaceFormat. A null sTo becomes "", so matches of
            // sFrom are deleted. For example, sFrom "x" with sTo null removes every "x" in the
            // range.
            range.Replace(sFrom, sTo ?? "", 2, 1, false, false, false, false);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <sumamry<
        /// @brief<셀안의 데이터 + 후리가나 입력 함수 입력함수<
        /// @param<nCol<열<
        /// @param<nRow<행<
        /// @param<sValue<셀안의 데이타<
        /// @param<sPhonetic<후리가나<
        public void SetPhonetic(int nCol, int nRow , string sValue, string sPhonetic)
        {
            // Converts the column and row to an address and defers to the string overload, which
            // holds all the error handling.
            SetPhonetic(getCellAddressName(nCol, nRow), sValue, sPhonetic);
        }

        public void SetPhonetic(string sCell , string sValue , string sPhonetic)
        {
            // Any exception in this method is swallowed, including one from a null m_pBook or a
            // bad address, so the caller gets no signal that nothing was written.
            try
            {
                Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
                // sCell is used as both corners, so the range is the single cell named by sCell.
                Excel.Range range = pWorksheet.get_Range(sCell, sCell);
                if (range != null)
                {
                    // range[1, 1] is the first cell of the range. The value is written before any
                    // phonetic step, so it stays even if that step fails.
                    range[1, 1] = sValue;
                    // An empty string skips the phonetic guide and leaves only the value in the
                    // cell.
                    if (sPhonetic != "")
                    {
                        // This inner try keeps a failure in the phonetic calls from skipping the
                        // COM releases below.
                        try
                        {
                            // Phonetics.Add takes a start position, a length and the guide text,
                            // here starting at character 1 with length 2. The next lines then make
                            // the guide visible and set its character type and alignment.
                            range.Phonetics.Add(1, 2, sPhonetic);
                            range.Phonetic.Visible = true;
                            range.Phonetic.CharacterType = 2;
                            range.Phonetic.Alignment = 2;
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <sumamry<
        /// @brief<셀폰트 크기 설정 함수<
        /// @param<nCol<열<
        /// @param<nRow<행<
        /// @param<nSize<폰트 사이즈<
        public void SetCellFontSize(string sCell, int nSize)
        {
            // Works on the active sheet. If sCell names a block such as "A1:C3", every cell in it
            // gets the size.
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell);
            
            // Keeping the Font in its own variable is what allows it to be released below along
            // with the range and sheet.
            Excel.Font range1 = range.Font;
            range1.Size = nSize;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range1);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        public void SetCellFontSize(int nCol , int nRow , int nSize)
        {
            string sCell = getCellAddressName(nCol, nRow);
            SetCellFontSize(sCell, nSize);
        }

        /// <summset:
        ///폰트색을 설정한다
        /// @param:<cr:설정할 색<
        public void SetCellFontColor(string sCell, System.Drawing.Color cr)
        {
            // Converts the color to an Excel palette index through getExcelColorIndex. The result
            // is stored as ColorIndex, not as an RGB value.
            SetCellFontColor(sCell, getExcelColorIndex(cr));
        }
        /// <summset:
        ///폰트색을 설정한다
        /// @param:<sCell:설정할 셀<
        /// @param:<iColor<폰트색 인덱스(1ㅡ56)
        public void SetCellFontColor(string sCell, int iColor)
        {
            // Every other SetCellFontColor overload except the selection overload ends in this
            // method, which does the COM work.
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            Excel.Range pRange = pWorksheet.get_Range(sCell);

            Excel.Font pFont = pRange.Font;

            // ColorIndex refers to an entry in the workbook's color palette, so the value is a
            // palette position and not a color code.
            pFont.ColorIndex = iColor;
            
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pFont);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        ///폰트색을 설정한다
        /// @param:<nRow<행<
        /// @param:<nCol<열<
        /// @param:<cr<폰트색 설정<
        public void SetCellFontColor(int nCol, int nRow, System.Drawing.Color cr)
        {
            SetCellFontColor(nCol, nRow, getExcelColorIndex(cr));
        }

        /// <summset:
        ///폰트색을 설정한다
        /// @param:<nCol<열<
        /// @param:<nRow<행<
        /// @param:<iColor<폰트색 인덱스(1ㅡ56)
        public void SetCellFontColor(int nCol, int nRow , int iColor)
        {
            string szAddress = getCellAddressName(nCol, nRow);

            SetCellFontColor(szAddress, iColor);
        }

        /// <summset:
        ///셀폰트색을 설정한다
        /// @param:<cr:설정할 색<
        public void SetCellFontColor(System.Drawing.Color cr)
        {
            // Acts on the range stored in m_pSelectRange. If no range is stored, the method
            // returns without any change.
            if (m_pSelectRange == null)
            {
                return;
            }

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            // The font is taken from the stored range itself, so the change applies to every cell
            // that range covers.
            Excel.Font pFont = m_pSelectRange.Font;
            pFont.ColorIndex = getExcelColorIndex(cr);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pFont);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        ///백그라운드색을 설정한다
        /// @param:<cr:설정할 색<
        public void SetCellBackColor(string sCell, System.Drawing.Color cr)
        {
            SetCellBackColor(sCell, getExcelColorIndex(cr));
        }
        /// <summset:
        ///백그라운드색을 설정한다
        /// @param:<sCell<설정할 썔<
        /// @param:<iColor<폰트색 인덱스(1ㅡ56)
        public void SetCellBackColor(string sCell, int iColor)
        {
            // Same pattern as SetCellFontColor, but it sets the cell fill through Interior instead
            // of the text color.
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            Excel.Range range = pWorksheet.get_Range(sCell);

            Excel.Interior aInterior = range.Interior;
            aInterior.ColorIndex = iColor;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(aInterior);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        ///백그라운드색을 설정한다
        /// @param:<nRow<행<
        /// @param:<nCol<열<
        /// @param:<cr<폰트색<
        public void SetCellBackColor(int nCol, int nRow, System.Drawing.Color cr)
        {
            SetCellBackColor(nCol, nRow, getExcelColorIndex(cr));
        }
        /// <summset:
        ///백그라운드색을 설정한다
        /// @param:<nCol<열<
        /// @param:<nRow<행<
        /// @param:<iColor<폰트색 인덱스(1ㅡ56)
        public void SetCellBackColor(int nCol, int nRow, int iColor)
        {
            string szAddress = getCellAddressName(nCol, nRow);

            SetCellBackColor(szAddress, iColor);
        }

        /// <summset:
        ///셀 백그라운 색을 설정한다
        /// @param:<nCol<열<
        /// @param:<nRow<행<
        /// @param:<cr<색<
        public void SetCellBackColor(int nColFrom, int nColTo, int nRowFrom, int nRowTo, System.Drawing.Color cr)
        {
            // The rectangle between the two corners is filled in one call. No bounds check is
            // made, so invalid indices surface as errors from getCellAddressName or Excel.
            string szStartAddress = getCellAddressName(nColFrom, nRowFrom);
            string szEndAddress = getCellAddressName(nColTo, nRowTo);

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range pRange = pWorksheet.get_Range(szStartAddress, szEndAddress);

            Excel.Interior pInterior = pRange.Interior;
            pInterior.ColorIndex = getExcelColorIndex(cr);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterior);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        ///셀 백그라운드 색 설정
        /// @param:<iColor<색<
        public void SetCellBackColor(int iColor)
        {
            // Needs m_pSelectRange to be set beforehand. A null range returns silently, without
            // any error.
            if (m_pSelectRange == null)
            {
                return;
            }

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Interior pInterior = m_pSelectRange.Interior;

            pInterior.ColorIndex = iColor;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterior);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        ///셀 백그라운드 색 설정
        /// @param:<cr<설정할 색<
        public void SetCellBackColor(System.Drawing.Color cr)
        {
            SetCellBackColor(getExcelColorIndex(cr));
        }

        /// <sumamry<
        /// @brief<폰트 설정<
        /// @param<oFont<폰트 객체<
        /// @param<sFontName<폰트 네임<
        /// @param<sFontStyle<폰트 스타일<
        /// @param<nFontSize<폰트 사이즈<
        /// @param<bStrikethrough<취소선<
        /// @param<nScript<스크립트<
        /// @param<nUnderline<언드라인<
        /// @param<cr<폰트 색<
        private void _changeFont(Excel.Font oFont, string sFontName, string sFontStyle, int nFontSize, bool bStrikethrough,
                                int nScript, int nUnderline, System.Drawing.Color cr)
        {
            // Every listed attribute is overwritten, so callers must pass the full set even when
            // they only want to change one.
            oFont.Name = sFontName;
            oFont.FontStyle = sFontStyle;
            oFont.Size = nFontSize;
            oFont.Strikethrough = bStrikethrough ? true : false;
            // nScript selects the vertical position. 1 gives superscript only, 2 gives subscript
            // only, and any other value, such as 0, clears both flags.
            oFont.Superscript = nScript == 1 ? true : false;
            oFont.Subscript = nScript == 2 ? true : false;
            // nUnderline is passed straight through as Excel's underline style value.
            oFont.Underline = nUnderline;
            // The color goes through the same palette-index conversion as SetCellFontColor.
            oFont.ColorIndex = getExcelColorIndex(cr);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<sCell<폰트 객체<
        /// @param<sFontName<폰트 네임<
        /// @param<sFontStyle<폰트 스타일<
        /// @param<nFontSize<폰트 사이즈<
        /// @param<bStrikethrough<취소선<
        /// @param<nScript<스크립트<
        /// @param<nUnderline<언드라인<
        /// @param<cr<폰트 색<
        public void SetCellFont(string sCell, string sFontName, string sFontStyle, int nFontSize, bool bStrikethrough,
                               int nScript, int nUnderline, System.Drawing.Color cr)
        {
            // sCell serves as both corners, so the whole block it names is reformatted.
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell, sCell);

            if (range != null)
            {
                // The range's Font object is handed directly to _changeFont, which applies all the
                // attributes to it.
                _changeFont(range.Font, sFontName, sFontStyle, nFontSize, bStrikethrough, nScript, nUnderline, cr);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }
        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<nCol<열<
        /// @param<nRow<행<
        /// @param<sFontName<폰트 네임<
        /// @param<sFontStyle<폰트 스타일<
        /// @param<nFontSize<폰트 사이즈<
        /// @param<bStrikethrough<취소선<
        /// @param<nScript<스크립트<
        /// @param<nUnderline<언드라인<
        /// @param<cr<폰트 색<
        public void SetCellFont(int nCol, int nRow, string sFontName, string sFontStyle, int nFontSize, bool bStrikethrough,
                               int nScript, int nUnderline, System.Drawing.Color cr)
        {
            string szAddress = getCellAddressName(nCol, nRow);
            SetCellFont(szAddress, sFontName, sFontStyle, nFontSize, bStrikethrough, nScript, nUnderline, cr);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<sCell<폰트 객체<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        /// @param<sFontName<폰트 네임<
        /// @param<sFontStyle<폰트 스타일<
        /// @param<nFontSize<폰트 사이즈<
        /// @param<bStrikethrough<취소선<
        /// @param<nScript<스크립트<
        /// @param<nUnderline<언드라인<
        /// @param<cr<폰트 색<
        public void SetCellPartFont(string sCell, int nStrCharNo, int nCharNum, string sFontName, string sFontStyle, int nFontSize, bool bStrikethrough,
                                   int nScript, int nUnderline, System.Drawing.Color cr)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell, sCell);

            if (range != null)
            {
                // get_Characters takes a 1-based start and a count. For example, nStrCharNo 3 with
                // nCharNum 2 selects the third and fourth characters of the cell text.
                Excel.Characters pCharacters = range.get_Characters(nStrCharNo, nCharNum);
                if (pCharacters == null)
                    return;

                // Changing this Font affects only the selected characters, which lets one cell mix
                // different styles.
                Excel.Font aFont = pCharacters.Font;

                _changeFont(aFont, sFontName, sFontStyle, nFontSize, bStrikethrough, nScript, nUnderline, cr);

                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharacters);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(aFont);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        /// @param<sFontName<폰트 네임<
        /// @param<sFontStyle<폰트 스타일<
        /// @param<nFontSize<폰트 사이즈<
        /// @param<bStrikethrough<취소선<
        /// @param<nScript<스크립트<
        /// @param<nUnderline<언드라인<
        /// @param<cr<폰트 색<
        public void SetCellPartFont(int nCol, int nRow, int nStrCharNo, int nCharNum, string sFontName, string sFontStyle, int nFontSize, bool bStrikethrough,
                               int nScript, int nUnderline, System.Drawing.Color cr)
        {
            string szAddress = getCellAddressName(nCol, nRow);
            SetCellPartFont(szAddress, nStrCharNo, nCharNum, sFontName, sFontStyle, nFontSize, bStrikethrough, nScript, nUnderline, cr);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<sCell<폰트 객체<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        public void SetCellPartSuperScript(string sCell, int nStrCharNo, int nCharNum)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell, sCell);

            if (range != null)
            {
                Excel.Characters pCharacters = range.get_Characters(nStrCharNo, nCharNum);
                if (pCharacters == null)
                    return;

                Excel.Font aFont = pCharacters.Font;
                // Only the superscript flag is set here. The other attributes of these characters
                // stay as they were, unlike in SetCellPartFont.
                aFont.Superscript =true;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharacters);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(aFont);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        public void SetCellPartSuperScript(int nCol, int nRow, int nStrCharNo, int nCharNum)
        {
            string szAddress = getCellAddressName(nCol, nRow);
            SetCellPartSuperScript(szAddress, nStrCharNo, nCharNum);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<sCell<폰트 객체<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        public void SetCellPartSubScript(string sCell, int nStrCharNo, int nCharNum)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell, sCell);

            if (range != null)
            {
                Excel.Characters pCharacters = range.get_Characters(nStrCharNo, nCharNum);
                if (pCharacters == null)
                    return;

                Excel.Font aFont = pCharacters.Font;
                // Only the subscript flag is set, and the rest of the characters' formatting is
                // left unchanged.
                aFont.Subscript = true;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(aFont);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCharacters);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <sumamry<
        /// @brief<셀 폰트 설정<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @param<nStrCharNo<>글자 시작 번호<
        /// @param<nCharNum<>글자 수<
        public void SetCellPartSubScript(int nCol, int nRow, int nStrCharNo, int nCharNum)
        {
            string szAddress = getCellAddressName(nCol, nRow);
            SetCellPartSubScript(szAddress, nStrCharNo, nCharNum);
        }

        /// <summset:
        /// @brief<이탤릭기울임 글꼴 설정<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @param<bItalic<이탤릭기울임 글꼴 사용-true<db설정하지 않은 경우는 false<
        /// @param<bBold<진하게 설정 여부<
        /// @param<bUnderLine<밑줄 설정 여부
        public void SetCellFontStyle(int nCol, int nRow, bool bItalic, bool bBold, bool bUnderLine)
        {
            // Forwards to the string overload with the cell address built from the column and row.
            SetCellFontStyle(getCellAddressName(nCol, nRow), bItalic, bBold, bUnderLine);
        }

        /// <summset:
        /// @brief<이탤릭기울임 글꼴 설정<
        /// @param<sCell<셀<
        /// @param<bItalic<이탤릭기울임 글꼴 사용-true<이탤릭체를 사용하지 않은 경우는 false<
        /// @param<bBold<진하게 설정 여부<
        /// @param<bUnderLine<밑줄 설정 여부
        public void SetCellFontStyle(string sCell, bool bItalic, bool bBold, bool bUnderLine)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range range = pWorksheet.get_Range(sCell);

            if (range != null)
            {
                // All three flags are always written, so passing false turns off a style the cell
                // already had.
                range.Font.Italic = bItalic;
                range.Font.Bold = bBold;
                range.Font.Underline = bUnderLine;
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <summset:
        /// @brief<이탤릭기울임 글꼴 설정<
        /// @param<bItalic<이탤릭기울임 글꼴 사용-true<이탤릭체를 사용하지 않은 경우는 false<
        /// @param<bBold<진하게 설정 여부<
        /// @param<bUnderLine<밑줄 설정 여부
        public void SetCellFontStyle(bool bItalic , bool bBold , bool bUnderLine)
        {
            if (m_pSelectRange == null)
            {
                return;
            }

            // Applies to the stored range; returns above without change if no range has been
            // stored.
            m_pSelectRange.Font.Italic = bItalic;
            m_pSelectRange.Font.Bold = bBold;
            m_pSelectRange.Font.Underline = bUnderLine;
        }

        /// <sumamry<
        /// @brief<가로 정렬방식<
        /// @param<nCol<열<
        /// @param<nRow<행<
        /// @param<nAlign<가로 정렬방식 0-가로기본, 4 --(-4131), 5 --(-4108), 6 --(-4152)<
        public void SetCellHorizontalAlignment(int nCol, int nRow, int nAlign)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            string szAddress = getCellAddressName(nCol, nRow);

            Excel.Range pRange = pWorksheet.get_Range(szAddress);
            
            // nAlign is a small code, not an Excel constant. 0 maps to general, 4 to left, 5 to
            // centre and 6 to right. Any other value leaves the current alignment untouched. For
            // example, nAlign 5 centres the text.
            switch (nAlign)
            {
                case 0://xlGeneral
                    pRange.HorizontalAlignment = Excel.Constants.xlGeneral;
                    break;
                case 4://xlLeft
                    pRange.HorizontalAlignment = Excel.Constants.xlLeft;
                    break;
                case 5://xlCenter
                    pRange.HorizontalAlignment = Excel.Constants.xlCenter;
                    break;
                case 6://xlRight
                    pRange.HorizontalAlignment = Excel.Constants.xlRight;
                    break;
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        /// <sumamry<
        /// @brief<세로방식<
        /// @param<nCol<열<
        /// @param<nRow<행<
        /// @param<nAlign<세로방식 0-기본, 4-Excel.Constants.xlTop, 5-Excel.Constants.xlCenter, 6-Excel.Constants.xlBottom<
        public void SetCellVerticalAlignment(int nCol, int nRow, int nAlign)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            string szAddress = getCellAddressName(nCol, nRow);

            Excel.Range pRange = pWorksheet.get_Range(szAddress);

            // Codes 0 and 6 both give bottom alignment, so 0 acts as the default. 4 gives top, 5
            // gives centre, and other values change nothing.
            switch (nAlign)
            {
                case 0://xlBottom(기본)
                    pRange.VerticalAlignment = Excel.Constants.xlBottom;
                    break;
                case 4://xlTop
                    pRange.VerticalAlignment = (Excel.Constants.xlTop);
                    break;
                case 5://xlCenter
                    pRange.VerticalAlignment = (Excel.Constants.xlCenter);
                    break;
                case 6://xlBottom
                    pRange.VerticalAlignment = (Excel.Constants.xlBottom);
                    break;
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        public void SetFormula(int iRow, int iCol, string szFormula)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            // The row argument comes first in this method, but GetRangeAddress gets the column
            // twice and then the row twice, giving a one-cell address.
            string szCell = GetRangeAddress(iCol, iCol, iRow, iRow);

            Excel.Range pCell = pWorksheet.get_Range(szCell, Type.Missing);
            
            // The string goes to Excel's Formula property. Text that starts with "=" becomes a
            // formula, and other text is stored as a constant.
            pCell.Formula = szFormula;

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCell);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);            
        }

        /// <sumamry<
        /// @brief<셀의 공식 얻기<
        /// @param<nRow<행<
        /// @param<nCol<열<
        /// @return< - <
        public string GetFormula(int iRow, int iCol)
        {
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)

            string szCell = GetRangeAddress(iCol, iCol, iRow, iRow);

            Excel.Range pCell = pWorksheet.get_Range(szCell, Type.Missing);

            // Convert.ToString turns the returned object into a string, and a null result becomes
            // "". For a cell holding a plain value, Formula returns that value rather than a
            // formula.
            string sFormula = Convert.ToString(pCell.Formula);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pCell);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

            return sFormula;
        }

        /// <summset:
        /// @brief<하이퍼 링크를 추가한다.<
        /// @param<Cell orgCell<하이퍼 링크를 넣을 Cell<
        /// @param<String link<
        /// @return< - <
        public void AddHyperLink(string orgCell, string link)
        {
            // The hyperlink methods work on m_pSheet rather than the workbook's active sheet. Here
            // the link is external, given as the Address argument.
            Excel.Range pRange = m_pSheet.get_Range(orgCell, Type.Missing);
            pRange.Select();
            // Hyperlinks.Add takes the anchor, address, sub-address, screen tip and display text.
            // The Missing arguments are left out.
            m_pSheet.Hyperlinks.Add(pRange, link, Type.Missing, Type.Missing,Type.Missing);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
        }

        public void AddHyperLink(int nCol, int nRow, string link)
        {
            AddHyperLink(getCellAddressName(nCol, nRow), link);
        }

        public void AddHyperLink(string orgCell, string sheetName, string cellRange)
        {
            AddHyperLink(orgCell, sheetName, cellRange, null);
        }

        public void AddHyperLink(int nCol, int nRow, string sheetName, string cellRange)
        {
            AddHyperLink(getCellAddressName(nCol, nRow), sheetName, cellRange, null);
        }

        public void AddHyperLink(string orgCell, string sheetName, string cellRange, string screenTip)
        {
            Excel.Range pRange = m_pSheet.get_Range(orgCell, Type.Missing);
            pRange.Select();

            // The sheet name is wrapped in single quotes so that names containing spaces still
            // parse. For example, "Sales 2" and "B4" give "'Sales 2'!B4".
            string subAddress = string.Format("'{0}'!{1}", sheetName, cellRange);

            // An empty Address together with a SubAddress makes a link inside the workbook. A null
            // screenTip is sent as Missing, so no tip is set.
            m_pSheet.Hyperlinks.Add(pRange, "", subAddress, screenTip == null ? Type.Missing : screenTip, Type.Missing);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
        }

        public void AddHyperLink(int nCol, int nRow, string sheetName, string cellRange, string screenTip)
        {
            AddHyperLink(getCellAddressName(nCol, nRow), sheetName, cellRange, screenTip);
        }

        /// <summset:
        /// @summary<하이퍼 링크를 추가한다.<
        /// @param<Cell orgCell<하이퍼 링크를 넣을 Cell<
        /// @return< - <
        public void AddHyperLink(string orgCell, string sheetName, string cellRange, string screenTip, string textDisplay)
        {
            Excel.Range pRange = m_pSheet.get_Range(orgCell, Type.Missing);
            pRange.Select();

            string subAddress = string.Format("'{0}'!{1}", sheetName, cellRange);

            // Same as the four-string overload, but textDisplay is also passed, setting the text
            // shown in the linked cell.
            m_pSheet.Hyperlinks.Add(pRange, "", subAddress, screenTip == null ? Type.Missing : screenTip, textDisplay);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
        }

        public void AddHyperLink(int nCol, int nRow, string sheetName, string cellRange, string screenTip, string textDisplay)
        {
            AddHyperLink(getCellAddressName(nCol, nRow), sheetName, cellRange, screenTip, textDisplay);
        }
        /// <summset:
        /// @brief<검증 리스트를 추가 한다.<
        /// @param<sCell< 어노테이션을 추가할 셀<
        /// @param<sRange< 등록할 리스트목록 <
        public void SetValidation(string sCell, int nType, string sRange)
        {
            // nType is accepted but every call creates a list validation on the active sheet.
            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range pRange = pWorksheet.get_Range(sCell, Type.Missing);

            Excel.Validation pValidation = pRange.Validation;

            // The "=" prefix makes the list source a reference or formula. For example,
            // "Lists!A1:A5" becomes "=Lists!A1:A5".
            sRange = "=" + sRange;

            try
            {
                // Existing validation is deleted first because a cell holds only one validation
                // and Add fails when one is present. Errors are swallowed, so if Add fails the
                // cell is left with no validation.
                pValidation.Delete();
                pValidation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, sRange, Type.Missing);
            }
            catch (Exception e)
            {
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pValidation);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }

        public void SetListValidation(bool bShowError ,int nAlertStyle,string szErrorTitle,string szErrorMessage, string sRange)
        {
            if (m_pSelectRange == null)
            {
                return;
            }

            Excel.Validation pValisation = m_pSelectRange.Validation;

            string szTemp = "=" + sRange;
            // The integer is cast to XlDVAlertStyle without checking, so callers must pass one of
            // that enum's numeric values.
            Excel.XlDVAlertStyle nActStyle = (Excel.XlDVAlertStyle)nAlertStyle;

            try
            {
                pValisation.Delete();
                pValisation.Add(Excel.XlDVType.xlValidateList, nActStyle, Excel.XlFormatConditionOperator.xlBetween, szTemp, Type.Missing);

                // The error settings are written after Add because they belong to the validation
                // that Add has just created.
                pValisation.ShowError = bShowError;
                pValisation.ErrorMessage = szErrorMessage;
                pValisation.ErrorTitle = szErrorTitle;
            }
            catch (Exception e)
            {
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pValisation);
        }

        /// <summset:
        /// @brief<검증 리스트를 추가 한다.<
        /// @param<nCol< 어노테이션을 추가할 셀의 열<
        /// @param<nRow< 어노테이션을 추가할 셀의 행 <
        /// @param<sRange< 등록할 리스트목록 <
        public void SetListValidation(int nCol, int nRow, bool bShowError, int nAlertStyle, string szErrorTitle, string szErrorMessage, string sRange)
        {
            // Same steps as the selection overload, but for one cell of the active sheet,
            // addressed by its column and row.
            string sCell = getCellAddressName(nCol, nRow);

            Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;//워크 시트 지정(인덱스)
            Excel.Range pRange = pWorksheet.get_Range(sCell, Type.Missing);

            Excel.Validation pValidation = pRange.Validation;

            sRange = "=" + sRange;

            Excel.XlDVAlertStyle eStyle = (Excel.XlDVAlertStyle)nAlertStyle;

            try
            {
                
                    // Delete runs before Add for the same reason as in SetValidation. Any failure
                    // leaves the cell unchanged or without validation, and no error is reported.
                    pValidation.Delete();
                    pValidation.Add(Excel.XlDVType.xlValidateList, eStyle, Excel.XlFormatConditionOperator.xlBetween, sRange, Type.Missing);

                    pValidation.ShowError = bShowError;
                    pValidation.ErrorMessage = szErrorMessage;
                    pValidation.ErrorTitle = szErrorTitle;
            }
            catch (Exception e)
            {
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(pValidation);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
        }
    }
}
