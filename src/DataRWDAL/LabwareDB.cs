using System.Collections.Generic;
using System.Collections.ObjectModel;
using LandaRa.XDAL;

namespace DataRWDAL
{
    /// <summary>
    /// Reads labware from the labware table.
    /// </summary>
    public static class LabwareDB
    {
        /// <summary>
        /// The labware with is_custom (1 a user's own, 0 a built-in one) and labware_id; a
        /// labware_name of "" or a labware_type_id of 0 does not filter.
        /// </summary>
        public static ObservableCollection<Labware> GetLabware(int is_custom, string labware_id, string labware_name, int labware_type_id)
        {
            string sql = "SELECT * FROM labware WHERE is_custom = $is_custom AND labware_id = $labware_id"
                + " AND ($labware_name = '' OR labware_name = $labware_name)"
                + " AND ($labware_type_id = '0' OR labware_type_id = $labware_type_id)";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("$is_custom", is_custom);
            parameters.Add("$labware_id", labware_id);
            parameters.Add("$labware_name", labware_name);
            parameters.Add("$labware_type_id", labware_type_id.ToString());
            return new ObservableCollection<Labware>(SqliteHelper.Query<Labware>(sql, parameters));
        }
    }
}
