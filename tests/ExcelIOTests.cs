using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Tests
{
    // Excel を起動しないで動く部分だけ（Excel はこの環境にない）
    public class ExcelIOTests
    {
        private readonly ExcelIO.ExcelIO excel = new ExcelIO.ExcelIO();

        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(52, "AZ")]
        [InlineData(53, "BA")]
        [InlineData(702, "ZZ")]
        [InlineData(703, "AAA")]
        [InlineData(0, "")]
        public void Excelがなければ列番号を列名に自分で変換する(int nCol, string expected)
        {
            // Column names count in base 26 with no zero digit: 26 is Z, 27 is AA and 702 is ZZ. 0
            // gives an empty name.
            Assert.Equal(expected, excel.getColumnName(nCol));
        }

        [Fact]
        public void セルと範囲のアドレスを作る()
        {
            Assert.Equal("AB12", excel.getCellAddressName(28, 12));
            Assert.Equal("B3:D7", excel.GetRangeAddress(2, 4, 3, 7));
            Assert.Equal("'集計'!B3:D7", excel.GetRangeAddress("集計", 2, 4, 3, 7));
            // The arguments are first column, last column, first row, last row. The chart form
            // puts rows first in R1C1 style with a leading '='.
            Assert.Equal("='集計'!R3C2:R7C4", excel.GetChartRangeAddress("集計", 2, 4, 3, 7));
        }

        [Fact]
        public void 色はExcelの56色パレットで一番近いインデックスになる()
        {
            Assert.Equal(1, excel.getExcelColorIndex(Color.Black));
            Assert.Equal(2, excel.getExcelColorIndex(Color.White));
            Assert.Equal(3, excel.getExcelColorIndex(Color.Red));
            Assert.Equal(5, excel.getExcelColorIndex(Color.Blue));
            Assert.Equal(46, excel.getExcelColorIndex(Color.FromArgb(0xFF, 0x66, 0x00)));
            // A color with no exact match takes the nearest palette entry, so this dark color
            // lands on black.
            Assert.Equal(1, excel.getExcelColorIndex(Color.FromArgb(20, 10, 30)));
            Assert.Equal(16, excel.getExcelColorIndex(Color.FromArgb(130, 125, 128)));
            Assert.Equal(19, excel.getExcelColorIndex(Color.LightYellow));
        }

        [Fact]
        public void 罫線の番号をExcelの位置と種類と太さにする()
        {
            // Border numbers 1 to 6 map to top, bottom, left, right, then the two diagonals.
            Assert.True(new[] { XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeRight, XlBordersIndex.xlDiagonalDown, XlBordersIndex.xlDiagonalUp }
                .SequenceEqual(new[] { 1, 2, 3, 4, 5, 6 }.Select(excel.getBorderIndex)));
            Assert.Equal(XlLineStyle.xlLineStyleNone, excel.getLineStyle(0));
            Assert.Equal(XlLineStyle.xlContinuous, excel.getLineStyle(1));
            Assert.Equal(XlLineStyle.xlDot, excel.getLineStyle(3));
            Assert.Equal(XlBorderWeight.xlHairline, excel.getBorderWeight(1));
            Assert.Equal(XlBorderWeight.xlThin, excel.getBorderWeight(2));
            Assert.Equal(XlBorderWeight.xlThick, excel.getBorderWeight(4));
        }

        [Fact]
        public void Excelを起動できなければブックは開けない()
        {
            // Without Excel, OpenFile returns false instead of throwing, and ShutDownExcel runs
            // even though no instance was started.
            Assert.False(excel.OpenFile("/tmp/存在しない.xlsx"));
            excel.ShutDownExcel(false);
        }
    }
}
