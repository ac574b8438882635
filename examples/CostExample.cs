/*
 * Builds a d c b a damage ratio from the command line or from defaults. It derives the transition
 * probability from an all-d start to that ratio, projects ratios for 30 years, and prints them
 * with their representative levels every five years. It then prints the years the level changes
 * and the repair cost for the final level.
 */
using System;
using System.Globalization;
using Veldavio.Portinspect.Costcalculation;

namespace Examples
{
    /// <summary>
    /// 点検年度の劣化度割合(d c b a)と経過年から遷移確率を求め、その後の劣化度割合と代表値を推計する
    /// </summary>
    static class CostExample
    {
        public static int Run(string[] args)
        {
            double[] r = { 0.6, 0.25, 0.1, 0.05 };
            int passYears = 20;
            // args[0] is the command, so args[1] to args[4] fill r in order. For example, "cost
            // 0.5 0.3" sets r[0] to 0.5 and r[1] to 0.3 and keeps the other defaults.
            for (int i = 0; i < 4 && i + 1 < args.Length; i++)
            {
                // The invariant culture makes '.' the decimal point in every locale. Text that is
                // not a number throws FormatException.
                r[i] = double.Parse(args[i + 1], CultureInfo.InvariantCulture);
            }
            // The year count is read only when all four ratios are given, since it sits at
            // args[5].
            if (args.Length > 5)
            {
                passYears = int.Parse(args[5]);
            }

            var inspected = new DamageRatio(r[0], r[1], r[2], r[3]);
            // The start ratio (1,0,0,0) puts the whole structure in d.
            double p = Calculate.GetMoveProbability(new DamageRatio(1, 0, 0, 0), passYears, inspected);
            Console.WriteLine("建設後 {0} 年の点検結果 d={1} c={2} b={3} a={4}: 遷移確率 {5:F4}", passYears, r[0], r[1], r[2], r[3], p);

            DamageRatio[] ratios = Calculate.GetDamageRatios(inspected, 30, p);
            var levels = new DamageLevel[ratios.Length];
            for (int y = 0; y < ratios.Length; y++)
            {
                levels[y] = Calculate.GetRepresentativeLevel(2, ratios[y]);
                // Only years 0, 5, 10 and so on are printed, but every year's level is kept for
                // the change search.
                if (y % 5 == 0)
                {
                    Console.WriteLine("  {0,2} 年後: d={1:F3} c={2:F3} b={3:F3} a={4:F3} 代表値 {5}",
                        y, ratios[y].Level_d, ratios[y].Level_c, ratios[y].Level_b, ratios[y].Level_a, levels[y]);
                }
            }

            int[] change = Calculate.GetLevelChangeYears(levels);
            Console.WriteLine("代表値が c, b, a に変わる年: {0}", string.Join(", ", change));

            var unitCost = new UnitCost(5000, 30000, 80000, 150000);
            // The area split is given for the last year's level only, so it matches the level
            // passed to GetRepairCost.
            var areaRatio = new[] { new RepairAreaRatio(levels[levels.Length - 1], 50, 30, 15, 5) };
            Console.WriteLine("30 年後の補修費用(100 m2): {0:N0} 円", Calculate.GetRepairCost(levels[levels.Length - 1], 100, unitCost, areaRatio));
            return 0;
        }
    }
}
