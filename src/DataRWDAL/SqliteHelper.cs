using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace DataRWDAL
{
    /// <summary>
    /// Reads rows of the SQLite database file (tables from schema.sql) into entities.
    /// </summary>
    public static class SqliteHelper
    {
        /// <summary>
        /// Connection string of the database; by default a file in the working directory.
        /// </summary>
        public static string ConnectionString = "Data Source=LandaRa.db";

        /// <summary>
        /// Runs sql with the given parameters and fills one T per row, each column into the
        /// property of the same name.
        /// </summary>
        internal static List<T> Query<T>(string sql, Dictionary<string, object> parameters) where T : new()
        {
            List<T> items = new List<T>();
            using (SqliteConnection connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T item = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                            if (property != null && !reader.IsDBNull(i))
                            {
                                property.SetValue(item, Convert.ChangeType(reader.GetValue(i), property.PropertyType, CultureInfo.InvariantCulture));
                            }
                        }
                        items.Add(item);
                    }
                }
            }
            return items;
        }
    }
}
