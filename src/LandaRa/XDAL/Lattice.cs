namespace LandaRa.XDAL
{
    /// <summary>
    /// A deck slot or one taught point of it: position in mm and tilt angles in radians.
    /// </summary>
    public class Lattice
    {
        public string lattice_id { get; set; }
        public int lattice_num { get; set; }
        public double lattice_X { get; set; }
        public double lattice_Y { get; set; }
        public double lattice_Z { get; set; }
        public double lattice_lp_X { get; set; }
        public double lattice_lp_Y { get; set; }
        public string software_information_id { get; set; }
        public double lattice_length { get; set; }
        public double lattice_width { get; set; }
        public double lattice_height { get; set; }
    }
}
