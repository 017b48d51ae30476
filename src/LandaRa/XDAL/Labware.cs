namespace LandaRa.XDAL
{
    /// <summary>
    /// A labware (plate, tip box, box) with its well grid and heights; lengths are in mm.
    /// </summary>
    public class Labware
    {
        public string labware_id { get; set; }
        public string labware_type_id { get; set; }
        public string labware_name { get; set; }
        /// <summary>
        /// The well a worklist row names for this labware; not stored in the database.
        /// </summary>
        public string labware_well_id { get; set; }
        public int number_row { get; set; }
        public int number_column { get; set; }
        /// <summary>
        /// 1 for round wells; any other value uses well_top_x as the width.
        /// </summary>
        public int well_shape { get; set; }
        public double a1_distance_x { get; set; }
        public double a1_distance_y { get; set; }
        public double a1_a2_distance { get; set; }
        public double a1_b1_distance { get; set; }
        public double labware_height { get; set; }
        public double well_bottom_height { get; set; }
        public double well_depth { get; set; }
        public double well_mouth_radius { get; set; }
        public double well_top_x { get; set; }
        public double labware_round_bottom_outheight { get; set; }
        public double labware_round_bottom_inheight { get; set; }
        public double press_tip_depth { get; set; }
        public double press_tip_power { get; set; }
        public double press_tipinto_depth { get; set; }
        public double tip_length { get; set; }
    }
}
