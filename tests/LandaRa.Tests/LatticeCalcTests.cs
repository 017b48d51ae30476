/*
 * Tests LatticeCalc on lists of taught slot points built by Points, with every expected value
 * worked from the literal inputs. isEnableValue decides whether two to four points agree within a
 * range. GenerateLatticeData derives tilt angles from two to four points or moves a single point
 * onto well A1 by well shape. GenerateLatticeDataForX1 and GenerateLatticeDataForLite offset one
 * point using tip geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LandaRa.XDAL;
using Xunit;

namespace LandaRa.Tests
{
    public class LatticeCalcTests
    {
        private readonly LatticeCalc latticeCalc = new LatticeCalc();

        /// <summary>
        /// Reads the array three values at a time as X, Y and Z, all under lattice_id "1"; a length
        /// that is not a multiple of three makes xyz[i + 1] or xyz[i + 2] throw.
        /// </summary>
        private static List<Lattice> Points(params double[] xyz)
        {
            List<Lattice> points = new List<Lattice>();
            for (int i = 0; i < xyz.Length; i += 3)
            {
                points.Add(new Lattice { lattice_id = "1", lattice_X = xyz[i], lattice_Y = xyz[i + 1], lattice_Z = xyz[i + 2] });
            }
            return points;
        }

        /// <summary>
        /// Each pair differs in one value only; in the two-point pair, moving the second X from
        /// 100.3 to 100.5 flips the result, so a 0.5 gap already fails at range 0.5.
        /// </summary>
        [Theory]
        [InlineData(true, new double[] { 100, 0, 0, 100.3, 50, 0 })]
        [InlineData(false, new double[] { 100, 0, 0, 100.5, 50, 0 })]
        [InlineData(true, new double[] { 100, 50, 30, 0, 50.2, 30.2, 100.2, 0, 29.8 })]
        [InlineData(false, new double[] { 100, 50, 30, 0, 50.2, 30.6, 100.2, 0, 29.8 })]
        [InlineData(true, new double[] { 100, 0, 0, 100.2, 0, 0, 99.9, 0, 0, 100.1, 0, 0 })]
        [InlineData(false, new double[] { 100, 0, 0, 100.2, 0, 0, 99.9, 0, 0, 100.7, 0, 0 })]
        public void isEnableValue_accepts_points_within_the_range(bool expected, double[] xyz)
        {
            Assert.Equal(expected, latticeCalc.isEnableValue(Points(xyz), 0.5));
        }

        [Fact]
        public void GenerateLatticeData_takes_tilt_from_three_or_four_points_and_from_two()
        {
            // Three points: lp_X matches the Y rise of 1 over the X run of 100 to the second
            // point, and lp_Y the X shift of 2 over the Y run of 100 to the third.
            Lattice three = latticeCalc.GenerateLatticeData(Points(0, 0, 0, 100, 1, 0, 2, 100, 0), 0.5);
            // Four points: the second point has the same Y as the first, so lp_X is 0, while the
            // third sits 1 off in X over 100 in Y.
            Lattice four = latticeCalc.GenerateLatticeData(Points(0, 0, 0, 100, 0, 0, 1, 100, 0, 101, 100, 0), 0.5);
            // Two points give only lp_X, which lp_Y then copies, and the shared Z of 5 is kept.
            Lattice two = latticeCalc.GenerateLatticeData(Points(0, 0, 5, 100, 1, 5), 0.5);

            Assert.Equal(Math.Atan2(1, 100), three.lattice_lp_X, 9);
            Assert.Equal(Math.Atan2(2, 100), three.lattice_lp_Y, 9);
            Assert.Equal(0, four.lattice_lp_X);
            Assert.Equal(Math.Atan2(1, 100), four.lattice_lp_Y, 9);
            Assert.Equal(Math.Atan2(1, 100), two.lattice_lp_X, 9);
            Assert.Equal(two.lattice_lp_X, two.lattice_lp_Y);
            Assert.Equal(5, two.lattice_Z);
        }

        /// <summary>
        /// For shapes 1 and 2, X gains a1_distance_x (100 + 14 = 114) and Y loses a1_distance_y
        /// (200 - 11 = 189); shape 3 leaves the point at 100, 200.
        /// </summary>
        [Theory]
        [InlineData(1, 114, 189)]
        [InlineData(2, 114, 189)]
        [InlineData(3, 100, 200)]
        public void GenerateLatticeData_moves_one_point_to_well_A1_by_well_shape(int well_shape, double x, double y)
        {
            Labware labware = new Labware { well_shape = well_shape, a1_distance_x = 14, a1_distance_y = 11 };

            Lattice a1 = latticeCalc.GenerateLatticeData(Points(100, 200, 300), labware);

            Assert.Equal(x, a1.lattice_X);
            Assert.Equal(y, a1.lattice_Y);
        }

        [Fact]
        public void GenerateLatticeDataForX1_and_Lite_offset_X_both_ways_and_lift_Z_by_the_exposed_tip()
        {
            Labware tips = new Labware { tip_length = 50, press_tipinto_depth = 6 };

            Lattice x1 = latticeCalc.GenerateLatticeDataForX1(Points(100, 200, 300), tips);
            Lattice lite = latticeCalc.GenerateLatticeDataForLite(Points(100, 200, 300), tips);

            // X1 and Lite move X by 14.4 in opposite directions, Y down by 11.25 and Z up by
            // 54.09; rounding to 6 places absorbs floating-point error.
            Assert.Equal(new[] { 114.4, 188.75, 354.09 }, new[] { x1.lattice_X, x1.lattice_Y, x1.lattice_Z }.Select(v => Math.Round(v, 6)));
            Assert.Equal(new[] { 85.6, 188.75, 354.09 }, new[] { lite.lattice_X, lite.lattice_Y, lite.lattice_Z }.Select(v => Math.Round(v, 6)));
        }
    }
}
