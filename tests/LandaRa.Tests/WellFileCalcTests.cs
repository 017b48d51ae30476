/*
 * Tests WellFileCalc on a small worklist DataTable whose column names are given by the method
 * node: sourceLabware names Src, sourceWell names SrcWell, and so on. The layout maps short names
 * S1 and D1 to labware_id 2, which tests.db stores as a 2 x 3 plate. The tests cover plain sorting
 * by one column and the worklist sort with its three out flags. They also cover
 * GetLabwaresByDataTable collecting the layout plates a worklist uses.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using DataEntity;
using LandaRa.XDAL;
using Xunit;

namespace LandaRa.Tests
{
    public class WellFileCalcTests
    {
        private readonly WellFileCalc wellFileCalc = new WellFileCalc();
        private readonly XmlNode layout;
        private readonly XmlNode method;

        public WellFileCalcTests()
        {
            // Runs TestDatabase's static constructor so any lookup of labware 2 reads tests.db.
            TestDatabase.Use();
            XmlDocument document = new XmlDocument();
            document.LoadXml("<doc><layout>"
                + "<platform><labware_sname>S1</labware_sname><labware_id>2</labware_id></platform>"
                + "<platform><labware_sname>D1</labware_sname><labware_id>2</labware_id></platform>"
                + "</layout><method><sourceLabware>Src</sourceLabware><sourceWell>SrcWell</sourceWell>"
                + "<destinationLabware>Dst</destinationLabware><destinationWell>DstWell</destinationWell>"
                + "<destVolume>Vol</destVolume><tipSet>Tip</tipSet></method></doc>");
            // The XmlElement indexer returns the first child element with that name.
            layout = document.DocumentElement["layout"];
            method = document.DocumentElement["method"];
        }

        /// <summary>
        /// A worklist from plate S1 (2 rows x 3 columns) to D1, out of order, each well to the same
        /// well, 10 uL with tip T.
        /// </summary>
        private static DataTable Worklist()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "Src", "SrcWell", "Dst", "DstWell", "Vol", "Tip" })
            {
                table.Columns.Add(column);
            }
            foreach (string well in new[] { "B2", "A1", "A2", "B1" })
            {
                table.Rows.Add("S1", well, "D1", well, "10", "T");
            }
            return table;
        }

        private static string[] Wells(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => (string)row["SrcWell"]).ToArray();
        }

        [Fact]
        public void SortFileData_sorts_by_a_column_both_ways()
        {
            DataTable table = Worklist();

            // The columns were added without a type, so they hold strings and sort as text.
            Assert.Equal(new[] { "A1", "A2", "B1", "B2" }, Wells(wellFileCalc.SortFileData(table, "SrcWell", "ASC")));
            Assert.Equal(new[] { "B2", "B1", "A2", "A1" }, Wells(wellFileCalc.SortFileData(table, "SrcWell", "DESC")));
        }

        [Fact]
        public void SortFileData_orders_a_worklist_column_by_column_and_keeps_the_flags_when_all_agree()
        {
            DataTable sorted = wellFileCalc.SortFileData(Worklist(), layout, method, out List<DropdownName> excludeWell, out bool bSameVolume, out bool bfullDecWell, out bool bfullChangeTips);

            // Sorted A1, B1, A2, B2 is column by column; every row has volume 10, the same well on
            // both sides and tip T, so all three flags stay true.
            Assert.Equal(new[] { "A1", "B1", "A2", "B2" }, Wells(sorted));
            Assert.True(bSameVolume);
            Assert.True(bfullDecWell);
            Assert.True(bfullChangeTips);
        }

        [Fact]
        public void SortFileData_clears_bSameVolume_on_a_second_volume_and_leaves_out_rows_outside_the_layout()
        {
            DataTable worklist = Worklist();
            // Row 0 is B2; its 20 uL row is kept, but the second volume clears bSameVolume.
            worklist.Rows[0]["Vol"] = "20";
            // S9 is not a layout name, so this A3 row is left out of the result.
            worklist.Rows.Add("S9", "A3", "D1", "A3", "10", "T");

            DataTable sorted = wellFileCalc.SortFileData(worklist, layout, method, out List<DropdownName> excludeWell, out bool bSameVolume, out bool bfullDecWell, out bool bfullChangeTips);

            Assert.Equal(new[] { "A1", "B1", "A2", "B2" }, Wells(sorted));
            Assert.False(bSameVolume);
            Assert.True(bfullDecWell);
        }

        [Fact]
        public void SortFileData_copies_each_row_once_when_a_plate_is_listed_for_each_repeat_of_a_well()
        {
            DataTable worklist = Worklist();
            worklist.Rows.Add("S1", "B2", "D1", "A3", "10", "T");
            worklist.Rows.Add("S1", "B2", "D1", "B3", "10", "T");
            worklist.Rows.Add("S1", "A1", "D1", "A3", "10", "T");

            DataTable sorted = wellFileCalc.SortFileData(worklist, layout, method, out List<DropdownName> excludeWell, out bool bSameVolume, out bool bfullDecWell, out bool bfullChangeTips);

            // The four first wells come in column order, then the repeats A1, B2 and B2 follow.
            // The three B2 rows keep their destinations in input order: B2, A3, B3.
            Assert.Equal(new[] { "A1", "B1", "A2", "B2", "A1", "B2", "B2" }, Wells(sorted));
            Assert.Equal(new[] { "B2", "A3", "B3" }, sorted.Rows.Cast<DataRow>().Where(row => (string)row["SrcWell"] == "B2").Select(row => (string)row["DstWell"]));
        }

        [Fact]
        public void GetLabwaresByDataTable_lists_each_plate_of_the_layout_once()
        {
            DataTable worklist = Worklist();
            worklist.Rows.Add("S9", "A3", "D1", "A3", "10", "T");

            // Only the Src column is read. S9 is not in the layout, so the one result is labware 2
            // named by its short name S1, with the first row's well B2.
            List<Labware> labwares = wellFileCalc.GetLabwaresByDataTable(worklist, "Src", "SrcWell", layout);

            Assert.Single(labwares);
            Assert.Equal(new[] { "2", "S1", "B2" }, new[] { labwares[0].labware_id, labwares[0].labware_name, labwares[0].labware_well_id });
        }
    }
}
