#define LOG

#region using

using System;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.IO;

#endregion

namespace ExcelIO
{
    public partial class ExcelIO
	{
		#region declare
		//----------------------------------------------------
		//
		//	declare
		//
		//----------------------------------------------------

		#region public member

		//-------------------------
		//
		//	public member
		//
		//-------------------------
		
		#region define
		public enum ESheetType
		{
			eSheetType_Normal = 0,	//! chartを被うsheet
			eSheetType_Chart,		//! chartsheet
		}
	
		public enum EScript
		{
			eScript_None = 0,		//! 標準
			eScript_Super,			//! 上付き文字
			eScript_Sub,			//! 下付き文字
		}
		public enum EUnderline
		{
			eUnderline_None = (int)XlUnderlineStyle.xlUnderlineStyleNone,
			eUnderline_Single = (int)XlUnderlineStyle.xlUnderlineStyleSingle,
			eUnderline_Double = (int)XlUnderlineStyle.xlUnderlineStyleDouble,
		}
	
		#endregion	// define
		#region struct
		//-------------------------
		//
		//	struct
		//
		//-------------------------

		public class RangeStringArray
		{
			//-------------------------
			//	method
			//-------------------------
			// 初期化
			private void Init()
			{
				m_aLine.Clear();
			}
		
			public List<String> m_aLine = new List<String>();
		}

		#endregion	// struct
		#region  constant definition

		// MicroSoft(R) Excel(R)　メジャーバージョンNo.
		public static String OFFICE_95 = "Version 95";
		public static String OFFICE_97 = "Version 97";
		public static String OFFICE_2000 = "Version 2000";
		public static String OFFICE_2002 = "Version 2002";
		public static String OFFICE_2003 = "Version 2003";
		public static String OFFICE_2007 = "Version 2007";
		public static String OFFICE_2010 = "Version 2010";

		public static int MAX_ROWS = 65536;
		public static int MAX_COLS = 256;

		public static int MAX_PAGENUM = 1024;

		#endregion  // constant definition
		#region function

		/// <summary>
		/// 作成されているグラフの仰角を設定する処理
		/// </summary>
		/// <param name="chartName">作成されているグラフ名</param>
		/// <param name="elev">仰角（10～80）</param>
		/// <param name="iSheetType">チャート配置シートか、single chart sheetか</param>
		public bool SetElevation(
			String					chartName
		,	int						elev
		,	ESheetType				iSheetType)		// チャート配置シートか、single chart sheetか
		{
			bool					bRet = false;

			try
			{
				// 規定値を超える場合は、最大ではめる
 				if(elev >= 80)
 				{
 					elev = 80;
 				}
				
				// 規定値以下の場合は、最初は効かないようなので、10を定義
 				if( elev <= 10)
 				{
 					elev = 10;
 				}
				
				if(iSheetType == ESheetType.eSheetType_Normal)
				{
					Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
					ChartObjects pChartObjects = (ChartObjects)pWorksheet.ChartObjects(Type.Missing);

					if(pChartObjects == null)
					{
						return false;
					}

					int nCount = pChartObjects.Count;

					// 対象グラフを検索し仰角を設定
					bool				eFoundFlag = false;

					foreach(ChartObject pChartObject in pChartObjects)
					{
						Chart	pChart = pChartObject.Chart;
						if(pChart.Name == chartName)
						{
							pChart.Elevation = elev;
							eFoundFlag = true;
						}
						Marshal.ReleaseComObject(pChart);
						Marshal.ReleaseComObject(pChartObject);
						if(eFoundFlag == true)
						{
							break;
						}
					}
					bRet = eFoundFlag;

					Marshal.ReleaseComObject(pChartObjects);
					Marshal.ReleaseComObject(pWorksheet);
				}
				else
				{
					Chart pChart = m_pBook.ActiveChart;
					if(pChart != null)
					{
						pChart.Elevation = elev;
						bRet = true;
					}
					Marshal.ReleaseComObject(pChart);
				}
			}
			catch(Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
			return bRet;
		
		}

		/// <summary>
		/// グラフシリーズ線色の設定
		/// </summary>
		/// <param name="iSeriesIdx">シリーズインデックス（1～）</param>
		/// <param name="rColor">マイクロソフトExcel形式色名</param>
		/// <returns>グラフが設定されていればtrue</returns>
		/// <remarks>chart sheet, sheet on chartは、システムから必要とされる時選択されている必要がある。
		/// このメソッドは、set activeを行わない。</remarks>
		public bool SetChartLineColor(
			int						iSeriesIdx
		,	Color					rColor
		)
		{
			int iColorIdx = getExcelColorIndex(rColor);
			return this.SetChartLineColor(iSeriesIdx, iColorIdx);
		}
		/// <summary>
		/// グラフシリーズ線色の設定
		/// </summary>
		/// <param name="iSeriesIdx">シリーズインデックス（1～）</param>
		/// <param name="iColorIdx">Ex.Xlcolorindex 1black1 3red 4green 5blue</param>
		/// <returns>グラフが設定されていればtrue</returns>
		/// <remarks>chart sheet, sheet on chartは、システムから必要とされる時選択されている必要がある。
		/// このメソッドは、set activeを行わない。</remarks>
		public bool SetChartLineColor(
			int						iSeriesIdx
		,	int						iColorIdx
		)
		{
			if(this.m_pChartObj == null)
			{
				return false;
			}
			SeriesCollection pSeriesCollection = (SeriesCollection)(this.m_pChartObj.Chart.SeriesCollection(Type.Missing));

			Series pSeries = pSeriesCollection.Item(iSeriesIdx);
			Border pLine = pSeries.Border;

			try
			{
				pLine.ColorIndex = iColorIdx;
			}
			catch(Exception e)
			{
#if DEBUG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
			finally
			{
				Marshal.ReleaseComObject(pLine);
				Marshal.ReleaseComObject(pSeries);
				Marshal.ReleaseComObject(pSeriesCollection);
			}
			return true;
		}

		//
		//シートへ設置されているグラフを指定セルの位置へ移動させる
		//
		public bool ChartMovePosition(
			int						nRow
		,	int						nCol
		)
		{
			return this.ChartMovePosition(nRow, nCol, false, false);
		}
		public bool ChartMovePosition(
			int						nRow
		,	int						nCol
		,	bool					bCenterH
		,	bool					bCenterW)
		{
			if(this.m_pChartObj == null || this.m_pSheet == null)
			{
				return false;
			}
			try
			{
				Range cell = (Range)this.m_pSheet.Cells[nRow, nCol];
				Range cellDown = (Range)this.m_pSheet.Cells[nRow + 1, nCol];
				Range cellRight = (Range)this.m_pSheet.Cells[nRow, nCol + 1];

				double dTop = (double)cell.Top;
				double dLeft = (double)cell.Left;
			
				if(bCenterH)
				{
					dTop += ((double)cellDown.Top - (double)cell.Top) / 2;
				}
				if(bCenterW)
				{
					dLeft += ((double)cellRight.Left - (double)cell.Left) / 2;
				}

				this.m_pChartObj.Top = dTop;
				this.m_pChartObj.Left = dLeft;

				Marshal.ReleaseComObject(cell);
				Marshal.ReleaseComObject(cellRight);
				Marshal.ReleaseComObject(cellDown);
			}
			catch(Exception e)
			{
 #if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
				return false;
			}

			return true;

		}

		// 印刷範囲の設定
		public void SetPrintArea(			// 印刷範囲の設定
			string					sRange	// 印刷範囲文字列
		)
		{
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			PageSetup pPageSetup = pWorksheet.PageSetup;
			pPageSetup.PrintArea = sRange;

			Marshal.ReleaseComObject(pPageSetup);
			Marshal.ReleaseComObject(pWorksheet);
		}

		public void SetPrintArea(			// 印刷範囲の設定
			int						nColFrom	// 印刷範囲左ｘ
		,	int						nColTo		// 印刷範囲右ｘ
		,	int						nRowFrom	// 印刷範囲上ｙ
		,	int						nRowTo		// 印刷範囲下ｙ
		)
		{
			if(nColFrom < 1 || nColTo < 1  || nRowFrom < 1 || nRowTo < 1)
			{
				return;
			}
			// "A1:B5"スタイルで範囲を表現した文字列を作成する
			String sRange = string.Format("{0}:{1}", getCellAddressName(nColFrom, nRowFrom), getCellAddressName(nColTo, nRowTo));
			// 印刷範囲の設定
			SetPrintArea(sRange);
		}

		// シートに設置されている行ブレイクの数を返す。
		public int GetHBreakNum()
		{
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;
			
			int nCount = pPageBreaks.Count;

			Marshal.ReleaseComObject(pPageBreaks);
			Marshal.ReleaseComObject(pWorksheet);
	
			return nCount;
		}

		// シートに設置されている指定されたページの行数を返す（指定するブレイクページの１ページ目は１）
		public int GetPageRowCount(
			int						nPage
		)
		{
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;
			
			int nRowEnd = 1;	// 該当ブレイクが無い場合は0を返す

			if( pPageBreaks.Count >= nPage )
			{
				HPageBreak hPageBreak = pPageBreaks.get_Item(nPage);
				nRowEnd = hPageBreak.Location.Row;
				Marshal.ReleaseComObject(hPageBreak);
			}

			Marshal.ReleaseComObject(pPageBreaks);
			Marshal.ReleaseComObject(pWorksheet);
	
			return nRowEnd - 1;
		}

		
		// シートに設置されている列ブレイクの数を返す。
		public int GetVBreakNum()
		{
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			VPageBreaks pPageBreaks = pWorksheet.VPageBreaks;
			
			int nCount = pPageBreaks.Count;

			Marshal.ReleaseComObject(pPageBreaks);
			Marshal.ReleaseComObject(pWorksheet);
	
			return nCount;
		}

		// Excelのウィンドウの状態をプレビューに変更する
		// 動作後には、基本的には元に戻してください
		public void ChangePageBreakPreview()
		{
			Window pWindow = m_pExcelApp.ActiveWindow;
			pWindow.View = XlWindowView.xlPageBreakPreview;
			Marshal.ReleaseComObject(pWindow);
		}

		public void ChangeNormalView()
		{
			try
			{
				Window pWindow = m_pExcelApp.ActiveWindow;
				pWindow.View = XlWindowView.xlNormalView;
				Marshal.ReleaseComObject(pWindow);
			}
			catch(Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
		}

		// 指定範囲の上部に行ブレイクを挿入する
		// それ以前の設定は引き継がれます
		public void SetPrintHPageBreaks(string sBreak)
		{
			try			
			{
				Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
				Range pRange = pWorksheet.get_Range(sBreak, Type.Missing);			
				HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;

				if( pPageBreaks.Count < MAX_PAGENUM )
				{
					Marshal.ReleaseComObject(pPageBreaks.Add(pRange));
				}
							
				Marshal.ReleaseComObject(pPageBreaks);
				Marshal.ReleaseComObject(pRange);
				Marshal.ReleaseComObject(pWorksheet);
			}
			catch(Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
		}
		
			// ブレイクページの挿入
		// 指定範囲の上部に行ブレイクを挿入する
		// それ以前の設定は引き継がれます
		public void SetPrintHPageBreaks(int nRow)
		{			
			SetPrintHPageBreaks(getCellAddressName(1 , nRow));
		}

		public void MovePrintHPageBreaks(int nPage, int nRow)
		{
			string sCell = getCellAddressName(1, nRow);
		
			try			
			{
				Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
				Range pRange = pWorksheet.get_Range(sCell, Type.Missing);			
				HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;

				if( pPageBreaks.Count < MAX_PAGENUM )
				{
					if( pPageBreaks.Count + 1 > nPage )
					{
						// （指定するブレイクページの１ページ目は１）
						pPageBreaks[nPage].Location = pRange;
					}
					else
					{
						SetPrintHPageBreaks(nRow);
					}
				}

				Marshal.ReleaseComObject(pPageBreaks);
				Marshal.ReleaseComObject(pRange);
				Marshal.ReleaseComObject(pWorksheet);
			}
			catch(Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
		}

		public void MovePrintHPageDragOff()
		{
			try
			{
				Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
				HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;

				if (pPageBreaks.Count < MAX_PAGENUM)
				{
					int nCount = pPageBreaks.Count;
					// （指定するブレイクページの１ページ目は１）
					pPageBreaks[nCount].DragOff(XlDirection.xlDown, 1);
				}
				Marshal.ReleaseComObject(pPageBreaks);
				Marshal.ReleaseComObject(pWorksheet);
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
		}

		// 行ブレイクで管理しているページの一番下にある行の番号を取得する
		public int GetPrintHPageButtomRow()
		{
			int nRetButtomRow = 0;
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;
			if( pPageBreaks.Count > 0 )
			{
				Range pRange = pPageBreaks[pPageBreaks.Count].Location;
				nRetButtomRow = pRange.Cells.Row;
				Marshal.ReleaseComObject(pRange);
			}
			Marshal.ReleaseComObject(pPageBreaks);
			Marshal.ReleaseComObject(pWorksheet);
			
			return nRetButtomRow;
		}

		// シートに設置されている行ブレイクの数を返す。
		public int GetPrintPages()
		{
			int nPage = 0;
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			HPageBreaks pPageBreaks = pWorksheet.HPageBreaks;

			nPage = pPageBreaks.Count;

			Marshal.ReleaseComObject(pPageBreaks);
			Marshal.ReleaseComObject(pWorksheet);
			
			return nPage;
		}

		// 指定範囲の左部に列ブレイクを挿入する
		// それ以前の設定は引き継がれます
		public void SetPrintVPageBreaks(string sBreak)
		{
			try			
			{
				Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
				Range pRange = pWorksheet.get_Range(sBreak, Type.Missing);		
				VPageBreaks pPageBreaks = pWorksheet.VPageBreaks;

				if( pPageBreaks.Count < MAX_PAGENUM )
				{
					Marshal.ReleaseComObject(pPageBreaks.Add(pRange));
				}
			
				Marshal.ReleaseComObject(pPageBreaks);
				Marshal.ReleaseComObject(pRange);
				Marshal.ReleaseComObject(pWorksheet);
			}
			catch(Exception e)
			{
				Console.Out.WriteLine(e.StackTrace);
			}
		}
		// ブレイクページの挿入
		// 指定列の左部に列ブレイクを挿入する
		// それ以前の設定は引き継がれます
		public void SetPrintVPageBreaks(int nCol)
		{
			SetPrintVPageBreaks(getCellAddressName(nCol, nCol));
		}

		public void PrintOutSheet(string sPrinter)
		{
			m_pSheet.PrintOut(Type.Missing, Type.Missing, 1, Type.Missing, sPrinter, Type.Missing, true, Type.Missing);
		}

		public void PrintOutBook(string sPrinter, string sFileName, int collateNum)
		{
			try
			{
				m_pBook.PrintOut(Type.Missing, Type.Missing, collateNum, false, sPrinter, true, true, sFileName);
			}
			catch
			{
			}
		}

		// Formula値を持つ名前定義の"RefersTo"を設定する。
		private bool _setNameRefersTo(
		   string					sName,	// 名前定義名
		   string					sRange	// 名前定義の値
		)
		{

			bool bRet = false;
			Names pNames = m_pBook.Names;
			try
			{
				foreach (Name pName in pNames)
				{
					if (pName.Name == sName)
					{
						// 名前定義に値を設定
						pName.RefersTo = sRange;
						bRet = true;
			
						Marshal.ReleaseComObject(pName);
						break;
					}
					Marshal.ReleaseComObject(pName);
				}
			}
			catch (Exception e)
			{
				Console.Out.WriteLine(e.StackTrace);
				bRet = false;
			}
			finally
			{
				if(pNames != null)
				{
					Marshal.ReleaseComObject(pNames);
				}
			}
			return bRet;
		}

		// Formula値を持つ名前定義を新たに作成する。
		private bool _addNameRefersTo(
			string sName,	// 名前定義名
			string sRange	// 名前定義の値
			)
		{

			bool bRet = false;
			Names pNames = m_pBook.Names;
			try
			{
				pNames.Add(sName, sRange, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing);
				bRet = true;
			}
			catch (Exception e)
			{
				Console.Out.WriteLine(e.StackTrace);
				bRet = false;
			}
			finally
			{
				if (pNames != null)
				{
					Marshal.ReleaseComObject(pNames);
				}
			}
			return bRet;
		}

		// Formula値を持つ名前定義の"RefersTo"を設定する。
		// 存在しない場合は、新たに名前定義を作成する。
		public bool NameRefersTo(
			   string					sName,	// 名前定義名
			   string					sRange	// 名前定義の値
			)
		{
			bool bRet = false;
			// 存在チェック
			if(this._isNameRefersTo(sName))
			{
				// 存在の場合は、上書き保存.
				bRet = this._setNameRefersTo(sName,sRange);
			}
			else
			{
				// 新規作成
				bRet = this._addNameRefersTo(sName,sRange);
			}
			return bRet;
		}

		// Formula値を持つ名前定義の"RefersTo"の存在を確認する。
		private bool _isNameRefersTo(
			string					sName	// 名前定義名
			)
		{
			
			bool bRet = false;
			Names pNames = m_pBook.Names;
			try
			{
				foreach(Name pName in pNames)
				{
					if(pName.Name == sName)
					{
						bRet = true;

						Marshal.ReleaseComObject(pName);
						break;
					}
					Marshal.ReleaseComObject(pName);
				}
			}
			catch(Exception e)
			{
				Console.Out.WriteLine(e.StackTrace);
				bRet = false;
			}
			finally
			{
				if(pNames != null)
				{
					Marshal.ReleaseComObject(pNames);
				}
			}
			return bRet;

		}

		// 列数、行数からセルアドレス名称を獲得する。
		public String getCellAddressName(int nCol, int nRow)
		{
			return getColumnName(nCol) + Convert.ToString(nRow);
		}

		//列名称獲得
		public String getColumnName(int nCol)
		{
			string sCol = "";

			if (m_pExcelApp != null)	// COM ExcelApp を介している場合
			{
				Workbook pWorkbook;
				Workbooks pWorkbooks = m_pExcelApp.Workbooks;
				if (pWorkbooks.Count < 1)
				{
					// ブックが無い場合は新規に作成する
					pWorkbook = pWorkbooks.Add();
				}
				else
				{
					pWorkbook = pWorkbooks.get_Item(1);
				}
				// Excel_sheet一覧
				Sheets pSheets = pWorkbook.Worksheets;
				// Excel_sheet
				Worksheet pSheetTemp = (Worksheet)pSheets.get_Item(1);
				Range pCurCell = (Range)pSheetTemp.Cells[1, nCol];
				string pszAddress = pCurCell.get_Address(1, nCol, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
				sCol = pszAddress.Substring(1, pszAddress.IndexOf("1") - 2);

				Marshal.ReleaseComObject(pCurCell);
				Marshal.ReleaseComObject(pSheetTemp);
				Marshal.ReleaseComObject(pSheets);
				Marshal.ReleaseComObject(pWorkbook);
				Marshal.ReleaseComObject(pWorkbooks);
			}
			else    // ExcelAppが無い場合の処理
			{
				sCol = _IntToAlphabet(nCol);
			}
			return sCol;
		}

		// 数値をアルファベットに変換する
		// 昇順に変換する
		private static String _IntToAlphabet(int num)
		{
			if (num <= 0)
			{
				return "";
			}
			String sRet = "";	// 計算結果文字列
			while (num > 26)
			{
				int Y = num % 26;
				if (Y == 0)
				{
					Y = 26;
					sRet = ((char)(Y + 64)).ToString() + sRet;

					num = ((num / 26) - 1);
				}
				else
				{
					sRet = ((char)(Y + 64)).ToString() + sRet;
					num /= 26;
				}
			}
			sRet = ((char)(num + 64)).ToString() + sRet;
			return sRet;
		}

		public String GetRangeAddress(
			int						nColFrom	// 左ｘ
		,	int						nColTo		// 右ｘ
		,	int						nRowFrom	// 上ｙ
		,	int						nRowTo		// 下ｙ
		)
		{
			String startAlpha = this.getCellAddressName(nColFrom, nRowFrom);
			String endAlpha = this.getCellAddressName(nColTo, nRowTo);
			return startAlpha + ":" + endAlpha;
		}

		//シートの名前含めRangeAddressを返すメソッド
		public String GetRangeAddress(
			String						szSheetName//シート名
		,	int						nColFrom	// 左ｘ
		,	int						nColTo		// 右ｘ
		,	int						nRowFrom	// 上ｙ
		,	int						nRowTo		// 下ｙ
		)
		{
			String ret = this.GetRangeAddress(nColFrom,  nColTo, nRowFrom , nRowTo);
			ret = "'" + szSheetName + "'!" + ret;
			return ret;
		}
			//グラフセル範囲を返すmethod
		public String GetChartRangeAddress(
			String						szSheetName//シート名
		,	int						nColFrom	// 左ｘ
		,	int						nColTo		// 右ｘ
		,	int						nRowFrom	// 上ｙ
		,	int						nRowTo		// 下ｙ
		)
		{
			// R1C1スタイルでアドレスを作成
			String ret = "='" + szSheetName + "'!";
			ret += "R" + nRowFrom + "C" + nColFrom;
			ret += ":";
			ret += "R" + nRowTo + "C" + nColTo;
			return ret;
		}

		// 例外内容をログファイルへ出力する
		[Conditional("DEBUG")]
		private void PrintException(
			String					sFuncName
		,	Exception				e
		)
		{
			StreamWriter sw = new StreamWriter(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\ExcelIO.log", true, System.Text.Encoding.GetEncoding("shift_jis"));
			string sDT = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
			sw.Write("[" + sDT + "]" + "[" + sFuncName + "] " + e.Message + "\n");
			sw.Close();
		}

		// R1C1スタイルの参照方法かどうか
		public bool GetR1C1Style()
		{
			return (m_pExcelApp.ReferenceStyle == XlReferenceStyle.xlR1C1);
		}

		// R1C1スタイルの参照の指定
		public void SetR1C1Style(bool bIsR1C1Style)
		{
			// セルの参照スタイルの指定
			XlReferenceStyle xlRefStyle = XlReferenceStyle.xlA1;	// デフォルトはA1スタイル
			if(bIsR1C1Style)
			{
				xlRefStyle = XlReferenceStyle.xlR1C1;	// R1C1スタイルに指定
			}
			m_pExcelApp.ReferenceStyle = xlRefStyle;
	
		}
		// 出力を開始する開始行を捜出し返す
		public int GetStartRowIdx()
		{
			return GetStartRowIdx(1, 1);
		}
		// 指定した列に記入されている行を終端までチェックし、有効な場所を返す。
		public int GetStartRowIdx(int nSearchCol, int nSarchStart)
		{
			if(m_pBook == null || nSarchStart < 1)
			{
				return 0;
			}
			// 指定シートの検索処理
			Worksheet pSheetTemp = (Worksheet)m_pBook.ActiveSheet;
			bool bRet = true;
			int nSearchRow = nSarchStart;
			while(bRet)
			{
				String pszAddress = this.getCellAddressName(nSearchCol, nSearchRow);

				Range pCurCell = pSheetTemp.get_Range(pszAddress, Type.Missing);
				if(!string.IsNullOrEmpty(pCurCell.Text.ToString()))
				{
					Marshal.ReleaseComObject(pCurCell);
					Marshal.ReleaseComObject(pSheetTemp);
					return nSearchRow;
				}
				Marshal.ReleaseComObject(pCurCell);
				//+++++++++++++++++++++++++++++++++++++++
				// 1行カウントアップ
				//+++++++++++++++++++++++++++++++++++++++
				++nSearchRow;
				// 上限まで進んだら終了にする
				if(nSearchRow == MAX_ROWS)
				{
					break;
				}
			}
			Marshal.ReleaseComObject(pSheetTemp);
			return 0;
		}
		#region dummy
		// ダミー define
		[Obsolete] public bool  OpenExcel(string sExcelFileName)															{return OpenFile(sExcelFileName);}
		[Obsolete] public bool	CloseExcel()																			{ShutDownExcel(true);return(true);}
		[Obsolete] public bool	SelectSheet(string sheetName)														{return SetActiveSheet(sheetName);}
		[Obsolete] public void	MakeCopySheet(string orgSheetName,string newSheetName)									{CopyWorksheet(orgSheetName, newSheetName, -1);}
		[Obsolete] public void	MakeCopySheetAfter(string orgSheetName,string newSheetName)							{CopyWorksheet(orgSheetName, newSheetName, 1);}
		[Obsolete] public void	SetText(int nRow ,int nCol,string sMoji)												{SetCellValue(nCol, nRow , sMoji);}
		[Obsolete] public void	SetText(int nRow ,int nCol,string sMoji,int optAlignment)								{SetCellValue(nCol, nRow , sMoji);}
		[Obsolete] public void	SetText(int stRow ,int stCol ,int nRows,int nCols,string sMoji,int optAlignment)		{}
		[Obsolete] public void	SetText(int nRow,int nCol,int nVal)													{SetCellValue(nCol, nRow , (int?)nVal);}
		[Obsolete] public void	SetObj(int stRow ,int stCol ,object obj,int opt)										{}
		[Obsolete] public void	SetObj(int stRow ,int stCol ,int nRows,int nCols,object obj,int opt)					{}
		[Obsolete] public void	SetObj(int stRow ,int stCol ,object obj,string name)									{}
		[Obsolete] public void	SetObj(int stRow , int stCol , int nRows , int nCols , object[,] objs)				{}
		[Obsolete] public string	GetText(int nRow, int nCol)														{return (string)GetCellValue(nRow , nCol);}
		[Obsolete] public object	GetObj(int nRow, int nCol)														{return GetCellValue(nRow , nCol);}
		[Obsolete] public object[,]	GetObj(int stRow, int stCol, int nRows, int nCols)								{return GetValueToArray(stRow , stCol, stRow + nRows, stCol + nCols);}
		[Obsolete] public void	SetCellColor(int nRow, int nCol, string sColor)										{SetCellBackColor(nCol, nRow , 1);}
		[Obsolete] public void	SetCellColor(int stRow,int stCol,int nRow,int nCol, string sColor)					{}
		[Obsolete] public bool	ChartSeriesLegendDelete(int index)													{return false;}
		[Obsolete] public void	LineCopyAdd(int fromRow,int nRows,int toRow)											{}
		[Obsolete] public void	SetCellMarge(int stRow,int stCol ,int nRows ,int nCols,int opt)						{}
		[Obsolete] public bool	SelectChart(string chartName)														{return SetActiveChartSheet(chartName);}
		[Obsolete] public bool	SelectChart(int chartIdx)															{return SetActiveChart(chartIdx);}
		[Obsolete] public bool	ChartScopeCreate(string sheetName,object[,] nKeiretu,object[,] oSX,object[,] oEX,		object[,] oSData,object[,] oEData){return false;}
		[Obsolete] public bool ChartScopeCreate(string sheetName,object[,] nKeiretu,object[,] oSX,object[,] oEX,		object[,] oSData,object[,] oEData,bool xAxisChange,bool yAxisChange){return false;}
		[Obsolete] public void SetPrintRange(int fromRow ,int fromCol,int toRow,int toCol)								{}
		[Obsolete] public void SetPrintRange(string sRange)																{}
		[Obsolete] public void SelectFirstSheet()																		{SetActiveSheet(1);}
		[Obsolete] public void SetHorizontalAlignment(int nRow ,int nCol,string sAlign)									{}
		[Obsolete] public void SetVerticalAlignment(int nRow ,int nCol,string sAlign)									{}
		[Obsolete] public int GetLastRow(int nCol)																		{return GetLastRowNo(nCol, 1);}
		[Obsolete] public int GetLastCol(int nRow)																		{return GetLastColNo(nRow, 1);}
		[Obsolete] public bool ExcelVisible																		{get {return false;}set{}}
		[Obsolete] public void SetSheetProtect(string sheetPassword)													{WorkSheetProtect(true, GetSheetName(), sheetPassword);}
		[Obsolete] public void SetSheetUnprotect(string sheetPassword)													{}
		[Obsolete] public string  MsgTitle																				{get{return "";}set{}}
		[Obsolete] public bool ExcelOutStart(string sExcelFileName , string sTemplateFileName)							{return false;}
		[Obsolete] public bool ExcelOutEnd()																			{return false;}
		#endregion
		#endregion	// function
		#endregion	// public member
		#endregion	// declare
    }
}
