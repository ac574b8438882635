#define LOG

#region using

using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

#endregion

namespace ExcelIO
{
	/// <summary>
	/// Excel の起動・終了、ブックとシートの保持、選択範囲、色・罫線の変換
	/// </summary>
	public partial class ExcelIO
	{
		#region member

		// MicroSoft(R) Excel(R) 2002 のメジャーバージョンNo.（Range.set_Value の xlRangeValueDefault も 10）
		public static int OFFICE_2002_NO = 10;

		private Application		m_pExcelApp = null;		// Excel 本体
		private Workbook		m_pBook = null;			// 開いているブック
		private Worksheet		m_pSheet = null;		// アクティブなシート
		private Range			m_pSelectRange = null;	// SelectRange で選択した範囲
		private ChartObject		m_pChartObj = null;		// 選択中のグラフ

		// Excel 標準の 56 色パレット（インデックス 1～56 の RGB）
		private static readonly int[] EXCEL_PALETTE =
		{
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
			0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
			0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
			0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
			0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
			0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
		};

		#endregion
		#region open / close

		// Excel を起動してブックを開き、アクティブシートを対象にする
		public bool OpenFile(string sFileName)
		{
			try
			{
				Type tExcel = Type.GetTypeFromProgID("Excel.Application");
				if (tExcel == null)
				{
					return false;	// Excel がインストールされていない
				}
				m_pExcelApp = (Application)Activator.CreateInstance(tExcel);
				Workbooks pWorkbooks = m_pExcelApp.Workbooks;
				m_pBook = pWorkbooks.Open(sFileName);
				Marshal.ReleaseComObject(pWorkbooks);
				m_pSheet = (Worksheet)m_pBook.ActiveSheet;
				return true;
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
				ShutDownExcel(false);
				return false;
			}
		}

		// ブックを閉じ（必要なら保存し）、Excel を終了する
		public void ShutDownExcel(bool bSave)
		{
			try
			{
				try
				{
					if (m_pBook != null)
					{
						m_pBook.Close(bSave, Type.Missing, Type.Missing);
					}
				}
				finally
				{
					// ブックを閉じられなくても Excel は終了する
					if (m_pExcelApp != null)
					{
						m_pExcelApp.Quit();
					}
				}
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
			}
			finally
			{
				foreach (object pObj in new object[] { m_pSelectRange, m_pChartObj, m_pSheet, m_pBook, m_pExcelApp })
				{
					if (pObj != null)
					{
						Marshal.ReleaseComObject(pObj);
					}
				}
				m_pSelectRange = null;
				m_pChartObj = null;
				m_pSheet = null;
				m_pBook = null;
				m_pExcelApp = null;
			}
		}

		#endregion
		#region sheet

		public bool SetActiveSheet(string sSheetName)
		{
			return _setActiveSheet(sSheetName);
		}

		// シート番号（1～）でアクティブにする
		public bool SetActiveSheet(int nSheetIdx)
		{
			return _setActiveSheet(nSheetIdx);
		}

		private bool _setActiveSheet(object oIndex)
		{
			try
			{
				Worksheet pSheet = _getWorksheet(oIndex);
				((_Worksheet)pSheet).Activate();
				if (m_pSheet != null)
				{
					Marshal.ReleaseComObject(m_pSheet);
				}
				m_pSheet = pSheet;
				return true;
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
				return false;
			}
		}

		// ブックのシートを名前か番号（1～）で取得する
		private Worksheet _getWorksheet(object oIndex)
		{
			Sheets pSheets = m_pBook.Worksheets;
			Worksheet pSheet = (Worksheet)pSheets.get_Item(oIndex);
			Marshal.ReleaseComObject(pSheets);
			return pSheet;
		}

		// アクティブシートの名前
		public string GetSheetName()
		{
			Worksheet pSheet = (Worksheet)m_pBook.ActiveSheet;
			string sName = pSheet.Name;
			Marshal.ReleaseComObject(pSheet);
			return sName;
		}

		// シートをコピーして名前を付ける。nPosition が負なら元のシートの前、それ以外は後ろに置く
		public bool CopyWorksheet(string sOrgSheetName, string sNewSheetName, int nPosition)
		{
			try
			{
				Worksheet pOrgSheet = _getWorksheet(sOrgSheetName);
				if (nPosition < 0)
				{
					pOrgSheet.Copy(pOrgSheet, Type.Missing);
				}
				else
				{
					pOrgSheet.Copy(Type.Missing, pOrgSheet);
				}
				// コピーしたシートがアクティブになる
				Worksheet pNewSheet = (Worksheet)m_pBook.ActiveSheet;
				pNewSheet.Name = sNewSheetName;
				Marshal.ReleaseComObject(pNewSheet);
				Marshal.ReleaseComObject(pOrgSheet);
				return true;
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
				return false;
			}
		}

		// シートの保護（bProtect = true）と解除
		public bool WorkSheetProtect(bool bProtect, string sSheetName, string sPassword)
		{
			try
			{
				Worksheet pSheet = _getWorksheet(sSheetName);
				if (bProtect)
				{
					pSheet.Protect(sPassword);
				}
				else
				{
					pSheet.Unprotect(sPassword);
				}
				Marshal.ReleaseComObject(pSheet);
				return true;
			}
			catch (Exception e)
			{
#if LOG
				PrintException(MethodBase.GetCurrentMethod().Name, e);
#endif
				return false;
			}
		}

		#endregion
		#region cell

		// 指定列を開始行から下へたどり、続けて記入されている最後の行を返す（開始行が空なら開始行 - 1）
		public int GetLastRowNo(int nCol, int nStartRow)
		{
			int nRow = nStartRow;
			while (nRow <= MAX_ROWS && _hasText(nCol, nRow))
			{
				++nRow;
			}
			return nRow - 1;
		}

		// 指定行を開始列から右へたどり、続けて記入されている最後の列を返す（開始列が空なら開始列 - 1）
		public int GetLastColNo(int nRow, int nStartCol)
		{
			int nCol = nStartCol;
			while (nCol <= MAX_COLS && _hasText(nCol, nRow))
			{
				++nCol;
			}
			return nCol - 1;
		}

		private bool _hasText(int nCol, int nRow)
		{
			Worksheet pSheet = (Worksheet)m_pBook.ActiveSheet;
			Range pCell = pSheet.get_Range(getCellAddressName(nCol, nRow), Type.Missing);
			bool bText = !string.IsNullOrEmpty(pCell.Text.ToString());
			Marshal.ReleaseComObject(pCell);
			Marshal.ReleaseComObject(pSheet);
			return bText;
		}

		// セルの値がエラー値（#N/A, #DIV/0! など）か。Excel はエラー値を Int32 のエラーコードで返す
		public bool IsErrorCell(string sCell)
		{
			Worksheet pSheet = (Worksheet)m_pBook.ActiveSheet;
			Range pCell = pSheet.get_Range(sCell, Type.Missing);
			bool bError = pCell.Value2 is int;
			Marshal.ReleaseComObject(pCell);
			Marshal.ReleaseComObject(pSheet);
			return bError;
		}

		// 範囲を選択する（選択範囲を使う SetCellFontColor などの対象になる）
		public bool SelectRange(int nColFrom, int nColTo, int nRowFrom, int nRowTo)
		{
			if (m_pBook == null || nColFrom < 1 || nColTo < 1 || nRowFrom < 1 || nRowTo < 1)
			{
				return false;
			}
			Worksheet pWorksheet = (Worksheet)m_pBook.ActiveSheet;
			if (m_pSelectRange != null)
			{
				Marshal.ReleaseComObject(m_pSelectRange);
			}
			m_pSelectRange = pWorksheet.get_Range(getCellAddressName(nColFrom, nRowFrom), getCellAddressName(nColTo, nRowTo));
			m_pSelectRange.Select();
			Marshal.ReleaseComObject(pWorksheet);
			return true;
		}

		#endregion
		#region color / border

		// Excel の 56 色パレットで最も近い色のインデックス（1～56）
		public int getExcelColorIndex(Color cr)
		{
			int nIndex = 1;
			int nMinDistance = int.MaxValue;
			for (int i = 0; i < EXCEL_PALETTE.Length; i++)
			{
				Color crPalette = Color.FromArgb(EXCEL_PALETTE[i]);
				int nR = cr.R - crPalette.R;
				int nG = cr.G - crPalette.G;
				int nB = cr.B - crPalette.B;
				int nDistance = nR * nR + nG * nG + nB * nB;
				if (nDistance < nMinDistance)
				{
					nMinDistance = nDistance;
					nIndex = i + 1;
				}
			}
			return nIndex;
		}

		// 罫線の位置 1:上 2:下 3:左 4:右 5:左上から右下 6:左下から右上
		public XlBordersIndex getBorderIndex(int nBorder)
		{
			switch (nBorder)
			{
				case 2: return XlBordersIndex.xlEdgeBottom;
				case 3: return XlBordersIndex.xlEdgeLeft;
				case 4: return XlBordersIndex.xlEdgeRight;
				case 5: return XlBordersIndex.xlDiagonalDown;
				case 6: return XlBordersIndex.xlDiagonalUp;
				default: return XlBordersIndex.xlEdgeTop;
			}
		}

		// 罫線の種類 0:なし 1:実線 2:破線 3:点線 4:一点鎖線 5:二点鎖線 6:二重線 7:斜め斜線
		public XlLineStyle getLineStyle(int nLineStyle)
		{
			switch (nLineStyle)
			{
				case 0: return XlLineStyle.xlLineStyleNone;
				case 2: return XlLineStyle.xlDash;
				case 3: return XlLineStyle.xlDot;
				case 4: return XlLineStyle.xlDashDot;
				case 5: return XlLineStyle.xlDashDotDot;
				case 6: return XlLineStyle.xlDouble;
				case 7: return XlLineStyle.xlSlantDashDot;
				default: return XlLineStyle.xlContinuous;
			}
		}

		// 罫線の太さ 1:極細 2:細 3:中 4:太
		public XlBorderWeight getBorderWeight(int nWeight)
		{
			switch (nWeight)
			{
				case 1: return XlBorderWeight.xlHairline;
				case 3: return XlBorderWeight.xlMedium;
				case 4: return XlBorderWeight.xlThick;
				default: return XlBorderWeight.xlThin;
			}
		}

		#endregion
	}
}
