/*
 * Picks an example by the first argument and returns its exit code. No argument or an unknown one
 * prints usage and returns 2.
 */
using System;

namespace Examples
{
    /// <summary>
    /// ライブラリごとの短い例。第1引数で選ぶ: coords, cost, exif FILE.jpg
    /// </summary>
    static class Program
    {
        /// <summary>
        /// COM calls to Excel and WPF both need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the empty string falls through to the usage message.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "coords": return CoordsExample.Run();
                case "cost": return CostExample.Run(args);
                case "exif": return ExifExample.Run(args);
                case "parts": return PartsExample.Run();
                case "excel": return ExcelExample.Run(args);
                default:
                    Console.Error.WriteLine("usage: Examples.exe coords | cost [d c b a [years]] | exif FILE.jpg | parts | excel BOOK.xlsx");
                    return 2;
            }
        }
    }
}
