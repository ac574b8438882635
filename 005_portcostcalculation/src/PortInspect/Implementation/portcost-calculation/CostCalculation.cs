/*
 * Estimates with a Markov chain how the shares of a structure in the four deterioration levels d,
 * c, b and a change over the years, and turns the results into representative levels, change years
 * and repair costs. Calculate is the public entry: it splits each DamageRatio into a DamageRatioEx
 * in which each level holds LevelSeparateCount sub-states. MarkovControl then multiplies that
 * state vector by a transition matrix in which every sub-state keeps 1 - p of its share and passes
 * p to the next one, and the last 'a' sub-state keeps everything. GetMoveProbability fits p so
 * that shares projected from the construction year match the inspected shares, and GetDamageRatios
 * then projects the inspected shares forward year by year with that p. The split count and the
 * conversion type are static on Calculate and are read on every conversion, so both calls must run
 * with the same settings for the fitted p to describe the same chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Veldavio.Portinspect.Costcalculation
{
    /// <summary>
    /// 劣化度割合レベルの変換方法種別
    /// </summary>
    public enum DamageRatioConvertType : byte
    {
        /// <summary>
        /// Puts the whole share of each level into that level's first sub-state.
        /// ConvertToDamageRatioEx also falls back to this when the split count is 1, or when it is
        /// 2 with Middle.
        /// </summary>
        Early = 0,
        /// <summary>
        /// Puts the whole share into sub-state index ceil(n / 2) - 1; for example index 1 for n = 3
        /// or 4, and index 2 for n = 5.
        /// </summary>
        Middle = 1,
        /// <summary>
        /// Splits each level's share evenly across its n sub-states; Calculate uses this unless
        /// told otherwise.
        /// </summary>
        Equally = 2
    }
    /// <summary>
    /// 劣化度の範囲分類
    /// </summary>
    public enum DamageLevel : byte
    {
        /// <summary>
        /// The chain moves shares only in the order d, c, b, a, so the last sub-state of a is the
        /// end state that nothing leaves.
        /// </summary>
        LEVEL_d = 0,
        LEVEL_c,
        LEVEL_b,
        LEVEL_a,
        /// <summary>
        /// Not a level but the count of the four above; RepairAreaRatio uses it to mean "no level
        /// set", and GetRepairCost refuses it.
        /// </summary>
        LEVEL_NUM
    }
    /// <summary>
    /// 劣化度割合を扱うクラス
    /// </summary>
    public class DamageRatio
    {
        /// <summary>
        /// 劣化度割合'd'
        /// </summary>
        private double level_d = 0.0d;

        /// <summary>
        /// 劣化度割合'c'
        /// </summary>
        private double level_c = 0.0d;

        /// <summary>
        /// 劣化度割合'b'
        /// </summary>
        private double level_b = 0.0d;

        /// <summary>
        /// 劣化度割合'a'
        /// </summary>
        private double level_a = 0.0d;

        #region Constructor
        /// <summary>
        /// 劣化度割合をすべて0で初期化します。
        /// </summary>
        public DamageRatio()
            : this(0, 0, 0, 0) { }
        /// <summary>
        /// 劣化度割合を設定します。
        /// </summary>
        /// <param name="level_d">劣化度割合'd'</param>
        /// <param name="level_c">劣化度割合'c'</param>
        /// <param name="level_b">劣化度割合'b'</param>
        /// <param name="level_a">劣化度割合'a'</param>
        public DamageRatio(double level_d, double level_c, double level_b, double level_a)
        {
            // Assigning through the properties rather than the fields clamps each argument into
            // [0, 1]; nothing checks that the four shares add up to 1.
            this.Level_d = level_d;
            this.Level_c = level_c;
            this.Level_b = level_b;
            this.Level_a = level_a;
        }
        #endregion

        #region Property
        /// <summary>
        /// 劣化度割合'd'
        /// </summary>
        public double Level_d
        {
            get { return this.level_d; }
            set
            {
                this.level_d = value;

                // Values below 0 become 0 and values above 1 become 1. A running sum built with
                // +=, as ConvertToDamageRatio does, is therefore clamped after every addition.
                if (this.level_d < 0.0)
                {
                    this.level_d = 0.0;
                }
                else if (this.level_d > 1.0)
                {
                    this.level_d = 1.0;
                }
            }
        }
        /// <summary>
        /// 劣化度割合'c'
        /// </summary>
        public double Level_c
        {
            get { return this.level_c; }
            set
            {
                this.level_c = value;

                if (this.level_c < 0.0)
                {
                    this.level_c = 0.0;
                }
                else if (this.level_c > 1.0)
                {
                    this.level_c = 1.0;
                }
            }
        }
        /// <summary>
        /// 劣化度割合'b'
        /// </summary>
        public double Level_b
        {
            get { return this.level_b; }
            set
            {
                this.level_b = value;

                if (this.level_b < 0.0)
                {
                    this.level_b = 0.0;
                }
                else if (this.level_b > 1.0)
                {
                    this.level_b = 1.0;
                }
            }
        }
        /// <summary>
        /// 劣化度割合'a'
        /// </summary>
        public double Level_a
        {
            get { return this.level_a; }
            set
            {
                this.level_a = value;

                if (this.level_a < 0.0)
                {
                    this.level_a = 0.0;
                }
                else if (this.level_a > 1.0)
                {
                    this.level_a = 1.0;
                }
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// 劣化度の割合がすべて0の場合 trueを返します。
        /// </summary>
        /// <returns>すべて0の場合 true / ０以上の値があるとき false</returns>
        public bool IsEmpty()
        {
            bool result = false;

            // Each share must be under 0.0001, a tolerance for rounding. Because the setters clamp
            // negatives to 0, a ratio with 0.00005 in every level still counts as empty.
            if (this.Level_d < 0.0001
                && this.Level_c < 0.0001
                && this.Level_b < 0.0001
                && this.Level_a < 0.0001)
            {
                result = true;
            }

            return result;
        }
        #endregion
    }
    /// <summary>
    /// 補修対象面積割合クラス
    /// </summary>
    public class RepairAreaRatio
    {
        /// <summary>
        /// 劣化度
        /// </summary>
        private DamageLevel damageLevel;
        /// <summary>
        /// 面的被覆対象割合
        /// </summary>
        private int surfaceCoating;
        /// <summary>
        /// 小規模補修対象割合
        /// </summary>
        private int smallSectionRepair;
        /// <summary>
        /// 詳細調査必要割合
        /// </summary>
        private int largeSectionRepair;
        /// <summary>
        /// 取替または補強対象割合
        /// </summary>
        private int reconstruction;

        #region constructor
        /// <summary>
        /// 劣化度を未指定(LEVEL_NUM)に初期化し、他のプロパティを0に初期化します。
        /// </summary>
        public RepairAreaRatio()
            : this(DamageLevel.LEVEL_NUM) { }
        /// <summary>
        /// 引数の指定した劣化度レベルで初期化し、他のプロパティを0に初期化します。
        /// </summary>
        /// <param name="damageLevel">劣化度</param>
        public RepairAreaRatio(DamageLevel damageLevel)
            : this(damageLevel, 0, 0, 0, 0) { }
        /// <summary>
        /// 引数の指定した補修対象面積割合で初期化します。
        /// </summary>
        /// <param name="damageLevel">劣化度</param>
        /// <param name="surfaceCoating">面的被覆対象割合</param>
        /// <param name="smallSectionRepair">小規模補修対象割合</param>
        /// <param name="largeSectionRepair">詳細調査必要割合</param>
        /// <param name="reconstruction">取替または補強対象割合</param>
        public RepairAreaRatio(
            DamageLevel damageLevel,
            int surfaceCoating,
            int smallSectionRepair,
            int largeSectionRepair,
            int reconstruction)
        {
            // The four values are whole percentages of the block area, because GetRepairCost
            // divides the weighted sum by 100; this class enforces no range and no total.
            this.damageLevel = damageLevel;
            this.surfaceCoating = surfaceCoating;
            this.smallSectionRepair = smallSectionRepair;
            this.largeSectionRepair = largeSectionRepair;
            this.reconstruction = reconstruction;
        }
        #endregion

        #region property
        /// <summary>
        /// 劣化度
        /// </summary>
        public DamageLevel DamageLevel
        {
            get { return this.damageLevel; }
            set { this.damageLevel = value; }
        }
        /// <summary>
        /// 面的被覆対象割合
        /// </summary>
        public int SurfaceCoating
        {
            get { return this.surfaceCoating; }
            set { this.surfaceCoating = value; }
        }
        /// <summary>
        /// 小規模補修対象割合
        /// </summary>
        public int SmallSectionRepair
        {
            get { return this.smallSectionRepair; }
            set { this.smallSectionRepair = value; }
        }
        /// <summary>
        /// 詳細調査必要割合
        /// </summary>
        public int LargeSectionRepair
        {
            get { return this.largeSectionRepair; }
            set { this.largeSectionRepair = value; }
        }
        /// <summary>
        /// 取替または補強対象割合
        /// </summary>
        public int Reconstruction
        {
            get { return this.reconstruction; }
            set { this.reconstruction = value; }
        }
        #endregion
    }
    /// <summary>
    /// 補修単価クラス
    /// </summary>
    public class UnitCost
    {
        /// <summary>
        /// 面的被覆の補修単価
        /// </summary>
        private long surfaceCoating;
        /// <summary>
        /// 小規模補修の補修単価
        /// </summary>
        private long smallSectionRepair;
        /// <summary>
        /// 大規模補修の補修単価
        /// </summary>
        private long largeSectionRepair;
        /// <summary>
        /// 取替または補強の補修単価
        /// </summary>
        private long reconstruction;

        #region constructor
        /// <summary>
        /// 補修単価をすべて0で初期化します。
        /// </summary>
        public UnitCost()
            : this(0, 0, 0, 0) { }
        /// <summary>
        /// 引数の指定した補修単価で初期化します。
        /// </summary>
        /// <param name="surfaceCoating">面的被覆の補修単価</param>
        /// <param name="smallSectionRepair">小規模補修の補修単価</param>
        /// <param name="largeSectionRepair">大規模補修の補修単価</param>
        /// <param name="reconstruction">取替または補強の補修単価</param>
        public UnitCost(
            long surfaceCoating,
            long smallSectionRepair,
            long largeSectionRepair,
            long reconstruction)
        {
            // Cost per unit area of each repair method; GetRepairCost multiplies each one by the
            // RepairAreaRatio percentage of the same name.
            this.surfaceCoating = surfaceCoating;
            this.smallSectionRepair = smallSectionRepair;
            this.largeSectionRepair = largeSectionRepair;
            this.reconstruction = reconstruction;
        }
        #endregion

        #region property
        /// <summary>
        /// 面的被覆の補修単価
        /// </summary>
        public long SurfaceCoating
        {
            get { return this.surfaceCoating; }
            set { this.surfaceCoating = value; }
        }
        /// <summary>
        /// 小規模補修の補修単価
        /// </summary>
        public long SmallSectionRepair
        {
            get { return this.smallSectionRepair; }
            set { this.smallSectionRepair = value; }
        }
        /// <summary>
        /// 大規模補修の補修単価
        /// </summary>
        public long LargeSectionRepair
        {
            get { return this.largeSectionRepair; }
            set { this.largeSectionRepair = value; }
        }
        /// <summary>
        /// 取替または補強の補修単価
        /// </summary>
        public long Reconstruction
        {
            get { return this.reconstruction; }
            set { this.reconstruction = value; }
        }
        #endregion
    }
    /// <summary>
    /// 計算ユーティリティクラス
    /// </summary>
    public static class Calculate
    {
        /// <summary>
        /// 建設年から点検年までの経過年の最小値
        /// </summary>
        private static int minPassYearCount = 1;
        /// <summary>
        /// 建設年から点検年までの経過年の最大値
        /// </summary>
        private static int maxPassYearCount = 200;

        /// <summary>
        /// 最小計算期間
        /// </summary>
        private static int minCalcYearCount = 1;
        /// <summary>
        /// 最大計算期間
        /// </summary>
        private static int maxCalcYearCount = 100;

        /// <summary>
        /// 劣化度割合の分割数
        /// </summary>
        private static int levelSepCount = 3;

        /// <summary>
        /// 劣化度割合の範囲分割数
        /// </summary>
        public static int LevelSeparateCount
        {
            // Sets n, the number of sub-states per level, and the matrix built from it is 4n × 4n.
            // The setter accepts any value and every later conversion in the process reads it, so
            // changing it between fitting and projecting changes the chain the fitted probability
            // belongs to.
            get { return Calculate.levelSepCount; }
            set { Calculate.levelSepCount = value; }
        }

        /// <summary>
        /// 劣化度割合の代表値変換処理の動作。デフォルト値は 等配置法。
        /// </summary>
        private static DamageRatioConvertType damageRatioConvertType = DamageRatioConvertType.Equally;
        /// <summary>
        /// 劣化度割合の代表値変換処理の動作
        /// </summary>
        public static DamageRatioConvertType DamageRatioConvertType
        {
            // Applied to the inspection shares in both GetMoveProbability and GetDamageRatios; the
            // initial shares in the fit always use Early.
            get { return Calculate.damageRatioConvertType; }
            set { Calculate.damageRatioConvertType = value; }
        }

        /// <summary>
        /// 初期劣化割合を遷移確率を用いて劣化推計し、点検年度に算出した劣化割合に至るまでに必要となる遷移確率を探索して返します。
        /// 建設年度から点検年度までの経過年を指定します。
        /// </summary>
        /// <param name="initialDamageRatio">初期劣化割合 DamageRatio</param>
        /// <param name="passYearCount">建設年度から点検年度までの経過年</param>
        /// <param name="inspectionDamageRatio">何らかの方法で算出した点検年度時点での劣化割合 DamageRatio</param>
        /// <returns>遷移確率</returns>
        public static double GetMoveProbability(
            DamageRatio initialDamageRatio,
            int passYearCount,
            DamageRatio inspectionDamageRatio)
        {
            // Null arguments and a pass-year count outside 1..200 are rejected with
            // ArgumentException before any matrix work.
            if (initialDamageRatio == null)
            {
                throw new ArgumentException("建設年度における劣化度割合がnullです。", "initialDamageRatio");
            }
            else if (passYearCount < minPassYearCount
                || passYearCount > maxPassYearCount)
            {
                throw new ArgumentException("建設年度から点検年度までの期間が指定可能範囲外です。", "passYearCount");
            }
            else if (inspectionDamageRatio == null)
            {
                throw new ArgumentException("点検実施年度の劣化度割合がnullです。", "inspectionDamageRatio");
            }

            // Construction-year shares always go into each level's first sub-state, so the chain
            // starts them at the beginning of every level whatever DamageRatioConvertType is set.
            DamageRatioEx initialRatioEx
                = ConvertToDamageRatioEx(initialDamageRatio, DamageRatioConvertType.Early);
            // The fit compares only per-level sums, and every conversion keeps those sums, so this
            // choice hardly changes the fitted probability.
            DamageRatioEx inspectRatioEx
                = ConvertToDamageRatioEx(inspectionDamageRatio, damageRatioConvertType);

            // The recursive search returns the probability whose totals, projected passYearCount
            // years ahead, come closest to the inspected totals.
            double probability
                = MarkovControl.GetMoveProbability(
                        initialRatioEx,
                        passYearCount,
                        inspectRatioEx);

            // A result under 1e-8, which is effectively zero, or above 1 beyond rounding is
            // reported as ArithmeticException instead of being returned.
            if (probability < 0.00000001d || probability > 1.00000001d)
            {
                throw new System.ArithmeticException("遷移確率が正常に算出できませんでした。");
            }

            return probability;
        }
        /// <summary>
        /// 点検年度に算出した劣化割合から遷移確率を用いて劣化推計し、劣化割合の推移を求めます。
        /// 点検年度に算出した劣化割合、算出年度から経過する予定の年度、遷移確率を指定します。
        /// </summary>
        /// <param name="inspectionDamageRatio">点検年度に算出した劣化割合 DamageRatio</param>
        /// <param name="calcYearCount">年度経過</param>
        /// <param name="moveProbability">遷移確率 [0.0...1.0]</param>
        /// <returns>劣化割合配列 DamageRatio[]</returns>
        public static DamageRatio[] GetDamageRatios(
            DamageRatio inspectionDamageRatio,
            int calcYearCount,
            double moveProbability)
        {
            // calcYearCount must be 1..100. moveProbability may stray 1e-8 outside [0, 1] so that
            // rounding in a probability from GetMoveProbability is still accepted.
            if (inspectionDamageRatio == null)
            {
                throw new ArgumentException("点検実施年度の劣化度割合がnullです。", "inspectionDamageRatio");
            }
            else if (calcYearCount < minCalcYearCount
                || calcYearCount > maxCalcYearCount)
            {
                throw new ArgumentException("計算期間が指定可能範囲外です。", "calcYearCount");
            }
            else if (moveProbability < -0.00000001d
                || moveProbability > 1.00000001d)
            {
                throw new ArgumentException("遷移確率が0.0～1.0の範囲で指定されていません。", "moveProbability");
            }

            // MarkovControl returns calcYearCount + 1 states. Index 0 is the inspection shares
            // themselves after splitting and re-summing, and index k is the shares k years later.
            DamageRatioEx[] damageRatioExs
                = MarkovControl.GetDamageRatios(
                        ConvertToDamageRatioEx(inspectionDamageRatio, damageRatioConvertType),
                        calcYearCount,
                        moveProbability);
            List<DamageRatio> results = new List<DamageRatio>();

            // Each sub-state vector is summed back into four level totals; for example, with n = 3
            // and d sub-states 0.2, 0.15 and 0.05, the returned Level_d is 0.4.
            foreach (DamageRatioEx ex in damageRatioExs)
            {
                results.Add(ConvertToDamageRatio(ex));
            }

            return results.ToArray();
        }
        /// <summary>
        /// 劣化度代表値を求める
        /// </summary>
        /// <param name="damageRatio">劣化度割合</param>
        /// <returns>代表値</returns>
        [Obsolete("inspectClass(点検診断の項目の分類)を指定する方のメソッドを使ってください。")]
        public static DamageLevel GetRepresentativeLevel(DamageRatio damageRatio)
        {
            if (damageRatio == null)
            {
                throw new ArgumentException("劣化度割合がnullです。", "damageRatio");
            }

            DamageLevel d = DamageLevel.LEVEL_c;

            // Same thresholds as inspectClass 2, checked from worst to best. For example, a = 0.1
            // and b = 0.25 give b, because a + b = 0.35 >= 0.3, and if nothing matches the result
            // stays c.
            if (damageRatio.Level_a >= 0.3)
            {
                d = DamageLevel.LEVEL_a;
            }
            else if (damageRatio.Level_a + damageRatio.Level_b >= 0.3)
            {
                d = DamageLevel.LEVEL_b;
            }
            else if (damageRatio.Level_d >= 0.7)
            {
                d = DamageLevel.LEVEL_d;
            }

            return d;
        }
        /// <summary>
        /// 点検診断の項目の分類と劣化度から劣化度代表値を求める
        /// (点検診断の項目の分類1: ひび割れ、2: 欠損や剥離で、特に4以上に当てはまる部分を 3:それ以外) 
        /// </summary>
        /// <param name="inspectClass">点検診断の項目の分類</param>
        /// <param name="damageRatio">劣化度割合</param>
        /// <returns>代表値</returns>
        public static DamageLevel GetRepresentativeLevel(int inspectClass, DamageRatio damageRatio)
        {
            if (damageRatio == null)
            {
                throw new ArgumentException("劣化度割合がnullです。", "damageRatio");
            }
            // Only 1, 2 and 3 are accepted. Classes 1 and 2 share one rule with different
            // thresholds, and class 3 has its own rule.
            if(inspectClass != 1 && inspectClass != 2 && inspectClass != 3)
            {
                throw new ArgumentException("点検診断の項目の分類が適切に設定されていません。", "inspectClass");
            }

            DamageLevel d = DamageLevel.LEVEL_c;

            if (inspectClass == 1 || inspectClass == 2)
            {
                // Class 1 uses 0.1 for a and for a + b, and 0.9 for d; class 2 uses 0.3, 0.3 and
                // 0.7. Because the checks run worst first, class 1 with a = 0.05, b = 0.06 and d =
                // 0.89 gives b (a + b = 0.11) although d is the largest share.
                double ratioA = (inspectClass == 1 ? 0.1 : 0.3);
                double ratioAB = (inspectClass == 1 ? 0.1 : 0.3);
                double ratioD = (inspectClass == 1 ? 0.9 : 0.7);

                if (damageRatio.Level_a >= ratioA)
                {
                    d = DamageLevel.LEVEL_a;
                }
                else if (damageRatio.Level_a + damageRatio.Level_b >= ratioAB)
                {
                    d = DamageLevel.LEVEL_b;
                }
                else if (damageRatio.Level_d >= ratioD)
                {
                    d = DamageLevel.LEVEL_d;
                }
                else
                {
                    d = DamageLevel.LEVEL_c;
                }
            }
            else if(inspectClass == 3)
            {
                // Class 3 works with a 50 % split: a share of a at or above 0.5 gives a.
                if (damageRatio.Level_a >= 0.5)
                {
                    d = DamageLevel.LEVEL_a;
                }
                else if (0.00 < damageRatio.Level_a
                    && damageRatio.Level_a < 0.5
                    && damageRatio.Level_c + damageRatio.Level_d < 0.5)
                {
                    d = DamageLevel.LEVEL_b;
                }
                else if (0.00 < damageRatio.Level_c
                    && damageRatio.Level_c + damageRatio.Level_d >= 0.5)
                {
                    d = DamageLevel.LEVEL_c;
                }
                else if (damageRatio.Level_d >= 0.5)
                {
                    d = DamageLevel.LEVEL_d;
                }
                else
                {
                    // Remaining cases fall back to b; for example a = 0, b = 0.6, c = 0.2 and d =
                    // 0.2 fail every rule above.
                    d = DamageLevel.LEVEL_b;
                }
            }

            return d;
        }
        /// <summary>
        /// 劣化度代表値の変わる経過年度を劣化度代表値の変わる順に配列で返す
        /// </summary>
        /// <param name="damageLevels">劣化度代表値配列</param>
        /// <returns>[0]...代表値'c'に変わる経過年度,[1]...代表値'b'に変わる経過年度,[2]...代表値'a'に変わる経過年度</returns>
        public static int[] GetLevelChangeYears(DamageLevel[] damageLevels)
        {
            if (damageLevels == null)
            {
                throw new ArgumentException("経過年ごとの劣化度割合配列がnullです。", "damageLevels");
            }

            // -1 marks a level that is never reached. Array indexes are read as elapsed years,
            // which matches GetDamageRatios, where index 0 is the inspection year.
            int[] years = new int[] { -1, -1, -1 };
            // An empty array throws IndexOutOfRangeException here. Only positions that differ from
            // this first level are recorded, so the starting level never gets a year; a series
            // that starts at c leaves years[0] at -1.
            DamageLevel baseLevel = damageLevels[0];

            int c = damageLevels.Length;

            for (int i = 0; i < c; i++)
            {
                DamageLevel current = damageLevels[i];

                if (current != baseLevel)
                {
                    // Each slot keeps only its first hit, and a series that jumps from d straight
                    // to b leaves years[0] at -1. Example: d, d, c, c, b, a gives { 2, 4, 5 }.
                    if (years[0] == -1 && current == DamageLevel.LEVEL_c)
                    {
                        years[0] = i;
                    }
                    else if (years[1] == -1 && current == DamageLevel.LEVEL_b)
                    {
                        years[1] = i;
                    }
                    else if (years[2] == -1 && current == DamageLevel.LEVEL_a)
                    {
                        years[2] = i;
                        // Reaching a ends the scan, since a is the last level the chain moves
                        // into.
                        break;
                    }
                }
            }

            return years;
        }
        /// <summary>
        /// 補修単価(UnitValue) * 補修対象面積の割合(AreaRatio) * ブロック面積(BlockArea)　を求めて返す
        /// </summary>
        /// <param name="damageLevel">劣化度</param>
        /// <param name="blockArea">ブロック面積</param>
        /// <param name="unitCost">補修単価クラス</param>
        /// <param name="repairAreaRatios">補修対象面積割合クラス</param>
        /// <returns>補修対象ブロックの補修費用</returns>
        public static long GetRepairCost(
            DamageLevel damageLevel, 
            double blockArea, 
            UnitCost unitCost,
            RepairAreaRatio[] repairAreaRatios)
        {
            // LEVEL_NUM is refused because it is RepairAreaRatio's default, so it would otherwise
            // match entries whose level was never set.
            if (damageLevel == DamageLevel.LEVEL_NUM)
            {
                throw new ArgumentException("劣化度代表値が指定されていません。", "damageLevel");
            }
            else if (unitCost == null)
            {
                throw new ArgumentException("補修単価がnullです。", "unitCost");
            }
            else if (repairAreaRatios == null)
            {
                throw new ArgumentException("補修対象面積の割合配列がnullです。", "repairAreaRatios");
            }

            // When several entries share the level, only the first in array order is used. A null
            // element throws NullReferenceException here when its DamageLevel is read.
            var enm = from areaRatio in repairAreaRatios
                      where areaRatio.DamageLevel == damageLevel
                      select areaRatio;
            RepairAreaRatio rAreaRatio = null;

            // With no entry for the level the method throws ArgumentException instead of returning
            // a cost of zero.
            if (!enm.Count().Equals(0))
            {
                rAreaRatio = enm.First();
            }
            else
            {
                throw new System.ArgumentException("対象劣化度の補修対象面積割合が存在しません。", "repairAreaRatios");
            }

            // Each unit cost times its percentage is summed as a long, divided by 100 as a double,
            // scaled by blockArea and rounded with Math.Round's default round-half-to-even rule.
            // Example: 5000 × 20 + 20000 × 10 = 300000, divided by 100 gives 3000, and × 12.5
            // gives 37500.
            return (long)Math.Round(
                        ((unitCost.SurfaceCoating * rAreaRatio.SurfaceCoating
                        + unitCost.SmallSectionRepair * rAreaRatio.SmallSectionRepair
                        + unitCost.LargeSectionRepair * rAreaRatio.LargeSectionRepair
                        + unitCost.Reconstruction * rAreaRatio.Reconstruction) / 100.00d) * blockArea,
                        0);
        }

        /// <summary>
        /// 劣化度割合から劣化度割合拡張クラスへ変換する
        /// </summary>
        /// <param name="inspectionDamageRatio">劣化度割合</param>
        /// <param name="damageRatioConvertType">劣化度割合の代表値への変換方法種別</param>
        /// <returns>劣化度割合拡張クラス</returns>
        private static DamageRatioEx ConvertToDamageRatioEx(
            DamageRatio inspectionDamageRatio,
            DamageRatioConvertType damageRatioConvertType)
        {
            // Sized from the static split count, so the result follows whatever LevelSeparateCount
            // holds at call time; DamageRatioEx raises sizes below 1 to 1.
            DamageRatioEx ratioEx = new DamageRatioEx(Calculate.levelSepCount);

            // Early, Middle with two sub-states, and a count of 1 all put the whole share into
            // index 0; for n = 2 the Middle formula would also give index 0.
            if (damageRatioConvertType == DamageRatioConvertType.Early
                || (damageRatioConvertType == DamageRatioConvertType.Middle && levelSepCount == 2)
                || levelSepCount == 1)
            {
                ratioEx.Level_d_Ratios[0] = inspectionDamageRatio.Level_d;
                ratioEx.Level_c_Ratios[0] = inspectionDamageRatio.Level_c;
                ratioEx.Level_b_Ratios[0] = inspectionDamageRatio.Level_b;
                ratioEx.Level_a_Ratios[0] = inspectionDamageRatio.Level_a;
            }
            else if (damageRatioConvertType == DamageRatioConvertType.Middle)
            {
                // Middle index example: n = 3 gives ceil(1.5) - 1 = 1, n = 4 gives ceil(2) - 1 =
                // 1, and n = 5 gives ceil(2.5) - 1 = 2.
                int index = Convert.ToInt32(Math.Ceiling(levelSepCount / 2.00)) - 1;

                ratioEx.Level_d_Ratios[index] = inspectionDamageRatio.Level_d;
                ratioEx.Level_c_Ratios[index] = inspectionDamageRatio.Level_c;
                ratioEx.Level_b_Ratios[index] = inspectionDamageRatio.Level_b;
                ratioEx.Level_a_Ratios[index] = inspectionDamageRatio.Level_a;
            }
            else
            {
                // Equally divides each share by n; for example d = 0.6 with n = 3 puts 0.2 in each
                // d sub-state, so summing back gives the same total.
                double dRatio = inspectionDamageRatio.Level_d / levelSepCount;
                double cRatio = inspectionDamageRatio.Level_c / levelSepCount;
                double bRatio = inspectionDamageRatio.Level_b / levelSepCount;
                double aRatio = inspectionDamageRatio.Level_a / levelSepCount;

                for (int i = 0; i < levelSepCount; i++)
                {
                    ratioEx.Level_d_Ratios[i] = dRatio;
                    ratioEx.Level_c_Ratios[i] = cRatio;
                    ratioEx.Level_b_Ratios[i] = bRatio;
                    ratioEx.Level_a_Ratios[i] = aRatio;
                }
            }

            return ratioEx;
        }
        /// <summary>
        /// 劣化度割合拡張クラスから劣化割合に戻す
        /// </summary>
        /// <param name="damageRatioEx">劣化度割合拡張クラス</param>
        /// <returns>劣化度割合</returns>
        private static DamageRatio ConvertToDamageRatio(
            DamageRatioEx damageRatioEx)
        {
            // Starts from zero and adds one sub-state at a time through the clamping setters, so
            // any partial sum above 1 is cut to 1 at that step.
            DamageRatio ratio = new DamageRatio();

            // Loops over the object's own LevelSepCount rather than the static count, so a vector
            // built under an earlier setting is still read correctly.
            for (int i = 0; i < damageRatioEx.LevelSepCount; i++)
            {
                ratio.Level_d += damageRatioEx.Level_d_Ratios[i];
                ratio.Level_c += damageRatioEx.Level_c_Ratios[i];
                ratio.Level_b += damageRatioEx.Level_b_Ratios[i];
                ratio.Level_a += damageRatioEx.Level_a_Ratios[i];
            }

            return ratio;
        }
    }
    /// <summary>
    /// 劣化度割合拡張クラス
    /// </summary>
    class DamageRatioEx
    {
        /// <summary>
        /// 劣化度'd'の範囲の劣化度割合配列
        /// </summary>
        private double[] dRatios;
        /// <summary>
        /// 劣化度'c'の範囲の劣化度割合配列
        /// </summary>
        private double[] cRatios;
        /// <summary>
        /// 劣化度'b'の範囲の劣化度割合配列
        /// </summary>
        private double[] bRatios;
        /// <summary>
        /// 劣化度'a'の範囲の劣化度割合配列
        /// </summary>
        private double[] aRatios;
        /// <summary>
        /// 各劣化割合配列の配列数
        /// </summary>
        private int levelSepCount;

        /// <summary>
        /// 指定した劣化度割合の範囲の分割数で劣化度割合のクラスをインスタンス化し、各劣化割合配列を初期化するコンストラクタ。
        /// </summary>
        /// <param name="levelSepCount">劣化度割合の範囲の分割数</param>
        public DamageRatioEx(int levelSepCount)
        {
            // Counts below 1 become 1, so every array has at least index 0, which the Early
            // conversion writes to.
            this.levelSepCount = levelSepCount;

            if (this.levelSepCount < 1)
            {
                this.levelSepCount = 1;
            }

            dRatios = new double[this.levelSepCount];
            cRatios = new double[this.levelSepCount];
            bRatios = new double[this.levelSepCount];
            aRatios = new double[this.levelSepCount];

            for (int i = 0; i < this.levelSepCount; i++)
            {
                dRatios[i] = 0.0;
                cRatios[i] = 0.0;
                bRatios[i] = 0.0;
                aRatios[i] = 0.0;
            }
        }

        #region property
        /// <summary>
        /// 劣化度割合の範囲の分割数
        /// </summary>
        public int LevelSepCount
        {
            get { return levelSepCount; }
        }
        /// <summary>
        /// 劣化度'd'範囲の劣化度割合配列
        /// </summary>
        public double[] Level_d_Ratios
        {
            // The properties return the internal arrays themselves. Calculate and MarkovControl
            // fill a new instance by writing into these arrays.
            get { return dRatios; }
        }
        /// <summary>
        /// 劣化度'c'範囲の劣化度割合配列
        /// </summary>
        public double[] Level_c_Ratios
        {
            get { return cRatios; }
        }
        /// <summary>
        /// 劣化度'b'範囲の劣化度割合配列
        /// </summary>
        public double[] Level_b_Ratios
        {
            get { return bRatios; }
        }
        /// <summary>
        /// 劣化度'a'範囲の劣化度割合配列
        /// </summary>
        public double[] Level_a_Ratios
        {
            get { return aRatios; }
        }
        #endregion
        #region method
        /// <summary>
        /// 劣化度割合を列マトリクスに直します。
        /// </summary>
        /// <returns>劣化度割合の列マトリクス</returns>
        public double[,] GetAllRatioMatrix()
        {
            // Stacks the four arrays into one 4n × 1 column in the order d, c, b, a. The
            // transition matrix layout and MarkovControl's unpacking (row j + k·n for level k)
            // rely on this order; n = 3 gives rows 0-2 for d, 3-5 for c, 6-8 for b and 9-11 for a.
            List<double> all = new List<double>();
            all.AddRange(dRatios);
            all.AddRange(cRatios);
            all.AddRange(bRatios);
            all.AddRange(aRatios);

            double[,] matrix = new double[all.Count, 1];

            for (int i = 0; i < all.Count; i++)
            {
                matrix[i, 0] = all[i];
            }

            return matrix;
        }
        #endregion
    }
    /// <summary>
    /// マルコフモデル制御クラス
    /// </summary>
    static class MarkovControl
    {
        /// <summary>
        /// 初期劣化割合を遷移確率を用いて劣化推計し、点検年度に算出した劣化割合に至るまでに必要となる遷移確率を探索して返します。
        /// 建設年度から点検年度までの経過年を指定します。
        /// </summary>
        /// <param name="initialDamageRatio">初期劣化割合 DamageRatio</param>
        /// <param name="passYearCount">建設年度から点検年度までの経過年</param>
        /// <param name="inspectionDamageRatio">算出した点検年度時点での劣化割合 DamageRatio</param>
        /// <returns>遷移確率</returns>
        public static double GetMoveProbability(
            DamageRatioEx initialDamageRatio,
            int passYearCount,
            DamageRatioEx inspectionDamageRatio)
        {
            // Starts the search over the whole range [0, 1] with a step of 0.1.
            return GetMoveProbability(initialDamageRatio, passYearCount, inspectionDamageRatio, 0.0d, 0.1d);
        }
        /// <summary>
        /// 再帰探索
        /// </summary>
        /// <param name="initialDamageRatio">初期劣化割合 DamageRatio</param>
        /// <param name="passYearCount">建設年度から点検年度までの経過年</param>
        /// <param name="inspectionDamageRatio">算出した点検年度時点での劣化割合 DamageRatio</param>
        /// <param name="startMoveProbability">遷移確率の探索開始値</param>
        /// <param name="step">探索増加値</param>
        /// <returns>遷移確率</returns>
        private static double GetMoveProbability(
            DamageRatioEx initialDamageRatio,
            int passYearCount,
            DamageRatioEx inspectionDamageRatio,
            double startMoveProbability,
            double step)
        {
            // 0.00005 serves both as the squared-error sum treated as an exact match and as the
            // step size at which refinement stops.
            double minErrorSum = 0.00005d;
            double retMoveProbability = 0.0d;

            // Steps go 0.1, 0.01, 0.001 and 0.0001, and then 0.00001 ends the recursion. The
            // answer is therefore found on a 0.0001 grid, at most four levels deep.
            if (step < minErrorSum)
            {
                // stepがminErrorSumを下回った場合、これ以上再帰しても結果が変わらないので探索開始値で終了
                return startMoveProbability;
            }

            // checkConvList holds the error at each tried probability and checkEdgeList holds the
            // probability itself. Both start with a sentinel, an error of MaxValue at the start
            // value, so the first point always counts as an improvement and index Count - 2 always
            // exists.
            List<double> checkConvList = new List<double>();
            List<double> checkEdgeList = new List<double>();
            checkConvList.Add(double.MaxValue);
            checkEdgeList.Add(startMoveProbability);

            bool isContinue = false;

            // 探索開始値 + step x 探索数 <= 1.0 で探索する
            for (int searchCount = 0; searchCount <= 20; searchCount++)
            {
                // 21 points span 20 steps, which at a refined level covers exactly the two
                // intervals around the previous best point; for example, from 0.3 with step 0.01
                // it tries 0.30 to 0.50.
                double nextMoveProbability
                    = startMoveProbability + searchCount * step;

                // Points beyond 1 are not tried; at the top level, 1.1 (searchCount 11) ends the
                // loop.
                if (nextMoveProbability > 1.0 + minErrorSum)
                {
                    break;
                }

                // Projects the initial vector passYearCount years ahead with this candidate, then
                // scores it against the inspection totals.
                DamageRatioEx calcRatioEx
                    = GetDamageRatio(
                            initialDamageRatio,
                            passYearCount,
                            nextMoveProbability);

                double checkConvValue
                    = GetConvergeCheckValue(
                            inspectionDamageRatio,
                            calcRatioEx);

                double oldCheckConvValue = checkConvList.Last<double>();

                // The error has stopped falling, so the minimum lies between the point before the
                // last best point and this point. A tie restarts from the last best point and a
                // rise from the one before it, and the recursion searches that bracket ten times
                // finer.
                if (checkConvValue >= oldCheckConvValue)
                {
                    if (checkConvValue == oldCheckConvValue)
                    {
                        startMoveProbability = checkEdgeList[checkEdgeList.Count - 1];
                    }
                    else
                    {
                        startMoveProbability = checkEdgeList[checkEdgeList.Count - 2];
                    }

                    retMoveProbability
                        = GetMoveProbability(
                                initialDamageRatio,
                                passYearCount,
                                inspectionDamageRatio,
                                startMoveProbability,
                                step * 0.1d);

                    // A refined answer that cannot be told apart from 0 is replaced with 0.01.
                    if (System.Math.Abs(retMoveProbability) < minErrorSum)
                    {
                        retMoveProbability = 0.01d;
                    }

                    isContinue = true;
                    break;
                }
                else if (System.Math.Abs(checkConvValue) < minErrorSum)
                {
                    // An error sum below 0.00005 is accepted at once as the answer.
                    retMoveProbability = nextMoveProbability;
                    isContinue = true;
                    break;
                }

                // Only improving points are recorded, so the last two entries are always the best
                // point so far and the point before it.
                checkConvList.Add(checkConvValue);
                checkEdgeList.Add(nextMoveProbability);
            }

            // Reached when the error kept falling at every tried point, either up to 1.0 or across
            // all 21 points; at the top level the restart is from 0.9 with step 0.01.
            if (!isContinue)
            {
                // 見つからなかった場合(探索の最後か1.0まで誤差が減り続けた場合)、最後の探索区間をさらに細かく探索する
                retMoveProbability
                    = GetMoveProbability(
                            initialDamageRatio,
                            passYearCount,
                            inspectionDamageRatio,
                            checkEdgeList[checkEdgeList.Count - 2],
                            step * 0.1d);
            }

            return retMoveProbability;
        }
        /// <summary>
        /// Scores a candidate as the sum, over the four levels, of the squared differences between
        /// level totals; how shares are spread across sub-states is ignored. Example: 0.6, 0.3,
        /// 0.1, 0 against 0.5, 0.3, 0.15, 0.05 gives 0.01 + 0 + 0.0025 + 0.0025 = 0.015.
        /// </summary>
        private static double GetConvergeCheckValue(
            DamageRatioEx inspectionDamageRatio,
            DamageRatioEx calcDamageRatio)
        {
            double d_diff
                            = System.Math.Pow(
                                inspectionDamageRatio.Level_d_Ratios.Sum()
                                - calcDamageRatio.Level_d_Ratios.Sum(), 2.00d);
            double c_diff
                        = System.Math.Pow(
                            inspectionDamageRatio.Level_c_Ratios.Sum()
                            - calcDamageRatio.Level_c_Ratios.Sum(), 2.00d);
            double b_diff
                        = System.Math.Pow(
                            inspectionDamageRatio.Level_b_Ratios.Sum()
                            - calcDamageRatio.Level_b_Ratios.Sum(), 2.00d);
            double a_diff
                        = System.Math.Pow(
                            inspectionDamageRatio.Level_a_Ratios.Sum()
                            - calcDamageRatio.Level_a_Ratios.Sum(), 2.00d);

            return d_diff + c_diff + b_diff + a_diff;
        }
        /// <summary>
        /// 初期劣化割合を遷移確率を用いて劣化推計し、各年度の劣化割合の遷移を求めます。
        /// 初期劣化割合、算出年度から経過する予定の年度、遷移確率を指定します。
        /// </summary>
        /// <param name="initialDamageRatio">初期劣化割合 DamageRatio</param>
        /// <param name="passYearCount">年度経過</param>
        /// <param name="moveProbability">遷移確率 [0.0...1.0]</param>
        /// <returns>劣化割合配列 DamageRatio[]</returns>
        public static DamageRatioEx[] GetDamageRatios(
            DamageRatioEx initialDamageRatio,
            int passYearCount,
            double moveProbability)
        {
            // Probabilities above 1 are cut to 1 and negative year counts are raised to 0.
            if (moveProbability > 1.0d)
            {
                moveProbability = 1.0d;
            }
            if (passYearCount < 0)
            {
                passYearCount = 0;
            }

            int levelSepCount = initialDamageRatio.LevelSepCount;
            // The vector and the matrix are both sized from the input's own LevelSepCount, so they
            // agree even if the static count has changed since the input was built.
            double[,] ratioMatrix = initialDamageRatio.GetAllRatioMatrix();
            double[,] moveProbabilityMatrix = MarkovControl.GetMoveProbabilityMatrix(levelSepCount, moveProbability);

            // 遷移計算
            double[,] DamageRatioResult = ratioMatrix;
            DamageRatioEx[] retDamageRatios
                = new DamageRatioEx[passYearCount + 1];

            // Index 0 is the unchanged start. Each later year multiplies the previous vector by
            // the matrix once, so all years cost passYearCount products rather than a separate
            // matrix power per year.
            for (int i = 0; i <= passYearCount; i++)
            {
                if (!i.Equals(0))
                {
                    DamageRatioResult
                        = MatrixFunc.GetProductOfMatrix(moveProbabilityMatrix, DamageRatioResult);
                }

                DamageRatioEx resultEx = new DamageRatioEx(levelSepCount);

                // Unpacks the column in the d, c, b, a block order that GetAllRatioMatrix
                // produces.
                for (int j = 0; j < levelSepCount; j++)
                {
                    resultEx.Level_d_Ratios[j] = DamageRatioResult[j, 0];
                    resultEx.Level_c_Ratios[j] = DamageRatioResult[j + levelSepCount, 0];
                    resultEx.Level_b_Ratios[j] = DamageRatioResult[j + (2 * levelSepCount), 0];
                    resultEx.Level_a_Ratios[j] = DamageRatioResult[j + (3 * levelSepCount), 0];
                }

                retDamageRatios[i] = resultEx;
            }

            return retDamageRatios;
        }
        /// <summary>
        /// 初期劣化割合を遷移確率を用いて劣化推計し、算出年度の経過年の値を求めます。
        /// 初期劣化割合、算出年度の経過年、遷移確率を指定します。
        /// </summary>
        /// <param name="initialDamageRatio">初期劣化割合 DamageRatio</param>
        /// <param name="passYearCount">年度経過</param>
        /// <param name="moveProbability">遷移確率 [0.0...1.0]</param>
        /// <returns>劣化割合 DamageRatioEx</returns>
        public static DamageRatioEx GetDamageRatio(
            DamageRatioEx initialDamageRatio,
            int passYearCount,
            double moveProbability)
        {
            if (moveProbability > 1.0d)
            {
                moveProbability = 1.0d;
            }
            if (passYearCount < 0)
            {
                passYearCount = 0;
            }

            int levelSepCount = initialDamageRatio.LevelSepCount;
            double[,] ratioMatrix = initialDamageRatio.GetAllRatioMatrix();
            double[,] moveProbabilityMatrix = MarkovControl.GetMoveProbabilityMatrix(levelSepCount, moveProbability);
            // Builds M to the power passYearCount by repeated multiplication; 0 years gives the
            // identity, so the initial shares come back unchanged.
            double[,] moveProbability_Nth
                = MatrixFunc.GetPowerOfMatrix(
                    moveProbabilityMatrix,
                    passYearCount);

            // 遷移計算
            double[,] DamageRatioResult
                = MatrixFunc.GetProductOfMatrix(moveProbability_Nth, ratioMatrix);
            DamageRatioEx resultEx = new DamageRatioEx(levelSepCount);

            for (int j = 0; j < levelSepCount; j++)
            {
                resultEx.Level_d_Ratios[j] = DamageRatioResult[j, 0];
                resultEx.Level_c_Ratios[j] = DamageRatioResult[j + levelSepCount, 0];
                resultEx.Level_b_Ratios[j] = DamageRatioResult[j + (2 * levelSepCount), 0];
                resultEx.Level_a_Ratios[j] = DamageRatioResult[j + (3 * levelSepCount), 0];
            }

            return resultEx;
        }
        /// <summary>
        /// 分割数と遷移確率から遷移確率マトリクスを構築します。
        /// </summary>
        /// <param name="levelSepCount">分割数</param>
        /// <param name="moveProbability">遷移確率</param>
        /// <returns>遷移確率マトリクス</returns>
        private static double[,] GetMoveProbabilityMatrix(int levelSepCount, double moveProbability)
        {
            // Clamped again here because the search also reaches this method, and its candidates
            // may exceed 1 by up to 0.00005.
            if (moveProbability > 1.0d)
            {
                moveProbability = 1.0d;
            }
            if (levelSepCount < 1)
            {
                levelSepCount = 1;
            }

            // One row and one column per sub-state; for n = 3 the matrix is 12 × 12.
            int matrixSize = levelSepCount * 4;
            double[,] moveProbabilityMatrix = new double[matrixSize, matrixSize];

            // 遷移確率マトリクスを作成
            for (int y = 0; y < matrixSize; y++)
            {
                for (int x = 0; x < matrixSize; x++)
                {
                    // The matrix multiplies a column vector from the left, so column x says where
                    // the share of state x goes: it keeps 1 - p and passes p to state x + 1. Each
                    // column sums to 1, so the total share is preserved every year. With p = 0.2,
                    // a share of 1 in d's first sub-state becomes 0.8 there and 0.2 in the next
                    // sub-state after one year.
                    if (y.Equals(x))
                    {
                        // The last sub-state of a keeps its whole share. With 1 - p here, shares
                        // reaching it would shrink every year, because there is no next state to
                        // receive p.
                        if (y.Equals((matrixSize - 1)))
                        {
                            moveProbabilityMatrix[y, x] = 1.0d;
                        }
                        else
                        {
                            moveProbabilityMatrix[y, x] = 1.0d - moveProbability;
                        }
                    }
                    else if (y.Equals((x + 1)))
                    {
                        moveProbabilityMatrix[y, x] = moveProbability;
                    }
                    else
                    {
                        moveProbabilityMatrix[y, x] = 0.0d;
                    }
                }
            }

            return moveProbabilityMatrix;
        }
    }
    /// <summary>
    /// 二次元マトリクスに対する計算を定義するクラス
    /// </summary>
    class MatrixFunc
    {
        #region constructor
        /// <summary>
        /// このクラスのインスタンス化を許可しない
        /// </summary>
        private MatrixFunc() { }
        #endregion

        #region method
        /// <summary>
        /// マトリクスのn乗を求めます
        /// 正方行列を渡した場合、
        /// n = 0 で 単位行列の戻り値、
        /// n = 1 で 渡されたマトリクスの値と等価の戻り値、
        /// n = _ で _ 乗を行った戻り値を返します
        /// </summary>
        /// <param name="targetMatrix">マトリクス</param>
        /// <param name="n">乗数</param>
        /// <returns>
        /// 正方行列の場合は結果のマトリクスを double[,]で返し、
        /// 正方行列でない場合は null を返します
        /// </returns>
        public static double[,] GetPowerOfMatrix(
            double[,] targetMatrix,
            int n)
        {
            // Non-square input returns null instead of throwing; the only caller shown passes the
            // square matrix from GetMoveProbabilityMatrix.
            if (!targetMatrix.GetLength(0).Equals(targetMatrix.GetLength(1)))
            {
                return null;
            }

            if (n < 0)
            {
                n = 0;
            }

            int size = targetMatrix.GetLength(0);
            double[,] resultMatrix = new double[size, size];

            // n = 0, including any negative n already raised to 0 above, gives the identity
            // matrix.
            if (n.Equals(0))
            {
                for (int y = 0; y < size; y++)
                {
                    for (int x = 0; x < size; x++)
                    {
                        if (y.Equals(x))
                        {
                            resultMatrix[y, x] = 1.0d;
                        }
                        else
                        {
                            resultMatrix[y, x] = 0.0d;
                        }
                    }
                }
            }
            else
            {
                // Starts from a copy and multiplies by targetMatrix n - 1 times, each product a
                // new array, so targetMatrix itself is never written. The cost grows linearly with
                // n; 100 years means 99 products of 4n × 4n matrices.
                resultMatrix = (double[,])targetMatrix.Clone();

                for (int i = 2; i <= n; i++)
                {
                    resultMatrix = GetProductOfMatrix(resultMatrix, targetMatrix);
                }
            }

            return resultMatrix;
        }
        /// <summary>
        /// マトリクス1 と マトリクス2 の乗算を行います
        /// </summary>
        /// <param name="matrix1">マトリクス1</param>
        /// <param name="matrix2">マトリクス2</param>
        /// <returns>
        /// 乗算が可能なマトリクスの場合は結果のマトリクスを double[,]で返し、
        /// 乗算が不可能なマトリクスの場合は null を返します
        /// </returns>
        public static double[,] GetProductOfMatrix(double[,] matrix1, double[,] matrix2)
        {
            int height = matrix1.GetLength(0);
            int width = matrix1.GetLength(1);
            int matrix2_H = matrix2.GetLength(0);
            int matrix2_W = matrix2.GetLength(1);

            // The inner dimensions must agree; otherwise null is returned instead of an exception.
            if (!width.Equals(matrix2_H))
            {
                return null;
            }

            // The result has matrix1's row count and matrix2's column count, so a 4n × 4n matrix
            // times a 4n × 1 state gives another 4n × 1 column.
            double[,] result = new double[height, matrix2_W];

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < matrix2_W; x++)
                {
                    result[y, x] = 0.0;

                    for (int i = 0; i < width; i++)
                    {
                        // result[y, x] is the dot product of row y of matrix1 and column x of
                        // matrix2.
                        result[y, x] += matrix1[y, i] * matrix2[i, x];
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
