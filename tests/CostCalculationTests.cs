using System;
using Veldavio.Portinspect.Costcalculation;
using Xunit;

namespace Tests
{
    // Calculate の設定は static なので、このクラスの中でだけ変更する（xunit はクラスごとに並列で動く）
    public class CostCalculationTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test and disposes it afterwards. This resets the
        /// static settings to Equally and 3, so a test that changes them does not leak into the
        /// next one.
        /// </summary>
        public void Dispose()
        {
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Equally;
            Calculate.LevelSeparateCount = 3;
        }

        [Fact]
        public void 遷移確率を求めて劣化推計に戻すと点検年度の劣化度割合になる()
        {
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Early;
            var initial = new DamageRatio(1, 0, 0, 0);
            // Ratios are indexed by year with year 0 included, so 20 years gives 21 entries.
            // Solving back from year 20 should return the 0.3 that produced it.
            DamageRatio inspected = Calculate.GetDamageRatios(initial, 20, 0.3)[20];

            double p = Calculate.GetMoveProbability(initial, 20, inspected);
            DamageRatio[] ratios = Calculate.GetDamageRatios(initial, 20, p);

            Assert.Equal(0.3, p, 3);
            Assert.Equal(21, ratios.Length);
            Assert.Equal(inspected.Level_d, ratios[20].Level_d, 3);
            Assert.Equal(inspected.Level_c, ratios[20].Level_c, 3);
            Assert.Equal(inspected.Level_b, ratios[20].Level_b, 3);
            Assert.Equal(inspected.Level_a, ratios[20].Level_a, 3);
        }

        [Fact]
        public void 遷移確率の探索は細かい段でも探索区間の中で続き1まで誤差が減り続けても値を返す()
        {
            // 粗い段で最小の 0.4 の前後 0.3～0.5 を探し、次の段では始点 0.3 の直後に最小がある
            Assert.InRange(Calculate.GetMoveProbability(new DamageRatio(1, 0, 0, 0), 12, new DamageRatio(0.2, 0.28, 0.16, 0.36)), 0.3, 0.5);
            // 粗い段では 1.0 まで誤差が減り続け、最小は 0.9～1.0 の間にある
            Assert.InRange(Calculate.GetMoveProbability(new DamageRatio(1, 0, 0, 0), 10, new DamageRatio(0, 0, 0.1, 0.9)), 0.94, 0.95);
        }

        [Fact]
        public void 劣化推計は年ごとに割合を保ったまま劣化側へ移る()
        {
            // Index 0 holds the initial ratio unchanged, and every later year must still sum to 1.
            DamageRatio[] ratios = Calculate.GetDamageRatios(new DamageRatio(0.7, 0.3, 0, 0), 10, 0.2);

            Assert.Equal(11, ratios.Length);
            Assert.Equal(0.7, ratios[0].Level_d, 6);
            for (int i = 1; i < ratios.Length; i++)
            {
                DamageRatio r = ratios[i];
                Assert.Equal(1.0, r.Level_d + r.Level_c + r.Level_b + r.Level_a, 6);
                // d falls strictly each year because it starts above 0 and the probability is
                // above 0.
                Assert.True(r.Level_d < ratios[i - 1].Level_d);
                Assert.True(r.Level_a >= ratios[i - 1].Level_a);
            }
        }

        [Fact]
        public void 変換方法と分割数で推計の進み方が変わる()
        {
            var ratio = new DamageRatio(1, 0, 0, 0);
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Early;
            double early = Calculate.GetDamageRatios(ratio, 2, 0.5)[2].Level_d;
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Middle;
            double middle = Calculate.GetDamageRatios(ratio, 2, 0.5)[2].Level_d;
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Equally;
            double equally = Calculate.GetDamageRatios(ratio, 2, 0.5)[2].Level_d;

            // 早期配置は d の範囲の先頭から、中間配置は中央から、等配置は均等に置く
            Assert.Equal(1.0, early, 6);
            Assert.Equal(0.75, middle, 6);
            Assert.Equal((1.0 + 0.75 + 0.25) / 3.0, equally, 6);

            // With a single subrange, d after two years at 0.5 is 0.5 × 0.5 = 0.25.
            Calculate.LevelSeparateCount = 1;
            Assert.Equal(0.25, Calculate.GetDamageRatios(ratio, 2, 0.5)[2].Level_d, 6);
        }

        [Theory]
        [InlineData(1, 0.80, 0.10, 0.10, 0.00, DamageLevel.LEVEL_b)]
        [InlineData(1, 0.85, 0.05, 0.00, 0.10, DamageLevel.LEVEL_a)]
        [InlineData(1, 0.95, 0.05, 0.00, 0.00, DamageLevel.LEVEL_d)]
        [InlineData(1, 0.85, 0.10, 0.05, 0.00, DamageLevel.LEVEL_c)]
        [InlineData(2, 0.50, 0.20, 0.30, 0.00, DamageLevel.LEVEL_b)]
        [InlineData(2, 0.75, 0.20, 0.05, 0.00, DamageLevel.LEVEL_d)]
        [InlineData(3, 0.20, 0.20, 0.10, 0.50, DamageLevel.LEVEL_a)]
        [InlineData(3, 0.10, 0.20, 0.40, 0.30, DamageLevel.LEVEL_b)]
        [InlineData(3, 0.20, 0.40, 0.30, 0.10, DamageLevel.LEVEL_c)]
        [InlineData(3, 0.60, 0.00, 0.40, 0.00, DamageLevel.LEVEL_d)]
        [InlineData(3, 0.20, 0.00, 0.80, 0.00, DamageLevel.LEVEL_b)]
        public void 点検診断の項目の分類ごとに劣化度代表値を決める(int inspectClass, double d, double c, double b, double a, DamageLevel expected)
        {
            // inspectClass must be 1 to 3, and the thresholds differ per class. For example, an a
            // share of 0.10 already gives LEVEL_a under class 1.
            Assert.Equal(expected, Calculate.GetRepresentativeLevel(inspectClass, new DamageRatio(d, c, b, a)));
        }

        [Fact]
        public void 分類なしの劣化度代表値は分類2と同じ閾値を使う()
        {
#pragma warning disable CS0618
            // CS0618 is the warning for a member marked obsolete, which is what this overload
            // without a class is.
            Assert.Equal(DamageLevel.LEVEL_a, Calculate.GetRepresentativeLevel(new DamageRatio(0.7, 0, 0, 0.3)));
            Assert.Equal(DamageLevel.LEVEL_b, Calculate.GetRepresentativeLevel(new DamageRatio(0.7, 0, 0.3, 0)));
            Assert.Equal(DamageLevel.LEVEL_d, Calculate.GetRepresentativeLevel(new DamageRatio(0.7, 0.3, 0, 0)));
            Assert.Equal(DamageLevel.LEVEL_c, Calculate.GetRepresentativeLevel(new DamageRatio(0.6, 0.4, 0, 0)));
#pragma warning restore CS0618
        }

        [Fact]
        public void 代表値が変わる年を変わる順に返す()
        {
            // The result has one entry per step, d→c, c→b, b→a, each holding the first year of
            // that level. b is skipped here, so its entry is -1. A series that starts at b has no
            // such steps, so it gives all -1.
            var levels = new[] { DamageLevel.LEVEL_d, DamageLevel.LEVEL_d, DamageLevel.LEVEL_c, DamageLevel.LEVEL_c, DamageLevel.LEVEL_a };
            Assert.Equal(new[] { 2, -1, 4 }, Calculate.GetLevelChangeYears(levels));
            Assert.Equal(new[] { -1, -1, -1 }, Calculate.GetLevelChangeYears(new[] { DamageLevel.LEVEL_b, DamageLevel.LEVEL_b }));
        }

        [Fact]
        public void 補修費用は単価と面積割合とブロック面積から求める()
        {
            var unitCost = new UnitCost(1000, 2000, 3000, 4000);
            var ratios = new[]
            {
                new RepairAreaRatio(DamageLevel.LEVEL_c, 50, 10, 0, 0),
                new RepairAreaRatio(DamageLevel.LEVEL_a, 0, 20, 30, 50),
            };

            // For LEVEL_c: (50 × 1000 + 10 × 2000) / 100 = 700, and 700 × 2.5 = 1750. For LEVEL_a:
            // (20 × 2000 + 30 × 3000 + 50 × 4000) / 100 = 3300. A level with no area row throws,
            // naming repairAreaRatios.
            Assert.Equal(1750L, Calculate.GetRepairCost(DamageLevel.LEVEL_c, 2.5, unitCost, ratios));
            Assert.Equal(3300L, Calculate.GetRepairCost(DamageLevel.LEVEL_a, 1.0, unitCost, ratios));
            var e = Assert.Throws<ArgumentException>(() => Calculate.GetRepairCost(DamageLevel.LEVEL_b, 1.0, unitCost, ratios));
            Assert.Equal("repairAreaRatios", e.ParamName);
        }

        [Fact]
        public void 引数の誤りは引数名つきで例外になる()
        {
            var r = new DamageRatio(1, 0, 0, 0);
            var unitCost = new UnitCost(1, 1, 1, 1);
            var areas = new RepairAreaRatio[0];
            Assert.Equal("initialDamageRatio", Assert.Throws<ArgumentException>(() => Calculate.GetMoveProbability(null, 10, r)).ParamName);
            // passYearCount must lie from 1 to 200, while calcYearCount fails at 101 and
            // moveProbability fails above 1.
            Assert.Equal("passYearCount", Assert.Throws<ArgumentException>(() => Calculate.GetMoveProbability(r, 0, r)).ParamName);
            Assert.Equal("passYearCount", Assert.Throws<ArgumentException>(() => Calculate.GetMoveProbability(r, 201, r)).ParamName);
            Assert.Equal("inspectionDamageRatio", Assert.Throws<ArgumentException>(() => Calculate.GetMoveProbability(r, 10, null)).ParamName);
            Assert.Equal("inspectionDamageRatio", Assert.Throws<ArgumentException>(() => Calculate.GetDamageRatios(null, 10, 0.1)).ParamName);
            Assert.Equal("calcYearCount", Assert.Throws<ArgumentException>(() => Calculate.GetDamageRatios(r, 101, 0.1)).ParamName);
            Assert.Equal("moveProbability", Assert.Throws<ArgumentException>(() => Calculate.GetDamageRatios(r, 10, 1.1)).ParamName);
            Assert.Equal("inspectClass", Assert.Throws<ArgumentException>(() => Calculate.GetRepresentativeLevel(4, r)).ParamName);
            Assert.Equal("damageRatio", Assert.Throws<ArgumentException>(() => Calculate.GetRepresentativeLevel(1, null)).ParamName);
            Assert.Equal("damageLevels", Assert.Throws<ArgumentException>(() => Calculate.GetLevelChangeYears(null)).ParamName);
            Assert.Equal("damageLevel", Assert.Throws<ArgumentException>(() => Calculate.GetRepairCost(DamageLevel.LEVEL_NUM, 1, unitCost, areas)).ParamName);
            Assert.Equal("unitCost", Assert.Throws<ArgumentException>(() => Calculate.GetRepairCost(DamageLevel.LEVEL_a, 1, null, areas)).ParamName);
            Assert.Equal("repairAreaRatios", Assert.Throws<ArgumentException>(() => Calculate.GetRepairCost(DamageLevel.LEVEL_a, 1, unitCost, null)).ParamName);
        }

        [Fact]
        public void 劣化しない点検結果では遷移確率が求まらない()
        {
            Calculate.DamageRatioConvertType = DamageRatioConvertType.Early;
            var r = new DamageRatio(1, 0, 0, 0);
            // When the inspected ratio equals the initial one, no probability reproduces it, so
            // the search throws rather than returning a value.
            Assert.Throws<ArithmeticException>(() => Calculate.GetMoveProbability(r, 10, r));
        }
    }
}
