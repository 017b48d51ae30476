using System;
using System.IO;
using System.Linq;
using DataRWDAL;
using Microsoft.Data.Sqlite;

namespace LandaRa.Tests
{
    /// <summary>
    /// One SQLite file made from schema.sql for all tests, with the labware and slots they read.
    /// </summary>
    public static class TestDatabase
    {
        private const string LabwareColumns = "labware_id,is_custom,labware_type_id,number_row,number_column,well_shape,a1_distance_x,a1_distance_y,a1_a2_distance,a1_b1_distance,labware_height,well_bottom_height,well_depth,well_mouth_radius,well_top_x,labware_round_bottom_outheight,labware_round_bottom_inheight,press_tip_depth,press_tip_power";

        static TestDatabase()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "tests.db");
            File.Delete(path);
            SqliteHelper.ConnectionString = "Data Source=" + path;
            using (SqliteConnection connection = new SqliteConnection(SqliteHelper.ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DataRWDAL", "schema.sql"));
                command.ExecuteNonQuery();
                // 1: built-in 96-well plate, round wells.
                Insert(connection, "labware", LabwareColumns, "1", 0, "3", 8, 12, 1, 14, 11, 9, 9, 15, 3, 12, 3.5, 7, 0, 0, 0, 0);
                // 2: a user's 2 x 3 plate with square wells 8 wide, and a built-in one of the same id.
                Insert(connection, "labware", LabwareColumns, "2", 1, "3", 2, 3, 2, 10, 8, 20, 18, 20, 4, 15, 0, 8, 0, 0, 0, 0);
                Insert(connection, "labware", LabwareColumns, "2", 0, "3", 1, 1, 2, 10, 8, 20, 18, 20, 4, 15, 0, 8, 0, 0, 0, 0);
                // 3 to 6: one-well tip rack, tip rack pressed by power, box and XV100.
                Insert(connection, "labware", LabwareColumns, "3", 0, "2", 1, 1, 1, 0, 0, 9, 9, 50, 0, 0, 3, 0, 0, 0, 6, 0);
                Insert(connection, "labware", LabwareColumns, "4", 0, "2", 1, 1, 1, 0, 0, 9, 9, 50, 0, 0, 3, 0, 0, 0, 6, 5);
                Insert(connection, "labware", LabwareColumns, "5", 0, "1", 1, 1, 1, 0, 0, 9, 9, 50, 7, 0, 3, 0, 0, 0, 0, 0);
                Insert(connection, "labware", LabwareColumns, "6", 0, "4", 1, 1, 1, 0, 0, 9, 9, 50, 0, 0, 3, 0, 30, 12, 0, 0);
                Insert(connection, "lattice", "lattice_id,lattice_num,lattice_X,lattice_Y,lattice_Z", "1", 1, 100, 200, 300);
                Insert(connection, "lattice", "lattice_id,lattice_num,lattice_X,lattice_Y,lattice_Z", "2", 2, 250, 200, 300);
            }
        }

        /// <summary>
        /// Makes sure the database exists and the data layer points at it.
        /// </summary>
        public static void Use()
        {
        }

        private static void Insert(SqliteConnection connection, string table, string columns, params object[] values)
        {
            string[] names = columns.Split(',');
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = "INSERT INTO " + table + " (" + columns + ") VALUES (" + string.Join(",", names.Select(name => "$" + name)) + ")";
            for (int i = 0; i < names.Length; i++)
            {
                command.Parameters.AddWithValue("$" + names[i], values[i]);
            }
            command.ExecuteNonQuery();
        }
    }
}
