using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fennorio.CoordCreate;
using Xunit;

namespace Tests
{
    public class CoordCreateTests
    {
        /// <summary>
        /// An empty list gives "", not null, which is how the Hutai row expects an empty but
        /// non-null result; null stays null so a failed generator shows up in Assert.Equal.
        /// </summary>
        private static string Describe(List<Coord> coords)
        {
            return coords == null ? null : string.Join(" ", coords.Select(c => string.Format("{0}({1},{2})", c.Name, c.Pt.X, c.Pt.Y)));
        }

        // 生成処理ごとに、正しい入力での要素名と座標、部材マークかブロック記号がないときの結果
        public static IEnumerable<object[]> 生成処理() => new List<object[]>
        {
            new object[] { "AllBouhatei", (Func<string, string, List<Coord>>)((m, b) => MakeAllBouhatei.getCoords(m, b)), "B1M1(175,225) B1M2(475,225)" },
            new object[] { "Housen", (Func<string, string, List<Coord>>)((m, b) => MakeHousen.getCoords(m, b)), "B1M1(50,125) B1M2(750,125)" },
            new object[] { "AnchorU", (Func<string, string, List<Coord>>)((m, b) => MakeAnchorU.getCoords(m, b)), "B1M1(400,525)" },
            new object[] { "CaissonBouhatei", (Func<string, string, List<Coord>>)((m, b) => MakeCaissonBouhatei.getCoords(m, b)), "B1M(670,225)" },
            new object[] { "UpperBouhatei", (Func<string, string, List<Coord>>)((m, b) => MakeUpperBouhatei.getCoords(m, b)), "B1M(325,225)" },
            new object[] { "UpperU", (Func<string, string, List<Coord>>)((m, b) => MakeUpperU.getCoords(m, b)), "B1M(400,100)" },
            new object[] { "Hutai", (Func<string, string, List<Coord>>)((m, b) => MakeHutai.getCoords(m, b)), "" },
            new object[] { "Caisson係留", (Func<string, string, List<Coord>>)((m, b) => MakeCaisson.getCoords(m, b, false)), "B1M(400,475)" },
            new object[] { "Caisson外郭", (Func<string, string, List<Coord>>)((m, b) => MakeCaisson.getCoords(m, b, true)), "B1M(400,400)" },
            new object[] { "Haisui矢板", (Func<string, string, List<Coord>>)((m, b) => MakeHaisui.getCoords(m, b, 2)), "B1M(735,210)" },
            new object[] { "Haisui重力", (Func<string, string, List<Coord>>)((m, b) => MakeHaisui.getCoords(m, b, 3)), "B1M(735,155)" },
            new object[] { "Mizutataki", (Func<string, string, List<Coord>>)((m, b) => MakeMizutataki.getCoords(m, b, 3)), "B1M(575,155)" },
            new object[] { "Namikaeshi", (Func<string, string, List<Coord>>)((m, b) => MakeNamikaeshi.getCoords(m, b, 3)), "B1M(330,185)" },
            new object[] { "Syouha", (Func<string, string, List<Coord>>)((m, b) => MakeSyouha.getCoords(m, b, 2)), "B1M(225,75)" },
            new object[] { "SyouhaBouhatei", (Func<string, string, List<Coord>>)((m, b) => MakeSyouhaBouhatei.getCoords(m, b, 2)), "B1M(550,500)" },
            new object[] { "AnchorL", (Func<string, string, List<Coord>>)((m, b) => MakeAnchorL.getCoords(m, b, 2)), "B1M01(225,485) B1M02(575,465)" },
            new object[] { "KouyaitaB", (Func<string, string, List<Coord>>)((m, b) => MakeKouyaitaB.getCoords(m, b, 2)), "B1M01(225,485) B1M02(575,465)" },
            new object[] { "SanbashiE", (Func<string, string, List<Coord>>)((m, b) => MakeSanbashiE.getCoords(m, b, 3)), "B1M01(400,350) B1M02(400,250) B1M03(400,150)" },
            new object[] { "Apron", (Func<string, string, List<Coord>>)((m, b) => MakeApron.getCoords(m, b, 2, 2)), "B1M0101(250,362) B1M0102(250,487) B1M0201(550,362) B1M0202(550,487)" },
            new object[] { "KouyaitaE", (Func<string, string, List<Coord>>)((m, b) => MakeKouyaitaE.getCoords(m, b, 3, 2)), "B1M101(100,316) B1M102(100,183) B1M201(400,316) B1M202(400,183) B1M301(700,316) B1M302(700,183)" },
            new object[] { "Pile", (Func<string, string, List<Coord>>)((m, b) => MakePile.getCoords(m, b, 2, 2, "1,0,0,1", new OutsideBeam(0))), "B1M0101(250,175) B1M0202(550,425)" },
            new object[] { "Pile外周梁", (Func<string, string, List<Coord>>)((m, b) => MakePile.getCoords(m, b, 2, 2, "1,0,0,0", new OutsideBeam(false, true, true, false))), "B1M0101(283,203)" },
            new object[] { "UpperLスラブ", (Func<string, string, List<Coord>>)((m, b) => MakeUpperL.getCoords(MakeUpperL.BUI_SLAB, m, b, 1, 1, "1,1,0,1", new OutsideBeam(0))), "B1M0101(100,50) B1M0201(700,50) B1M0202(700,550)" },
            new object[] { "UpperLスラブ補正", (Func<string, string, List<Coord>>)((m, b) => MakeUpperL.getCoords(MakeUpperL.BUI_SLAB, m, b, 1, 1, "1,0,0,1", new OutsideBeam(0), true)), "B1M0101(184,120) B1M0202(616,480)" },
            new object[] { "UpperLハンチ", (Func<string, string, List<Coord>>)((m, b) => MakeUpperL.getCoords(MakeUpperL.BUI_HAUNCH, m, b, 1, 1, "1,1,1,1", new OutsideBeam(0))), "B1M0102(100,300) B1M0201(400,50) B1M0203(400,550) B1M0302(700,300)" },
            new object[] { "UpperLハンチ外周梁", (Func<string, string, List<Coord>>)((m, b) => MakeUpperL.getCoords(MakeUpperL.BUI_HAUNCH, m, b, 1, 1, "1,1,1,1", new OutsideBeam(true, false, false, false), true)), "B1M0102(184,262) B1M0104(184,512) B1M0201(400,109) B1M0203(400,415) B1M0302(616,262) B1M0304(616,512)" },
        };

        [Theory]
        [MemberData(nameof(生成処理))]
        public void 生成処理は要素名と座標を返し部材マークかブロック記号がなければnullを返す(string name, Func<string, string, List<Coord>> make, string expected)
        {
            // In the expectations every element name starts with the block code followed by the
            // mark, so both inputs show up in the text.
            List<Coord> coords = make("M", "B1");
            Assert.Equal(expected, Describe(coords));
            // For the Hutai row the list is empty and this check passes without looking at any
            // element.
            Assert.All(coords, c => Assert.Equal("M", c.Mark));
            Assert.Null(make(null, "B1"));
            Assert.Null(make("M", null));
            // The name parameter only labels each case in the test output, and this line is its
            // only use.
            Assert.NotNull(name);
        }

        [Fact]
        public void 杭の要素名は分割数が10以上でも重ならない()
        {
            // With 11 by 12 all checked, two-digit indices appear. Unpadded, row 1 column 11 and
            // row 11 column 1 would both read 111, so the count of distinct names must still be
            // 132.
            string checks = string.Join(",", Enumerable.Repeat("1", 11 * 12));
            List<Coord> coords = MakePile.getCoords("M", "B", 11, 12, checks, new OutsideBeam(0));
            Assert.Equal(11 * 12, coords.Select(c => c.Name).Distinct().Count());
        }

        [Fact]
        public void 部位区分コードはUpperLの座標に付き規定外ならnull()
        {
            // BuiKubunCD carries the part code passed in. The code 3 is neither BUI_SLAB nor
            // BUI_HAUNCH, so the whole call gives null.
            Assert.All(MakeUpperL.getCoords(MakeUpperL.BUI_HAUNCH, "M", "B", 1, 1, "1,1,1,1", new OutsideBeam(0)), c => Assert.Equal(MakeUpperL.BUI_HAUNCH, c.BuiKubunCD));
            Assert.Null(MakeUpperL.getCoords(3, "M", "B", 1, 1, "1,1,1,1", new OutsideBeam(0)));
        }

        [Fact]
        public void 構造種別や位置が規定外ならnull()
        {
            Assert.Null(MakeHaisui.getCoords("M", "B", 1));
            Assert.Null(MakeMizutataki.getCoords("M", "B", 4));
            Assert.Null(MakeNamikaeshi.getCoords("M", "B", 0));
            Assert.Null(MakeSyouha.getCoords("M", "B", 1));
            Assert.Null(MakeSyouhaBouhatei.getCoords("M", "B", 3));
        }

        [Fact]
        public void 分割数が0以下ならnull()
        {
            var none = new OutsideBeam(0);
            Assert.Null(MakeAnchorL.getCoords("M", "B", 0));
            Assert.Null(MakeKouyaitaB.getCoords("M", "B", -1));
            Assert.Null(MakeSanbashiE.getCoords("M", "B", 0));
            Assert.Null(MakeApron.getCoords("M", "B", 2, 0));
            Assert.Null(MakeKouyaitaE.getCoords("M", "B", 0, 2));
            // The CSV has to match the divisions, but a zero division count is rejected first.
            Assert.Null(MakePile.getCoords("M", "B", 0, 1, "1", none));
            Assert.Null(MakeUpperL.getCoords(MakeUpperL.BUI_SLAB, "M", "B", 1, 0, "1,1", none));
        }

        [Fact]
        public void CSVの個数が分割数に合わなければnull()
        {
            var none = new OutsideBeam(0);
            // Pile needs exactly width times height entries, 2 × 2 = 4, so three or five entries
            // give null.
            Assert.Null(MakePile.dividePileChecksCSV(2, 2, "1,0,1"));
            Assert.Null(MakePile.getCoords("M", "B", 2, 2, "1,0,0,1,1", none));
            // For UpperL at 1 by 1, the data rows above pass four entries, while three or five
            // give null.
            Assert.Null(MakeUpperL.divideslabChecksCSV(1, 1, "1,1,1"));
            Assert.Null(MakeUpperL.getCoords(MakeUpperL.BUI_SLAB, "M", "B", 1, 1, "1,1,1,1,1", none));
            // Rows come out in CSV order, two per row: "1,0" then "0,1", and only "1" becomes
            // true.
            Assert.Equal(new[] { "True False", "False True" }, MakePile.dividePileChecksCSV(2, 2, "1,0,0,1").Select(row => string.Join(" ", row)));
        }

        [Fact]
        public void 外周部梁はビットフラグと四辺を相互に変換する()
        {
            // 0xA is binary 1010, so Top and Left are set. Together with 0x5 from (false, true,
            // false, true) this fixes the bits as Top 8, Btm 4, Left 2, Right 1.
            var ob = new OutsideBeam(0xA);
            Assert.True(ob.Top);
            Assert.False(ob.Btm);
            Assert.True(ob.Left);
            Assert.False(ob.Right);
            Assert.Equal(0xA, ob.getOutsideflagDBValue());
            Assert.Equal(0x5, new OutsideBeam(false, true, false, true).getOutsideflagDBValue());

            // 0x10 lies outside the four edge bits, and the DB value comes back as 0.
            var invalid = new OutsideBeam(0x10);
            Assert.Equal(0, invalid.getOutsideflagDBValue());
        }

        [Fact]
        public void 間隔は外周部梁の分を除いて分割数で割る()
        {
            // Without outer beams the slab interval is 300 by 250 and the beam interval is half
            // that, 150 by 125.
            var none = new IntervalData(2, 2, new OutsideBeam(0));
            Assert.Equal(300, none.SlabIntervalW, 3);
            Assert.Equal(250, none.SlabIntervalH, 3);
            Assert.Equal(150, none.BeamIntervalW, 3);
            Assert.Equal(125, none.BeamIntervalH, 3);
            Assert.Equal(0, none.OutbeamWLeft, 3);
            Assert.Equal(new SizeF(168, 140).Width, none.SlabSize.Width, 3);
            Assert.Equal(140, none.SlabSize.Height, 3);
            Assert.Equal(82.5, none.PileDiameter, 3);

            // With all four outer beams, 45 + 45 comes off the total width 600: (600 − 90) / 2 =
            // 255. For the height, 37.5 top and bottom come off 500: (500 − 75) / 2 = 212.5.
            var all = new IntervalData(2, 2, new OutsideBeam(0xF));
            Assert.Equal(45, all.OutbeamWLeft, 3);
            Assert.Equal(45, all.OutbeamWRight, 3);
            Assert.Equal(37.5, all.OutbeamHTop, 3);
            Assert.Equal(255, all.SlabIntervalW, 3);
            Assert.Equal(212.5, all.SlabIntervalH, 3);
            Assert.Equal(212.5, all.PileIntervalH, 3);
        }
    }
}
