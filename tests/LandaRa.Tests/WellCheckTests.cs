/*
 * Tests WellCheck with an in-memory 8 x 12 plate on slot 1 and XML layouts built by Layout. The
 * tests cover wells outside the grid, a layout that places nothing on the slot, the row-by-row
 * list of all wells, and the rule that a partial column must cover all eight rows.
 */
using System.Xml;
using LandaRa.XDAL;
using XHandler.Class;
using Xunit;

namespace LandaRa.Tests
{
    public class WellCheckTests
    {
        private readonly WellCheck wellCheck = new WellCheck();
        private readonly Labware plate = new Labware { labware_id = "1", number_row = 8, number_column = 12 };
        private readonly Lattice slot = new Lattice { lattice_id = "1" };

        private static XmlNode Layout(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        [Fact]
        public void CheckWellDataIsEnable_reports_wells_the_placed_labware_lacks()
        {
            XmlNode layout = Layout("<layout><platform><lattice_id>1</lattice_id><labware_id>1</labware_id></platform></layout>");

            // I1 falls past row H and A13 past column 12; both are listed in input order, each
            // followed by a comma.
            DataCheckResult result = wellCheck.CheckWellDataIsEnable(layout, plate, slot, "A1,H12,I1,A13");

            Assert.Equal(1, result.result);
            Assert.Equal("I1,A13,", result.missData);
        }

        [Fact]
        public void CheckWellDataIsEnable_passes_when_the_layout_lacks_that_platform()
        {
            // The layout places labware only on lattice 2 while the slot is 1, so nothing is
            // checked: result stays 0 and missData null.
            XmlNode layout = Layout("<layout><platform><lattice_id>2</lattice_id><labware_id>1</labware_id></platform></layout>");

            DataCheckResult result = wellCheck.CheckWellDataIsEnable(layout, plate, slot, "I1");

            Assert.Equal(0, result.result);
            Assert.Null(result.missData);
        }

        [Fact]
        public void GenerateAllWells_lists_row_by_row()
        {
            Labware small = new Labware { number_row = 2, number_column = 3 };

            Assert.Equal(new[] { "A1", "A2", "A3", "B1", "B2", "B3" }, wellCheck.GenerateAllWells(small));
        }

        [Fact]
        public void CheckWellDataIsWhole8Line_names_the_rows_missing_from_the_first_partial_column()
        {
            // A2 and B2 fill only rows A and B of column 2, so C to H are named, joined without a
            // trailing comma; the full column 3 passes.
            DataCheckResult partial = wellCheck.CheckWellDataIsWhole8Line(plate, slot, "A2,B2");
            DataCheckResult whole = wellCheck.CheckWellDataIsWhole8Line(plate, slot, "A3,B3,C3,D3,E3,F3,G3,H3");

            Assert.Equal(1, partial.result);
            Assert.Equal("C,D,E,F,G,H", partial.missData);
            Assert.Equal(0, whole.result);
        }
    }
}
