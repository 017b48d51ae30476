/*
 * Builds a fresh SQLite file from schema.sql and inserts one 8 x 12 labware row and one lattice
 * row. It then asks WellCalc for that plate's well coordinates on the slot and prints each well.
 * Last, it runs WellCheck on a selection against an XML layout that places labware 1 on lattice 1.
 * The connection string is set before any of this, so every later query that opens a connection
 * from SqliteHelper.ConnectionString uses this new file.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using DataRWDAL;
using LandaRa.XDAL;
using Microsoft.Data.Sqlite;
using XHandler.Class;

namespace WellCoordinates
{
    /// <summary>
    /// Makes a database with one 96-well plate and one slot, prints the plate's well coordinates
    /// on that slot and checks a selection holding a well the plate lacks.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "example.db");
            // File.Delete does nothing when the file is absent, so each run starts empty and the
            // inserts never clash with rows from a previous run.
            File.Delete(path);
            SqliteHelper.ConnectionString = "Data Source=" + path;
            using (SqliteConnection connection = new SqliteConnection(SqliteHelper.ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DataRWDAL", "schema.sql"));
                command.ExecuteNonQuery();
                command = connection.CreateCommand();
                // Grid of 8 rows by 12 columns, A1 offset 14.38 by 11.24 mm and a 9 mm pitch both
                // ways; type "3" is the int value of ConsumableTypeEnum.Plate.
                command.CommandText = "INSERT INTO labware (labware_id, is_custom, labware_type_id, labware_name, number_row, number_column, well_shape,"
                    + " a1_distance_x, a1_distance_y, a1_a2_distance, a1_b1_distance, labware_height, well_bottom_height, well_mouth_radius)"
                    + " VALUES ($id, 0, $type, $name, 8, 12, 1, 14.38, 11.24, 9, 9, 14.4, 2.5, 3.4)";
                command.Parameters.AddWithValue("$id", "1");
                command.Parameters.AddWithValue("$type", "3");
                command.Parameters.AddWithValue("$name", "96 well plate");
                command.ExecuteNonQuery();
                command = connection.CreateCommand();
                command.CommandText = "INSERT INTO lattice (lattice_id, lattice_num, lattice_X, lattice_Y, lattice_Z) VALUES ($id, 1, 120.5, 80.25, 210)";
                command.Parameters.AddWithValue("$id", "1");
                command.ExecuteNonQuery();
            }

            // The in-memory objects carry only ids and grid size, not the inserted geometry or the
            // slot position.
            Labware plate = new Labware { labware_id = "1", number_row = 8, number_column = 12 };
            Lattice slot = new Lattice { lattice_id = "1", lattice_num = 1 };
            // The third argument is the posVal that WellCalcTests varies from 1 to 4, which moves
            // X and Y of the same wells.
            DataTable wells = new WellCalc().GenerateWellCoordinate(plate, slot, 2);
            foreach (DataRow row in wells.Rows)
            {
                // Cells are object-typed, so each axis is converted and printed right-aligned in 7
                // characters with two decimals.
                Console.WriteLine("{0,-4} X {1,7:F2}  Y {2,7:F2}  Z {3,7:F2}", row["wellname"], Convert.ToDouble(row["axis_b_X"]), Convert.ToDouble(row["axis_b_Y"]), Convert.ToDouble(row["axis_b_Z"]));
            }

            XmlDocument layout = new XmlDocument();
            layout.LoadXml("<layout><platform><lattice_id>1</lattice_id><labware_id>1</labware_id></platform></layout>");
            // I1 lies below row H of the 8-row plate; going by WellCheckTests, this gives result 1
            // with I1 in missData.
            DataCheckResult check = new WellCheck().CheckWellDataIsEnable(layout.DocumentElement, plate, slot, "A1,H12,I1");
            Console.WriteLine("Check of A1,H12,I1: result {0}, missing {1}", check.result, check.missData);
        }
    }
}
