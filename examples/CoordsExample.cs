/*
 * Calls four coordinate generators with fixed arguments and prints each result as a title followed
 * by one indented line per point: its name, a tab, then X and Y. Always returns 0.
 */
using System;
using System.Collections.Generic;
using Fennorio.CoordCreate;

namespace Examples
{
    /// <summary>
    /// いくつかの形状座標生成処理の結果を表示する
    /// </summary>
    static class CoordsExample
    {
        public static int Run()
        {
            Print("ケーソン本体(外郭)", MakeCaisson.getCoords("C", "1", true));
            Print("控え矢板(4分割)", MakeAnchorL.getCoords("A", "2", 4));
            Print("杭(2x2, 外周部梁 上下)", MakePile.getCoords("P", "3", 2, 2, "1,1,0,1", new OutsideBeam(true, true, false, false)));
            Print("上部工スラブ(1x1)", MakeUpperL.getCoords(MakeUpperL.BUI_SLAB, "S", "4", 1, 1, "1,1,1,1", new OutsideBeam(0)));
            return 0;
        }

        private static void Print(string title, List<Coord> coords)
        {
            Console.WriteLine(title);
            foreach (Coord c in coords)
            {
                // The tab separates the name column from the coordinates.
                Console.WriteLine("  {0}\t({1}, {2})", c.Name, c.Pt.X, c.Pt.Y);
            }
        }
    }
}
