/*
 * Sets cell data-validation rules, cell comments, border lines and pictures on the workbook's
 * active sheet through Excel interop, and also sets text-box text and offers a check-box shortcut.
 * Most methods turn a column/row pair or an address into a Range with getCellAddressName and
 * get_Range on m_pBook.ActiveSheet, change it, then release the COM objects they fetched with
 * Marshal.ReleaseComObject. Setting a validation rule first calls DeleteValidation, so a default
 * input-only rule exists for Modify to change. The short InsertPicture and AddPicture overloads
 * fill in a 2.5 margin and false for bCompress and pass on to a full overload. The full overloads
 * read the image size from the file, scale it to the cell's merge area and center it there.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelIO
{
  public partial class ExcelIO
  {
    //***************************************************************************
    //	整数値入力規則設定
    //***************************************************************************
    public void			SetIntValidation(int nCol, int nRow, 
                                         int nOpType,bool bShowError,int nAlertStyle,
                                         string szErrorTitle,string szErrorMessage,
                                         int nFomula1,int nFomula2)
    {
      //対象入力セルの指定
      //変数宣言
      string				stCell;

      //アドレス列行の取得
      stCell = getCellAddressName(nCol, nRow);

      //対象範囲
      Excel.Worksheet pSheet ;
      // The rule goes on a cell of whichever sheet is active, so the caller must activate the
      // right sheet first; pSheet, pRange and pValid are all released at the end of the method.
      pSheet= (Excel.Worksheet)m_pBook.ActiveSheet;
      Excel.Range pRange = pSheet.get_Range(stCell);
      DeleteValidation(nCol, nRow);		//入力規則のないセルでも変更できるよう、既定の入力規則を作る
      // pValid is read only after DeleteValidation returns, so it is the default rule just added;
      // DeleteValidation fetches and releases its own sheet, range and validation objects, which
      // is why this method fetches its own.
      Excel.Validation pValid = pRange.Validation ;

      //エラー種類
      Excel.XlDVAlertStyle nAlert = (Excel.XlDVAlertStyle)nAlertStyle;
      // nAlertStyle is cast straight to XlDVAlertStyle, so callers pass Excel's own enum values;
      // any exception from Modify or the property assignments is caught and dropped, so the
      // release calls below are always reached and nothing tells the caller whether the rule was
      // applied.
      try
      {
        // nOpType picks the operator: 1 between, 2 equal, 3 greater, 4 greater-or-equal, 5 less, 6
        // less-or-equal, 7 not between, 8 not equal; any other value skips Modify, which leaves
        // the default input-only rule from DeleteValidation in place, but the error settings below
        // are still set.
        switch(nOpType)
        {
          // Only cases 1 and 7 use nFomula2 as an upper bound: nOpType 1 with 10 and 20 accepts
          // whole numbers from 10 to 20 inclusive, while 7 with the same bounds rejects exactly
          // those.
          case	1 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlBetween,//条件演算子
                          nFomula1,	//入力値(最小値)
                          nFomula2);	//入力値(最大値)
            break;
          // Single-value operators pass Type.Missing as the second formula, so nFomula2 is
          // ignored; for example nOpType 3 with nFomula1 = 0 accepts only whole numbers greater
          // than 0.
          case	2 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	3 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlGreater,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	4  :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlGreaterEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	5:
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlLess,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	6 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlLessEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	7 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlNotBetween,//条件演算子
                          nFomula1,	//入力値(最小値)
                          nFomula2);	//入力値(最大値)
            break;
          case	8 :
            pValid.Modify(Excel.XlDVType.xlValidateWholeNumber,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlNotEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
        }

        // These come after the switch so they replace the defaults DeleteValidation set (ShowError
        // was true there) whatever operator was chosen; if Modify throws, they are skipped.
        pValid.ShowError		= bShowError;						// エラーメッセージを表示
        pValid.ErrorMessage	= szErrorMessage;					// エラーメッセージ
        pValid.ErrorTitle		= szErrorTitle;						// エラーメッセージのタイトル
      }
      catch (System.Exception)		//Excell  COMException例外
      {
      }
      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pValid);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
    }

    //***************************************************************************
    //	小数入力規則設定
    //***************************************************************************
    public void SetDblValidation(int nCol, int nRow, 
                                 int nOpType,bool bShowError,int nAlertStyle,
                                 string szErrorTitle,string szErrorMessage,
                                 Double nFomula1,Double nFomula2)
    {

      //対象入力セルの指定
      //変数宣言

      string				stCell;

      //アドレス列行の取得
      stCell = getCellAddressName(nCol, nRow);

      //対象範囲
      Excel.Worksheet pSheet ;

      // Follows the same steps as SetIntValidation but with xlValidateDecimal, so a value such as
      // 2.5 can pass a rule like between 1.0 and 3.0.
      pSheet= (Excel.Worksheet)m_pBook.ActiveSheet;
      Excel.Range pRange = pSheet.get_Range(stCell);
      DeleteValidation(nCol, nRow);		//入力規則のないセルでも変更できるよう、既定の入力規則を作る
      Excel.Validation pValid = pRange.Validation ;


      //エラー種類
      Excel.XlDVAlertStyle  nAlert=(Excel.XlDVAlertStyle)nAlertStyle;

      // As in SetIntValidation, any exception inside is caught and dropped so the COM objects are
      // still released.
      try
      {
        // Uses the same 1 to 8 operator numbering as SetIntValidation; a value outside it leaves
        // the default input-only rule while the error settings are still applied.
        switch(nOpType)
        {
          case	1 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlBetween,	//条件演算子
                          nFomula1,	//入力値(最小値)
                          nFomula2);	//入力値(最大値)
            break;
          case	2 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	3 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlGreater,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	4  :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlGreaterEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	5:
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlLess,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          case	6 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlLessEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
          // Like case 1, not-between is one of only two cases that pass nFomula2 as the second
          // bound.
          case	7 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlNotBetween,//条件演算子
                          nFomula1,	//入力値(最小値)
                          nFomula2);	//入力値(最大値)
            break;
          case	8 :
            pValid.Modify(Excel.XlDVType.xlValidateDecimal,	//入力値の種類
                          nAlert,											//エラー メッセージの種類 
                          Excel.XlFormatConditionOperator.xlNotEqual,//条件演算子
                          nFomula1,	//入力値
                          Type.Missing);	//入力値テキスト
            break;
        }

        // Setting ShowError to false keeps the rule on the cell but lets Excel accept values that
        // break it without a message.
        pValid.ShowError		= bShowError;						// エラーメッセージを表示
        pValid.ErrorMessage	= szErrorMessage;					// エラーメッセージ
        pValid.ErrorTitle		= szErrorTitle;						// エラーメッセージのタイトル
      }
      catch (System.Exception)		//Excell  COMException例外
      {
      }

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pValid);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
    }


    //***************************************************************************
    //	入力規則削除
    //***************************************************************************
    public void	DeleteValidation(int nCol, int nRow)
    {

      //対象入力セルの指定

      //変数宣言

      string				stCell;

      //アドレス列行の取得

      stCell = getCellAddressName(nCol, nRow);

      //対象範囲

      Excel.Worksheet pSheet ;
      // Both Set...Validation methods call this method first, so it runs before every rule they
      // set.
      pSheet= (Excel.Worksheet)m_pBook.ActiveSheet;
      Excel.Range pRange = pSheet.get_Range(stCell);
      Excel.Validation pValid = pRange.Validation ;


      // If Delete or Add throws, the remaining steps are skipped and the cell may be left with no
      // rule; the exception does not reach the caller.
      try
      {
        // Delete removes any existing rule, and Add then installs an input-only rule with a stop
        // alert and no formulas; it accepts any value but gives the cell a Validation that a later
        // Modify can change.
        pValid.Delete();
        pValid.Add(Excel.XlDVType.xlValidateInputOnly, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, Type.Missing, Type.Missing);
        // Of these flags, only ShowError is overwritten by SetIntValidation and SetDblValidation;
        // the others stay as set here.
        pValid.IgnoreBlank = true; //空白セルを無視
        pValid.InCellDropdown = true; //下向き矢印を表示
        pValid.IMEMode = (int)Excel.XlIMEMode.xlIMEModeNoControl; //IMEモードを何もしない
        pValid.ShowInput = true;                       //入力時メッセージ表示設定を表示する
        pValid.ShowError = true;                       //入力エラーのメッセージ表示設定は表示する 
      }
      catch (System.Exception)		//Excell  COMException例外
      {
      }

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pValid);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pSheet);
    }

    //*************************************************************************
    //*******   セルコメント設定  *********************************************
    //*************************************************************************
    //引数1:		文字列の挿入位置を	列でしてします
    //引数2:		文字列の挿入位置を	行でしてします
    //引数3:		コメントの表示・非表示
    //引数4:		コメントの内容
    //戻り値:	成功時true
    public bool setComment(int nCol,int nRow,bool bVisible,string sText)
    {
      // Starts true and becomes false only when a step in the try throws.
      bool		bRet = true;

      // An empty sText becomes one space, so AddComment never gets an empty string; null is not
      // equal to "" and is passed on unchanged.
      if(sText=="")
      {
        sText	= " ";
      }
      //挿入行列名取得
      String	stCell = getCellAddressName(nCol, nRow);

      //挿入範囲を行、列名から取得
      Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;
      Excel.Range pRange = pWorksheet.get_Range(stCell,System.Type.Missing);
      try
      {
        //セルにテキスト挿入
        pRange.AddComment(sText);
        pRange.Comment.Visible	= bVisible;				//コント表示
        // ScaleWidth and ScaleHeight with msoFalse scale relative to the shape's current size, so
        // the new comment box becomes 45% of its starting width and 30% of its starting height,
        // kept anchored at its top-left corner.
        pRange.Comment.Shape.ScaleWidth(0.45f, MsoTriState.msoFalse, MsoScaleFrom.msoScaleFromTopLeft);	//幅
        pRange.Comment.Shape.ScaleHeight(0.3f, MsoTriState.msoFalse, MsoScaleFrom.msoScaleFromTopLeft);	//高
      }
      catch
      {
        // Any failure ends here, including one from AddComment itself; nothing is undone, so a
        // comment created before a later step failed stays on the cell.
        bRet = false;
      }
      finally
      {
        // The finally releases the range and the sheet on both the success and the failure path.
        System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
        System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
      }
      return bRet;
    }
    //*************************************************************************
    //*******   セルコメント取得　*********************************************
    //*************************************************************************
    //引数1:		文字列の取得位置を	列でしてします
    //引数2:		文字列の取得位置を	行でしてします
    //引数3:		コメントの内容
    //戻り値:	成功時true
    public bool getComment(int nCol, int nRow,ref string sText)
    {
      bool			bRet = true;

      // sText is cleared first, so a caller who reads it after a false return gets an empty
      // string, not its earlier value.
      sText = "";

      //取得行列名取得
      String	stCell = getCellAddressName(nCol, nRow);

      //取得範囲を行、列名から取得
      Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;
      Excel.Range pRange = pWorksheet.get_Range(stCell, System.Type.Missing);
      // Text with all three arguments missing reads the whole comment text without changing it; a
      // cell with no comment makes this call throw, and the catch turns that into false with sText
      // left empty.
      try
      {
        //セルからテキスト取得			
        sText = pRange.Comment.Text(System.Type.Missing,System.Type.Missing,System.Type.Missing);


      }
      catch
      {
        bRet = false;
      }
      finally
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
        System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
      }
      return bRet;
    }

    //*************************************************************************
    //*******   指定シートのコメント全表示、非表示　***************************
    //*************************************************************************
    public void ShowOrHideComments(string sSeetName, bool show)
    {
      // SetActiveSheet makes the named sheet active so the ActiveSheet read below targets it; the
      // method does not switch back to the sheet that was active before.
      SetActiveSheet(sSeetName);

      Excel.Worksheet ws = (Excel.Worksheet)m_pBook.ActiveSheet;
      // The Comments collection is numbered from 1, so i runs from 1 to Count inclusive; Count is
      // read again on each pass, and a sheet with no comments skips the loop.
      for (int i = 1; i <= ws.Comments.Count; i++)
      {
        ws.Comments[i].Visible = show;
      }

      System.Runtime.InteropServices.Marshal.ReleaseComObject(ws);
    }

    //*************************************************************************
    //*******   罫線削除　*****************************************************
    //*************************************************************************
    public void DeleteBorderLine(int nStartCol, int nStartRow, int nEndCol, int nEndRow, int nBorder)
    {
      // 0 and OFFICE_2002_NO are group codes: the method calls itself once for each single border
      // code and then returns, so the Excel work below is done once per code.
      if (nBorder== 0|| nBorder == OFFICE_2002_NO)		//罫線削除 
      {
        // 0 clears all six lines, the four edges and both diagonals; OFFICE_2002_NO clears only
        // the four edges, codes 1 to 4.
        int[]		arrayBorder	=  
          ( nBorder==0 ) ? 
          new int[]{ 1, 2, 3, 4, 5, 6 } :
          new int[]{ 1, 2, 3, 4 };

        for( int i=0;i<arrayBorder.Length ;i++ )
        {
          DeleteBorderLine( nStartCol, nStartRow, nEndCol, nEndRow, arrayBorder[i] );    
        }

        return;
      }

      //使用中のシート
      Excel.Worksheet pWorksheet = (Excel.Worksheet)(m_pBook.ActiveSheet);

      //アドレス指定
      String		stCell		= getCellAddressName(nStartCol, nStartRow);
      String		edCell		= getCellAddressName(nEndCol, nEndRow);

      // The range runs from the start cell to the end cell, so the edge codes act on the outer
      // edges of the whole block.
      Excel.Range pRange = pWorksheet.get_Range(stCell, edCell);

      Excel.Border border = null;

      // Codes 1 to 6 map to top, bottom, left, right, diagonal down and diagonal up; any other
      // code leaves border null, so nothing is changed but the range and sheet are still released.
      switch (nBorder)
      {
        case 1:		//セルの上部				=1
          border = pRange.Borders[Excel.XlBordersIndex.xlEdgeTop];
          break;
        case 2:		//セルの底部				=2
          border = pRange.Borders[Excel.XlBordersIndex.xlEdgeBottom];
          break;
        case 3:		//セルの左端				=3
          border = pRange.Borders[Excel.XlBordersIndex.xlEdgeLeft];
          break;
        case 4:		//セルの右端				=4
          border = pRange.Borders[Excel.XlBordersIndex.xlEdgeRight];
          break;
        case 5:	//下向き、左端から下へ		=5
          border = pRange.Borders[Excel.XlBordersIndex.xlDiagonalDown];
          break;
        case 6:	//上向き、左端から上へ		=6
          border = pRange.Borders[Excel.XlBordersIndex.xlDiagonalUp];
          break;
      }

      if (null != border)
      {
        border.LineStyle	= (int)Excel.XlLineStyle.xlLineStyleNone;					//罫線スタイル
      }

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
    }


    //*************************************************************************
    //*******   罫線描画　*****************************************************
    //*************************************************************************
    public void DrawBorderLine(int	lineStyle,int lineThin,Color	cr,int border)
    {
      //選択されているセルがない場所では何もしない
      if (null == m_pSelectRange)
      {
        // m_pSelectRange is a class field; when it is null, the method draws nothing and returns
        // before it fetches the sheet.
        return;
      }

      //使用中のシート
      Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;

      // Code 9 puts the same style, weight and color on each index from 1 to 4 as mapped by
      // getBorderIndex; any other value goes through getBorderIndex once.
      if (border == 9)		//外周
      {
        for (int i = 1; i < 5; i++)	//罫線の向きの数だけループ
        {
          // lineStyle, lineThin and cr pass through getLineStyle, getBorderWeight and
          // getExcelColorIndex before reaching Excel, so callers use the class's own codes and a
          // System.Drawing.Color, and Excel receives the color as a palette index, not as RGB.
          m_pSelectRange.Borders[getBorderIndex(i)].LineStyle = getLineStyle(lineStyle);			//罫線スタイル 
          m_pSelectRange.Borders[getBorderIndex(i)].Weight = getBorderWeight(lineThin);				//罫線の太さ
          m_pSelectRange.Borders[getBorderIndex(i)].ColorIndex = getExcelColorIndex(cr);				//色
        }
      }
      else                		    //外周以外はシンプル
      {
        m_pSelectRange.Borders[getBorderIndex(border)].LineStyle = getLineStyle(lineStyle);		//罫線スタイル 
        m_pSelectRange.Borders[getBorderIndex(border)].Weight = getBorderWeight(lineThin);		//罫線の太さ
        m_pSelectRange.Borders[getBorderIndex(border)].ColorIndex = getExcelColorIndex(cr);		//色
      }

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
    }

    //***************************************************************************
    //*******   罫線描画　*******************************************************
    //***************************************************************************
    public void DrawBorderLine(int nStartCol, int nStartRow, int nEndCol, int nEndRow, int lineStyle, int lineThin, Color cr, int border)
    {
      // Draws with the same rules as the overload that uses the selection, but on the block from
      // the start cell to the end cell, so no selection is needed; only the range and sheet it
      // fetched are released.
      Excel.Worksheet pWorksheet = (Excel.Worksheet)(m_pBook.ActiveSheet);

      //アドレス指定
      String stCell = getCellAddressName(nStartCol, nStartRow);
      String edCell = getCellAddressName(nEndCol, nEndRow);

      Excel.Range pRange = pWorksheet.get_Range(stCell, edCell);


      if (border == 9)		//外周
      {
        for (int i = 1; i < 5; i++)	//罫線の向きの数だけループ
        {
          pRange.Borders[getBorderIndex(i)].LineStyle = getLineStyle(lineStyle);			//罫線スタイル 
          pRange.Borders[getBorderIndex(i)].Weight = getBorderWeight(lineThin);				//罫線の太さ
          pRange.Borders[getBorderIndex(i)].ColorIndex = getExcelColorIndex(cr);				//色
        }
      }
      else                		    //外周以外はシンプル
      {
        pRange.Borders[getBorderIndex(border)].LineStyle = getLineStyle(lineStyle);		//罫線スタイル 
        pRange.Borders[getBorderIndex(border)].Weight = getBorderWeight(lineThin);		//罫線の太さ
        pRange.Borders[getBorderIndex(border)].ColorIndex = getExcelColorIndex(cr);		//色
      }

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);
    }

    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(string sCell, string sFileName, double dMargin, bool bCompress)
    {
      // An empty or missing file does not throw: a message with the path is written into the
      // target cell and false is returned, so the sheet shows what failed.
      if (string.IsNullOrEmpty(sFileName) || System.IO.File.Exists(sFileName) == false)
      {
        SetCellValue(sCell, string.Format("以下のファイルが見つかりませんでした\n{0}", sFileName));

        return false;
      }

      Excel.Worksheet pWorksheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
      Excel.Range pRange = pWorksheet.get_Range(sCell);

      // Position and size come from MergeArea, so a cell inside a merged block is treated as the
      // whole block; for a cell that is not merged, this is the cell itself.
      float			insertPointX	= Convert.ToSingle(pRange.MergeArea.Left);							//挿入位置
      float			insertPointY	= Convert.ToSingle(pRange.MergeArea.Top);							//挿入位置
      float			sizeHeight		= 0.0f;
      float			sizeWidth		= 0.0f;

      // The file is opened only to read its pixel height and width, which are then used as the
      // starting size; the using block closes the stream before AddPicture loads the file again.
      using(System.IO.FileStream stream = new System.IO.FileStream(sFileName,System.IO.FileMode.Open))
      {

        Image image					= Image.FromStream(stream);
        sizeHeight					= image.Height;
        sizeWidth						= image.Width;
        image.Dispose();
      }

      // The ratios start at 1 and grow only when the image is larger than the area, so an image
      // that already fits keeps its own size and is never enlarged.
      double			nRatioX			= 1;
      double			nRatioY			= 1;
      double			nRatioXY		= 0;

      if (Convert.ToSingle(pRange.MergeArea.Height) < sizeHeight)		//縦の縮小率
      {
        nRatioY		= sizeHeight / Convert.ToSingle(pRange.MergeArea.Height);
      }
      if (Convert.ToSingle(pRange.MergeArea.Width) < sizeWidth)		//横の縮小率
      {
        nRatioX		= sizeWidth / Convert.ToSingle(pRange.MergeArea.Width);
      }
      // The larger ratio wins so that both sides fit; with an area 100 wide and 50 high and a 400
      // by 100 image, nRatioX = 4 and nRatioY = 2, so dividing by 4 gives 100 by 25.
      nRatioXY		= (nRatioX > nRatioY) ? nRatioX : nRatioY;

      sizeHeight	/=	Convert.ToSingle(nRatioXY);
      sizeWidth		/=	Convert.ToSingle(nRatioXY);


      // Leftover space is split evenly: in that example the width leaves 0, so X stays at Left,
      // while the height leaves 25, so Y moves down 12.5.
      if (Convert.ToSingle(pRange.MergeArea.Width) - sizeWidth > 0)			//左右中央
      {
        insertPointX += (Convert.ToSingle(pRange.MergeArea.Width) - sizeWidth) / 2;
      }
      if (Convert.ToSingle(pRange.MergeArea.Height) - sizeHeight > 0)		//上下中央
      {
        insertPointY += (Convert.ToSingle(pRange.MergeArea.Height) - sizeHeight) / 2;
      }

      Excel.Shapes pShapes = pWorksheet.Shapes;
      // The margin is applied after the fit, moving X and Y in by dMargin and cutting both sizes
      // by twice dMargin; with the default 2.5 the example becomes 95 by 20 at Left + 2.5, Top +
      // 15. The msoFalse and msoTrue arguments add the picture unlinked and saved in the workbook.
      Excel.Shape pShape = pShapes.AddPicture(sFileName, MsoTriState.msoFalse, MsoTriState.msoTrue,
                                              insertPointX + Convert.ToSingle(dMargin),
                                              insertPointY + Convert.ToSingle(dMargin),
                                              sizeWidth - Convert.ToSingle(dMargin * 2),
                                              sizeHeight - Convert.ToSingle(dMargin * 2));
      // LockAspectRatio governs later resizing of the shape; the width and height given to
      // AddPicture are used as they are.
      pShape.LockAspectRatio	= MsoTriState.msoTrue;

      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

      return true;
    }

    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(string sCell, string sFileName, double dMarginL, 
    double dMarginR,double dMarginT,double dMarginB, bool bCompress)
    {
      // Handles a missing file the same way as the single-margin overload: a message is written
      // into the cell and false is returned.
      if (String.IsNullOrEmpty(sFileName) || System.IO.File.Exists(sFileName) == false)
      {
        SetCellValue(sCell, "以下のファイルが見つかりませんでした\n" + sFileName);
        return false;
      }

      Excel.Worksheet pWorksheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
      Excel.Range	pRange = pWorksheet.get_Range(sCell);

      float			sizeHeight = 0.0f;
      float			sizeWidth = 0.0f;

      // The Bitmap is created only to read the pixel size and is disposed by the using block
      // before Excel opens the file.
      using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(sFileName))
      {
        sizeHeight = image.Height;
        sizeWidth = image.Width;
      }

      // The margins are added to the start point here and taken out of the available space below,
      // so the fitted picture sits inside them and no further adjustment is needed at AddPicture.
      float			insertPointX	= (float)( Convert.ToSingle(pRange.MergeArea.Left ) + dMarginL);							//挿入位置
      float			insertPointY	= (float)( Convert.ToSingle(pRange.MergeArea.Top  ) + dMarginT);							//挿入位置
      // maxWidth holds the merge area's height less the top and bottom margins, and maxHeight
      // holds its width less the left and right margins; the checks below compare image height
      // with maxWidth and image width with maxHeight. An area 100 wide and 60 high with margins L
      // 2, R 2, T 5, B 5 gives maxWidth 50 and maxHeight 96.
      float			maxWidth			= Convert.ToSingle(pRange.MergeArea.Height)- (float)(dMarginT + dMarginB);	//領域高さ
      float			maxHeight			= Convert.ToSingle(pRange.MergeArea.Width)-	(float)(dMarginL + dMarginR);	//領域幅
      double		nRatioX				= 1;
      double		nRatioY				= 1;
      double		nRatioXY = 0;

      if (maxWidth < sizeHeight)		//縦の縮小率
      {
        nRatioY		= sizeHeight / maxWidth;
      }
      if (maxHeight < sizeWidth)		//横の縮小率
      {
        nRatioX		= sizeWidth / maxHeight;
      }
      // For a 200 by 100 image in that example, nRatioY = 100 / 50 = 2 and nRatioX = 200 / 96,
      // about 2.08; the larger ratio wins, giving a picture about 96 wide and 48 high.
      nRatioXY		= (nRatioX > nRatioY) ? nRatioX : nRatioY;

      sizeHeight	/=	Convert.ToSingle(nRatioXY);
      sizeWidth		/=	Convert.ToSingle(nRatioXY);


      // Centering uses the space inside the margins: in the example no width is left over and 2
      // points of height are, so Y moves down 1 from Top + 5.
      if (maxHeight - sizeWidth > 0)			//左右中央
      {
        insertPointX += (maxHeight - sizeWidth) / 2;
      }
      if (maxWidth - sizeHeight > 0)		//上下中央
      {
        insertPointY += (maxWidth - sizeHeight) / 2;
      }

      Excel.Shapes pShapes = pWorksheet.Shapes;
      // Unlike the single-margin overload, the fitted size goes to AddPicture unchanged, because
      // the margins were already taken out.
      Excel.Shape pShape = pShapes.AddPicture(sFileName, MsoTriState.msoFalse, MsoTriState.msoTrue, insertPointX, insertPointY,
                sizeWidth, sizeHeight);
      pShape.LockAspectRatio = MsoTriState.msoTrue;

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

      return true;
    }

    /// <summary>
    /// Fits a picture to the block between two corner cells, with the same steps as the
    /// single-margin overload: shrink only, center, then inset by dMargin; a missing file writes
    /// its message into sCellLT alone.
    /// </summary>
    public bool InsertPicture(string sCellLT, string sCellRB, string sFileName, double dMargin, bool bCompress)
    {
      if (String.IsNullOrEmpty(sFileName) || System.IO.File.Exists(sFileName) == false)
      {
        SetCellValue(sCellLT , "以下のファイルが見つかりませんでした\n" + sFileName);
        return false;
      }

      Excel.Worksheet pWorksheet = (Excel.Worksheet)(m_pBook.ActiveSheet);
      // The two-argument get_Range builds the rectangle whose corners are sCellLT and sCellRB.
      Excel.Range	pRange = pWorksheet.get_Range(sCellLT,sCellRB);

      float			sizeHeight = 0.0f;
      float			sizeWidth = 0.0f;

      using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(sFileName))
      {
        sizeHeight = image.Height;
        sizeWidth = image.Width;
      }

      float			insertPointX	= Convert.ToSingle(pRange.MergeArea.Left);							//挿入位置
      float			insertPointY	= Convert.ToSingle(pRange.MergeArea.Top);							//挿入位置
      double		nRatioX				= 1;
      double		nRatioY				= 1;
      double		nRatioXY		= 0;

      // If the image is smaller than the block on both sides, both ratios stay 1 and the picture
      // keeps its pixel size before the margin is taken off.
      if (Convert.ToSingle(pRange.MergeArea.Height) < sizeHeight)		//縦の縮小率
      {
        nRatioY		= sizeHeight / Convert.ToSingle(pRange.MergeArea.Height);
      }
      if (Convert.ToSingle(pRange.MergeArea.Width) < sizeWidth)		//横の縮小率
      {
        nRatioX		= sizeWidth / Convert.ToSingle(pRange.MergeArea.Width);
      }
      nRatioXY		= (nRatioX > nRatioY) ? nRatioX : nRatioY;

      sizeHeight	/=	Convert.ToSingle(nRatioXY);
      sizeWidth		/=	Convert.ToSingle(nRatioXY);


      if (Convert.ToSingle(pRange.MergeArea.Width) - sizeWidth > 0)			//左右中央
      {
        insertPointX += (Convert.ToSingle(pRange.MergeArea.Width) - sizeWidth) / 2;
      }
      if (Convert.ToSingle(pRange.MergeArea.Height) - sizeHeight > 0)		//上下中央
      {
        insertPointY += (Convert.ToSingle(pRange.MergeArea.Height) - sizeHeight) / 2;
      }

      Excel.Shapes pShapes = pWorksheet.Shapes;
      Excel.Shape pShape = pShapes.AddPicture(sFileName, MsoTriState.msoFalse, MsoTriState.msoTrue,
                                              insertPointX + Convert.ToSingle(dMargin),
                                              insertPointY + Convert.ToSingle(dMargin),
                                              sizeWidth - Convert.ToSingle(dMargin * 2),
                                              sizeHeight - Convert.ToSingle(dMargin * 2));
      pShape.LockAspectRatio	= MsoTriState.msoTrue;

      //割当を解除
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

      return true;
    }


    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(string sCell, string sFileName)
    {
      // The short overloads fill in a margin of 2.5 and no compression.
      return InsertPicture(sCell, sFileName, 2.5, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(string sCell, string sFileName, double dMargin)
    {
      return InsertPicture(sCell, sFileName, dMargin, false);
    }

    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(int nCol, int nRow, string sFileName)
    {
      // The column and row become an address with getCellAddressName before reaching the string
      // overload.
      return InsertPicture(getCellAddressName(nCol, nRow), sFileName, 2.5, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(int nCol, int nRow, string sFileName, double dMargin)
    {
      return InsertPicture(getCellAddressName(nCol, nRow), sFileName, dMargin, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool InsertPicture(int nCol, int nRow, string sFileName, double dMargin, bool bCompress)
    {
      return InsertPicture(getCellAddressName(nCol, nRow), sFileName, dMargin, bCompress);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(int nCol, int nRow, string sFileName, double dMargin, bool bCompress)
    {
      // The AddPicture overloads forward in the same way, but to the AddPicture that scales by the
      // smaller ratio and can enlarge a small image.
      return AddPicture(getCellAddressName(nCol,nRow), sFileName, dMargin, bCompress);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(int nCol, int nRow, string sFileName, double dMargin)
    {
      return AddPicture(getCellAddressName(nCol,nRow), sFileName, dMargin, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(int nCol, int nRow, string sFileName)
    {
      return AddPicture(getCellAddressName(nCol,nRow), sFileName, 2.5, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(string sCell, string sFileName, double dMargin)
    {
      return AddPicture(sCell, sFileName, dMargin, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(string sCell, string sFileName)
    {
      return AddPicture(sCell, sFileName, 2.5, false);
    }
    //***************************************************************************
    //*******   画像挿入　*******************************************************
    //***************************************************************************
    public bool AddPicture(string sCell, string sFileName, double dMargin,bool bCompress)
    {
      // Handles a missing file the same way as InsertPicture: a message goes into the cell and
      // false is returned, before any shape is created.
      if (string.IsNullOrEmpty(sFileName) || System.IO.File.Exists(sFileName) == false)
      {
        SetCellValue(sCell, string.Format("以下のファイルが見つかりませんでした\n{0}", sFileName));

        return false;
      }

      Excel.Worksheet pWorksheet  = (Excel.Worksheet)(m_pBook.ActiveSheet);
      Excel.Range pInsertPointRange = pWorksheet.get_Range(sCell);		//挿入位置を含むセル

      float		sizeHeight	= 0.0f;
      float		sizeWidth		= 0.0f;

      using( System.Drawing.Bitmap image	= new System.Drawing.Bitmap(sFileName) )
      {
        sizeHeight	= image.Height;
        sizeWidth		= image.Width;
      }

      // Here maxWidth and maxHeight are the merge area's own width and height; the margin is taken
      // out in the ratio further down.
      float	insertPointX	= Convert.ToSingle(pInsertPointRange.MergeArea.Left);							//挿入位置
      float	insertPointY	= Convert.ToSingle(pInsertPointRange.MergeArea.Top);							//挿入位置
      float	maxWidth			= Convert.ToSingle(pInsertPointRange.MergeArea.Width);	//領域幅
      float	maxHeight			= Convert.ToSingle(pInsertPointRange.MergeArea.Height);	//領域高さ

      Excel.Shapes	pShapes	= pWorksheet.Shapes;
      // The picture is first added at 5,5 inside a 10000 by 10000 box as a placeholder; the scale
      // calls below then reset it to the picture's own size.
      Excel.Shape		pShape	= pShapes.AddPicture(
      sFileName, 
      Microsoft.Office.Core.MsoTriState.msoFalse, 
      Microsoft.Office.Core.MsoTriState.msoTrue, 
      5, 5, 10000, 10000 );

      pShape.Select(Microsoft.Office.Core.MsoTriState.msoTrue);

      //Original SIZEにする
      pShape.ScaleHeight( 1 , Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
      // A factor of 1 with msoTrue sizes the shape relative to the original picture, which undoes
      // the placeholder box.
      pShape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);

      //縮尺を変更
      double dblRetioWidth = (maxWidth - (2 * dMargin)) / sizeWidth;
      // Unlike InsertPicture, these ratios are not capped at 1, so a small image is enlarged to
      // fill the area. For an area 100 by 50 with margin 2.5 and a 400 by 100 image, the width
      // ratio is 95 / 400 = 0.2375 and the height ratio 45 / 100 = 0.45.
      double dblRetioHight = (maxHeight - (2 * dMargin)) / sizeHeight;
      // Taking the smaller ratio keeps both sides inside the margins; in the example the picture
      // becomes 95 by 23.75.
      double dblRetio = System.Math.Min(dblRetioWidth, dblRetioHight);	//縮小する場合が多いので小さい方をセット

      pShape.Width = (float)(sizeWidth * dblRetio);
      pShape.Height = (float)(sizeHeight * dblRetio);

      // The offsets are all the leftover space, margins included, so half of each centers the
      // picture; in the example 5 and 26.25 become moves of 2.5 and 13.125.
      double dblOffsetX = maxWidth - (sizeWidth * dblRetio);		//左からのオフセット
      double dblOffsetY = maxHeight - (sizeHeight * dblRetio);	//上からのオフセット
    
      // 左上に移動
      pShape.Left = insertPointX;
      // Left and Top first snap the shape to the area's top-left corner, and the increments then
      // add the half offsets.
      pShape.Top = insertPointY;

      //中央・・・
      pShape.IncrementLeft((float)(dblOffsetX / 2));
      pShape.IncrementTop((float)(dblOffsetY / 2 ));

      pShape.LockAspectRatio	= Microsoft.Office.Core.MsoTriState.msoTrue;

      //圧縮する場合JPEG形式で貼り直す
      if (bCompress == true)
      {
        // With compression on, the shape is found again by name in the sheet's Shapes, which is
        // numbered from 1, hence Item(i + 1).
        string		strShapeName = pShape.Name;
        int				nShapeCount = pWorksheet.Shapes.Count;
        for (int i = 0; i < nShapeCount; i++)
        {
          Excel.Shape pShapeChecker = pWorksheet.Shapes.Item((i + 1));
          string			strCheckName = pShapeChecker.Name;
          if (strShapeName == strCheckName)
          {
            //画像をクリップボードにコピー
            pShapeChecker.Left = 5;
            pShapeChecker.Top = 5;
            // Cut moves the picture to the clipboard, and PasteSpecial pastes it back as a new
            // shape in the format named by its first argument; this step depends on the clipboard.
            pShapeChecker.Cut();
            pWorksheet.PasteSpecial("図 (JPEG)", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Type.Missing,Type.Missing,Type.Missing,Type.Missing);

            //貼り付けた画像を移動する
            int				nNewShapeCount = pWorksheet.Shapes.Count;
            // The pasted picture is taken to be the last shape, at index Count, and is moved to
            // the same centered point the original was given.
            Excel.Shape pNewShapeChecker = pWorksheet.Shapes.Item(nNewShapeCount);
            pNewShapeChecker.Select(Microsoft.Office.Core.MsoTriState.msoTrue);

            pNewShapeChecker.Left = insertPointX + ((float)dblOffsetX / 2);
            pNewShapeChecker.Top = insertPointY + ((float)dblOffsetY / 2);

            pNewShapeChecker.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;

            //クリップボードをクリア
                         Clipboard.Clear();
                         System.Runtime.InteropServices.Marshal.ReleaseComObject(pNewShapeChecker);
                         // Selecting the insert range moves the selection away from the pasted
                         // picture.
                         pInsertPointRange.Select();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapeChecker);
            // The loop stops at the first name match, so only one shape is replaced.
            break;
          }
          System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapeChecker);
        }
      }

      // When compression ran, pShape still refers to the cut original; releasing it only drops
      // this reference.
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShape);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pShapes);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pInsertPointRange);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

      return true;
    }


    //指定名のテキストボックスに文字列を設定
    private bool SetTextToTextBox(string sShapeName, string sText)
    {
      Excel.Worksheet pWorksheet = (Excel.Worksheet)m_pBook.ActiveSheet;
      // The text box is looked up by shape name on the active sheet; any exception from the lookup
      // or the assignment goes to the caller, so true is returned only when the text was set.
      Excel.TextBox pTextBox = (Excel.TextBox)pWorksheet.TextBoxes(sShapeName);

      pTextBox.Text = sText;

      System.Runtime.InteropServices.Marshal.ReleaseComObject(pTextBox);
      System.Runtime.InteropServices.Marshal.ReleaseComObject(pWorksheet);

      return true;
    }

    //-----------------------------------------------------------
    //ユーザーフォーム用の追加処理
    //-----------------------------------------------------------


    //チェックボックスを指定位置に作成
    public bool AddCheckBox(string sCell)
    {
      // Forwards with an empty string and false as the two extra arguments of the three-argument
      // overload.
      return AddCheckBox(sCell,"",false);
    }
  }
}
