using System.Collections.Generic;
using LandaRa.XDAL;

namespace DataRWDAL
{
    /// <summary>
    /// Reads deck slots from the lattice table.
    /// </summary>
    public static class LatticeDB
    {
        /// <summary>
        /// The slot with this lattice_id, or null when the table has none.
        /// </summary>
        public static Lattice GetLatticeDataByIdFromdb(string lattice_id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("$lattice_id", lattice_id);
            List<Lattice> lattices = SqliteHelper.Query<Lattice>("SELECT * FROM lattice WHERE lattice_id = $lattice_id", parameters);
            return lattices.Count > 0 ? lattices[0] : null;
        }
    }
}
