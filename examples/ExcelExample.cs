using System;
using System.Drawing;

namespace Examples
{
    /// <summary>
    /// Excel でブックを開き、いくつかのセルに書いて書式と罫線を付け、保存して閉じる（Excel のある Windows 用）
    /// </summary>
    static class ExcelExample
    {
        public static int Run(string[] args)
        {
            var excel = new ExcelIO.ExcelIO();
            // The length test comes first, so args[1] is never read when it is missing. A relative
            // name is resolved against this process's current folder before it is handed to Excel.
            if (args.Length < 2 || !excel.OpenFile(System.IO.Path.GetFullPath(args[1])))
            {
                Console.Error.WriteLine("Excel を起動してブックを開けませんでした: " + (args.Length < 2 ? "(ファイル名なし)" : args[1]));
                // Exit code 1 covers both a missing file name and a failed open.
                return 1;
            }

            excel.SetCellValue(1, 1, "部材");
            excel.SetCellValue(2, 1, "劣化度");
            excel.SetCellValue(1, 2, "上部工");
            excel.SetCellValue(2, 2, "b");
            excel.SetCellFontStyle(1, 1, false, true, false);
            excel.SetCellBackColor(1, 2, 1, 1, Color.LightYellow);
            excel.DrawBorderLine(1, 1, 2, 2, 1, 2, Color.Black, 9);
            excel.ShutDownExcel(true);

            Console.WriteLine(args[1] + " に書き込んで保存しました。");
            return 0;
        }
    }
}
