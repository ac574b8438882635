/*
 * Reads EXIF data from the first frame of a JPEG through WPF's BitmapMetadata and exposes the
 * capture date, GPS position, image direction and orientation as properties. setMetadata must be
 * called first: it opens the file, keeps the frame's metadata in bitmapMetadata, and fills the
 * properties by querying fixed metadata paths. Rational tags come back packed in 64-bit values,
 * which the private helpers split into numerator and denominator, and degree-minute-second triples
 * are folded into decimal degrees. The date helpers and _exifinfo only read what setMetadata has
 * filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Fennorio.ImageMetadata
{
    /// <summary>
    /// カメラ機能を使って作成された画像ファイルには EXIF（Exchangeable Image File Format） が補完されているので、
    /// 画像が撮影された位置情報を EXIF の GPS 情報として取得できる。ただし、GPS デバイスが付随していないカメラで
    /// 作成された画像ファイルには GPS の位置情報は補完されていない
    /// -------------------------------------------------------------------------------
    /// 注意
    /// exifには、xmpデータも含んでいるが、******jpgファイルのみ対応*****、pngファイルには未対応
    /// </summary>
    /// <see cref="https://msdn.microsoft.com/ja-JP/library/ee719904(v=vs.85).aspx"/>
    public class ObdenorExifMetadata
    {
        /// <summary>
        /// Set by setMetadata and read by ConvertGeoTagPosition and GetString; it stays null until
        /// setMetadata finds metadata.
        /// </summary>
        private BitmapMetadata bitmapMetadata;
        // http://www.cipa.jp/std/documents/j/DC-008-2012_J.pdf
        public const int ORIENTATION_NORMAL = 1;
        public const int ORIENTATION_MH = 2;
        public const int ORIENTATION_R180 = 3;
        public const int ORIENTATION_MV = 4;
        public const int ORIENTATION_MH_R270 = 5;
        public const int ORIENTATION_R90 = 6;
        public const int ORIENTATION_MH_R90 = 7;
        public const int ORIENTATION_R270 = 8;
        /// <summary>
        /// Raw DateTaken text, kept unparsed and parsed on demand by getImageDateTime.
        /// </summary>
        public string ImageDateString { get; set; }
        /// <summary>
        /// Returns null when no date can be parsed, otherwise the date part in the current
        /// culture's short date pattern.
        /// </summary>
        public string getShortImageDateString()
        {
            string dtstring = null;
            DateTime? dt = getImageDateTime();
            if (dt.HasValue)
            {
                dtstring = dt.Value.ToShortDateString();
            }
            return dtstring;
        }
        /// <summary>
        /// Parses with the current culture; a null string or a parse failure yields null, and a
        /// failure only writes the exception message to the console.
        /// </summary>
        public DateTime? getImageDateTime()
        {
            DateTime? dt = null;
            if (this.ImageDateString != null)
            {
                try
                {
                    dt =DateTime.Parse(this.ImageDateString);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                
            }
            return dt;
        }
        /// <summary>
        /// True only when the GPS version tag exists and its first byte is 2; the coordinates are
        /// filled whether or not this holds.
        /// </summary>
        public Boolean IsValid{ get; set;}
        public Byte[] GpsVersion { get; set; }
        public string LatitudeRef{ get; set;}
        public double Latitude { get; set; }
        public string LongitudeRef { get; set; }
        public double Longitude { get; set; }
        public string ImgDirectionRef { get; set; }
        /// <summary>
        /// Stays -1 when the direction tag is absent.
        /// </summary>
        public double ImgDirection { get; set; }
        /// <summary>
        /// Falls back to ORIENTATION_NORMAL when the orientation tag is absent.
        /// </summary>
        public int ImgOrientation { get; set; }

        /// <summary>
        /// WIC metadata query paths: the number in braces is the tag id inside the GPS sub-IFD or
        /// the main IFD, and the type name sets how the value is read.
        /// </summary>
        private const string ExifPath_GpsVersion = "/app1/ifd/gps/subifd:{uint=0}";
        private const string ExifPath_GpsLatitudeRef = "/app1/ifd/gps/subifd:{char=1}";
        private const string ExifPath_GpsLatitude = "/app1/ifd/gps/subifd:{ulong=2}";
        private const string ExifPath_GpsLongitudeRef = "/app1/ifd/gps/subifd:{char=3}";
        private const string ExifPath_GpsLongitude = "/app1/ifd/gps/subifd:{ulong=4}";
        private const string ExifPath_GpsAltitudeRef = "/app1/ifd/gps/subifd:{uint=5}";
        private const string ExifPath_GpsAltitude = "/app1/ifd/gps/subifd:{ulong=6}";
        private const string ExifPath_GpsTimeStamp = "/app1/ifd/gps/subifd:{ulong=7}";
        private const string ExifPath_GpsMeasureMode = "/app1/ifd/gps/subifd:{char=10}";
        private const string ExifPath_GpsImgDirectionRef = "/app1/ifd/gps/subifd:{char=16}";
        private const string ExifPath_GpsImgDirection = "/app1/ifd/gps/subifd:{ulong=17}";
        private const string ExifPath_ImgOrientation = "/app1/ifd/{ushort=274}";

        public ObdenorExifMetadata()
        {
        }

        /// <summary>
        /// Returns false for an empty or missing path or when the first frame has no metadata;
        /// exceptions from opening or decoding the file are not caught.
        /// </summary>
        public bool setMetadata(string filepath)
        {
            Boolean result = false;
            if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
            {
                using (var stream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    // Only the first frame is read, and every GetQuery call below runs inside the
                    // using block while the stream is open.
                    BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None);

                    this.bitmapMetadata = (BitmapMetadata)decoder.Frames[0].Metadata;
                    if (bitmapMetadata != null)
                    {
                        this.ImageDateString = this.bitmapMetadata.DateTaken;


                        this.GpsVersion = this.bitmapMetadata.GetQuery(ExifPath_GpsVersion) as byte[];
                        this.IsValid = this.GpsVersion != null && this.GpsVersion[0] == 2;

                        this.Latitude = this.ConvertGeoTagPosition(ExifPath_GpsLatitude);
                        this.LatitudeRef = this.bitmapMetadata.GetQuery(ExifPath_GpsLatitudeRef) as string;

                        this.Longitude = this.ConvertGeoTagPosition(ExifPath_GpsLongitude);
                        this.LongitudeRef = this.bitmapMetadata.GetQuery(ExifPath_GpsLongitudeRef) as string;

                        double[] direction = ToRational(this.bitmapMetadata.GetQuery(ExifPath_GpsImgDirection));
                        // The tag holds one rational, so only the single element of the converted
                        // array is kept.
                        this.ImgDirection = direction == null ? -1 : direction[0];
                        this.ImgDirectionRef = this.bitmapMetadata.GetQuery(ExifPath_GpsImgDirectionRef) as string;

                        var imgOrientation = this.bitmapMetadata.GetQuery(ExifPath_ImgOrientation);
                        this.ImgOrientation = imgOrientation != null ? Convert.ToInt32(imgOrientation) : ORIENTATION_NORMAL;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds display lines in Japanese for the date, GPS validity and both coordinates with
        /// their references; direction and orientation are left out, and null strings concatenate
        /// as empty text.
        /// </summary>
        public List<String> _exifinfo()
        {
            List <String> msgs = new List<String>();
            msgs.Add("イメージが取得された日時:" + this.ImageDateString);
            msgs.Add("EXIF の GPS 情報が有効か:" + (this.IsValid ? "有効" : "無効"));

            msgs.Add("EXIF の GPS 情報における「緯度の進行方向 」:" + this.LatitudeRef);
            msgs.Add("EXIF の GPS 情報における「緯度」:" + this.Latitude);

            msgs.Add("EXIF の GPS 情報における「経度の進行方向」:" + this.LongitudeRef);
            msgs.Add("EXIF の GPS 情報における「経度」:" + this.Longitude);

            return msgs;
        }

        /// <summary>
        /// Convert from geo coding to decimal type.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private double ConvertGeoTagPosition(string query)
        {
            // The tag is read as three packed rationals for degrees, minutes and seconds; a
            // missing tag yields 0.
            var ret = this.bitmapMetadata.GetQuery(query) as ulong[];
            if (ret == null)
            {
                return 0;
            }

            var deg = NormalizeGpsValue(ret[0]); // Degrees
            var min = NormalizeGpsValue(ret[1]); // Minutes
            var sec = NormalizeGpsValue(ret[2]); // Seconds
            
            // Example: 35, 30 and 36 give 35 + 0.5 + 0.01 = 35.51 degrees. No sign is applied; the
            // references are stored separately and never combined with the number.
            return deg + (min / 60) + (sec / 3600);
        }

        private double NormalizeGpsValue(ulong value)
        {
            // The lower four bytes in the machine's byte order are the numerator and the upper
            // four the denominator, so a value with low half 3530 and high half 100 gives 35.3.
            // Because the division is in double, a zero denominator gives infinity or NaN instead
            // of throwing.
            byte[] datas = BitConverter.GetBytes(value);
            var numerator = BitConverter.ToInt32(datas, 0);
            var denominator = BitConverter.ToInt32(datas, 4);
            return numerator / (double)denominator;
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the query returns a non-string, while
        /// null passes through.
        /// </summary>
        private string GetString(string query)
        {
            return (string) this.bitmapMetadata.GetQuery(query);
        }

        /// <summary>
        /// Expects one boxed ulong and returns a one-element array, or null for null input; any
        /// other boxed type fails the unboxing cast.
        /// </summary>
        public static double[] ToRational(object obj)
        {
            if (obj == null) return null;
            var longArray = new ulong[] { (ulong)obj };
            return longArray.Select(x => splitLongAndDivide(x)).ToArray();
        }

        /// <summary>
        /// Same split as NormalizeGpsValue: the low 32 bits over the high 32 bits, both read as
        /// signed ints.
        /// </summary>
        private static double splitLongAndDivide(ulong number)
        {
            byte[] datas = BitConverter.GetBytes(number);
            int numerator = BitConverter.ToInt32(datas, 0);
            int denominator = BitConverter.ToInt32(datas, 4);
            return (double)numerator / denominator;
        }
    }
}
