/*
 * Tests WellCalc against tests.db from TestDatabase. Each test passes a Labware and Lattice
 * holding little more than ids, and the expected values line up with the stored rows. The tests
 * cover four base layouts of the user's 2 x 3 plate with id 2, the Z chosen per labware type, and
 * placement on slot 1 for posVal 1 to 4. They also cover an unknown labware and the joining of two
 * slots. Results are read through the wellname, lattice_id and axis_b_X, axis_b_Y and axis_b_Z
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LandaRa.XDAL;
using Xunit;

namespace LandaRa.Tests
{
    public class WellCalcTests
    {
        private readonly WellCalc wellCalc = new WellCalc();

        /// <summary>
        /// Calling the empty Use runs TestDatabase's static constructor first, so tests.db exists
        /// and SqliteHelper points at it before any test.
        /// </summary>
        public WellCalcTests()
        {
            TestDatabase.Use();
        }

        private static double[] Point(DataRow row)
        {
            return new[] { Convert.ToDouble(row["axis_b_X"]), Convert.ToDouble(row["axis_b_Y"]), Convert.ToDouble(row["axis_b_Z"]) };
        }

        /// <summary>
        /// Select returns an empty array when no row matches, so indexing [0] throws and a missing
        /// well fails the test here.
        /// </summary>
        private static DataRow Well(DataTable table, string lattice_id, string wellname)
        {
            return table.Select("lattice_id='" + lattice_id + "' and wellname='" + wellname + "'")[0];
        }

        [Fact]
        public void The_four_layouts_order_and_offset_the_wells_of_a_square_well_plate()
        {
            Labware plate = new Labware { labware_id = "2" };
            Lattice slot = new Lattice { lattice_id = "1", lattice_num = 1 };
            // cos(pi/3) = 0.5 halves the column pitch along X.
            Lattice tilted = new Lattice { lattice_id = "1", lattice_num = 1, lattice_lp_X = Math.PI / 3 };

            // Six rows match the 2 x 3 plate with is_custom 1, not the 1 x 1 built-in row sharing
            // id 2. None of the points include slot 1's stored 100, 200, 300.
            DataTable byColumn = wellCalc.GenerateWellBaseCoordinate(plate, slot);
            DataTable normal = wellCalc.GenerateWellBaseCoordinateNormal(plate, slot);
            DataTable x1 = wellCalc.GenerateWellBaseCoordinateX1(plate, tilted);
            DataTable x1Vertical = wellCalc.GenerateWellBaseCoordinateX1SortVertical(plate, slot);

            Assert.Equal(6, byColumn.Rows.Count);
            // Row 1 shows the order: B1 means column by column, A2 means row by row.
            Assert.Equal("B1", byColumn.Rows[1]["wellname"]);
            Assert.Equal(new double[] { 14, 27, 4 }, Point(byColumn.Rows[1]));
            Assert.Equal("A2", normal.Rows[1]["wellname"]);
            Assert.Equal(new double[] { 26, 10, 5 }, Point(normal.Rows[1]));
            Assert.Equal("A2", x1.Rows[1]["wellname"]);
            Assert.Equal(new double[] { 24, 12, 4 }, Point(x1.Rows[1]));
            // Row and column numbers come back as strings, not ints.
            Assert.Equal(new object[] { "1", "2" }, new[] { x1.Rows[1]["row_num"], x1.Rows[1]["column_num"] });
            Assert.Equal("B1", x1Vertical.Rows[1]["wellname"]);
            Assert.Equal(new double[] { 14, 30, 4 }, Point(x1Vertical.Rows[1]));
        }

        /// <summary>
        /// Expected Z values line up with the stored rows: plate 3 is well_bottom_height, tip 44 is
        /// 50 minus press_tip_depth 6, and the tip with press_tip_power 5 keeps the full 50. The
        /// box gives its bottom height of 7, and XV100 gives 30 minus 12.
        /// </summary>
        [Theory]
        [InlineData("1", 3)]
        [InlineData("3", 44)]
        [InlineData("4", 50)]
        [InlineData("5", 7)]
        [InlineData("6", 18)]
        public void Well_Z_depends_on_the_labware_type(string labware_id, double z)
        {
            DataTable table = wellCalc.GenerateWellBaseCoordinateX1(new Labware { labware_id = labware_id }, new Lattice { lattice_id = "1" });

            Assert.Equal(z, Convert.ToDouble(table.Rows[0]["axis_b_Z"]));
        }

        /// <summary>
        /// With slot 1 at 100, 200, 300 and posVal 2, A1 sits at X 114, so A2 is 123 after one 9 mm
        /// pitch, and H12 Y is 211 + 7 x 9 = 274. For posVal 3 and 4, A2 is at 100 - 14 - 9 = 77. Z
        /// 297 is 300 minus well_bottom_height 3.
        /// </summary>
        [Theory]
        [InlineData(1, 120, 277)]
        [InlineData(2, 123, 274)]
        [InlineData(3, 77, 274)]
        [InlineData(4, 77, 274)]
        public void GenerateWellCoordinate_places_the_wells_on_the_slot_from_the_database(int posVal, double a2_X, double h12_Y)
        {
            DataTable table = wellCalc.GenerateWellCoordinate(new Labware { labware_id = "1" }, new Lattice { lattice_id = "1" }, posVal);

            Assert.Equal(96, table.Rows.Count);
            Assert.Equal(a2_X, Convert.ToDouble(Well(table, "1", "A2")["axis_b_X"]));
            Assert.Equal(h12_Y, Convert.ToDouble(Well(table, "1", "H12")["axis_b_Y"]));
            Assert.Equal(297, Convert.ToDouble(Well(table, "1", "H12")["axis_b_Z"]));
        }

        [Fact]
        public void GenerateWellCoordinate_of_a_labware_the_database_lacks_has_columns_and_no_rows()
        {
            // Labware 99 has no row, yet the table still comes back with its 10 columns instead of
            // null or an exception.
            DataTable table = wellCalc.GenerateWellCoordinate(new Labware { labware_id = "99" }, new Lattice { lattice_id = "1" }, 2);

            Assert.Equal(10, table.Columns.Count);
            Assert.Empty(table.Rows);
        }

        [Fact]
        public void GenerateCurrentTablayoutWellCoordinate_joins_the_wells_of_every_slot()
        {
            List<Lattice> slots = new List<Lattice> { new Lattice { lattice_id = "1", lattice_num = 1 }, new Lattice { lattice_id = "2", lattice_num = 2 } };

            DataTable table = wellCalc.GenerateCurrentTablayoutWellCoordinate(new Labware { labware_id = "1" }, slots, 2);

            // 192 is 2 slots x 96 wells; slot 2 at X 250 puts A1 at 250 + 14 = 264.
            Assert.Equal(192, table.Rows.Count);
            Assert.Equal(new double[] { 114, 211, 297 }, Point(Well(table, "1", "A1")));
            Assert.Equal(new double[] { 264, 211, 297 }, Point(Well(table, "2", "A1")));
            // lattice_num is copied as the string "2", not the int.
            Assert.Equal("2", Well(table, "2", "A1")["lattice_num"]);
        }
    }
}
