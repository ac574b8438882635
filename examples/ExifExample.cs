/*
 * Loads the EXIF data of the file named by the second argument and prints each line it yields.
 * Returns 1 when no file is given or loading fails.
 */
using System;
using Fennorio.ImageMetadata;

namespace Examples
{
    /// <summary>
    /// 写真の EXIF 情報を表示する（WPF を使うので Windows 用）
    /// </summary>
    static class ExifExample
    {
        public static int Run(string[] args)
        {
            var exif = new ObdenorExifMetadata();
            if (args.Length < 2 || !exif.setMetadata(args[1]))
            {
                Console.Error.WriteLine("EXIF を読めませんでした: " + (args.Length < 2 ? "(ファイル名なし)" : args[1]));
                return 1;
            }
            foreach (string line in exif._exifinfo())
            {
                Console.WriteLine(line);
            }
            return 0;
        }
    }
}
