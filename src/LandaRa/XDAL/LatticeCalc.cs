/*
 * Derives one reference point for a deck slot from one to four taught points. isEnableValue tests
 * whether the taught points lie within a tolerance of each other along selected axes. The
 * GenerateLatticeData overload that takes a tolerance copies the first point and, from the second
 * and third points, computes tilt angles; WellCalc later uses their cosines to scale well pitches.
 * The other builders take a single point and shift X, Y and, for two of them, Z by labware or
 * fixed offsets. Every builder reads lattices[0], so an empty list throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace LandaRa.XDAL
{
    public class LatticeCalc
    {
        /// <summary>
        /// Returns true unless a checked pair differs by rangeVal or more. Each test is strict, so
        /// with rangeVal 0.5 the X values 100 and 100.5 fail, because 100.5 &lt; 100.5 is false.
        /// Only counts of 2, 3 and 4 are checked; with zero, one or more than four points the
        /// method returns true without comparing anything.
        /// </summary>
        public bool isEnableValue(List<Lattice> lattices, double rangeVal)
        {
            // Starts true and is only ever cleared, so one failing pair is enough to reject the
            // whole set.
            bool isEnable = true;
            if (lattices.Count >= 2)
            {
                // Two points: only their X values are compared.
                if (lattices.Count == 2)
                {
                    if (lattices[0].lattice_X - rangeVal < lattices[1].lattice_X && lattices[1].lattice_X < lattices[0].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                }
                // Three points: X of point 2 and Y of point 1 are each compared with point 0, and
                // point 0's Z is compared with both point 1 and point 2; no other axis pairs are
                // checked.
                if (lattices.Count == 3)
                {
                    if (lattices[0].lattice_X - rangeVal < lattices[2].lattice_X && lattices[2].lattice_X < lattices[0].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[0].lattice_Y - rangeVal < lattices[1].lattice_Y && lattices[1].lattice_Y < lattices[0].lattice_Y + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[2].lattice_Z - rangeVal < lattices[0].lattice_Z && lattices[0].lattice_Z < lattices[2].lattice_Z + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[1].lattice_Z - rangeVal < lattices[0].lattice_Z && lattices[0].lattice_Z < lattices[1].lattice_Z + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                }
                // Four points: X is compared around the ring 0-1-2-3-0 and across from 3 to 1.
                if (lattices.Count == 4)
                {
                    if (lattices[0].lattice_X - rangeVal < lattices[1].lattice_X && lattices[1].lattice_X < lattices[0].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[1].lattice_X - rangeVal < lattices[2].lattice_X && lattices[2].lattice_X < lattices[1].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[2].lattice_X - rangeVal < lattices[3].lattice_X && lattices[3].lattice_X < lattices[2].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[3].lattice_X - rangeVal < lattices[0].lattice_X && lattices[0].lattice_X < lattices[3].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                    if (lattices[3].lattice_X - rangeVal < lattices[1].lattice_X && lattices[1].lattice_X < lattices[3].lattice_X + rangeVal)
                    {

                    }
                    else
                    {
                        isEnable = false;
                    }
                }
            }
            return isEnable;
        }

        /// <summary>
        /// Copies the first point's position and slot sizes, then adds tilt angles in radians; with
        /// one point the angles are left at their default.
        /// </summary>
        public Lattice GenerateLatticeData(List<Lattice> lattices, double rangeVal)
        {
            // Only these nine fields are copied, so any other property of point 0 keeps the
            // Lattice default in the result.
            Lattice latticeValue = new Lattice();
            latticeValue.lattice_id = lattices[0].lattice_id;
            latticeValue.lattice_num = lattices[0].lattice_num;
            latticeValue.lattice_X = lattices[0].lattice_X;
            latticeValue.lattice_Y = lattices[0].lattice_Y;
            latticeValue.lattice_Z = lattices[0].lattice_Z;
            latticeValue.software_information_id = lattices[0].software_information_id;
            latticeValue.lattice_length = lattices[0].lattice_length;
            latticeValue.lattice_width = lattices[0].lattice_width;
            latticeValue.lattice_height = lattices[0].lattice_height;
            // Three or more points: point 1 gives angleX and point 2 gives angleY, and points
            // beyond index 2 are ignored.
            if (lattices.Count >= 3)
            {
                double deltaY = lattices[1].lattice_Y - lattices[0].lattice_Y;
                double deltaX = lattices[2].lattice_X - lattices[0].lattice_X;
                double angleX = 0;
                double angleY = 0;
                // A Y difference no larger than rangeVal counts as no tilt and leaves angleX at 0.
                // Example: point 0 at (0,0), point 1 at (10,1), rangeVal 0.5: 1 > 0.5, so angleX =
                // Atan2(1, 10) ≈ 0.0997 rad. Because both arguments are absolute values, the angle
                // stays between 0 and π/2 and the direction of the tilt is lost.
                if (Math.Abs(deltaY) > rangeVal)
                {
                    angleX = Math.Atan2(Math.Abs(lattices[1].lattice_Y - lattices[0].lattice_Y), Math.Abs(lattices[1].lattice_X - lattices[0].lattice_X));
                }
                // Same as above with the axes exchanged: point 2's X offset is set against its Y
                // offset from point 0, so an X offset of 1 over a Y offset of 20 gives about 0.05
                // rad.
                if (Math.Abs(deltaX) > rangeVal)
                {
                    angleY = Math.Atan2(Math.Abs(lattices[2].lattice_X - lattices[0].lattice_X), Math.Abs(lattices[2].lattice_Y - lattices[0].lattice_Y));
                }
                latticeValue.lattice_lp_X = angleX;
                latticeValue.lattice_lp_Y = angleY;
            }
            // Two points: only the angle from point 1 is available, and it is stored for both
            // axes.
            if (lattices.Count == 2)
            {
                double deltaY = lattices[1].lattice_Y - lattices[0].lattice_Y;
                double angleX = 0;
                double angleY = 0;
                if (Math.Abs(deltaY) > rangeVal)
                {
                    angleX = Math.Atan2(Math.Abs(lattices[1].lattice_Y - lattices[0].lattice_Y), Math.Abs(lattices[1].lattice_X - lattices[0].lattice_X));
                }
                 angleY = angleX;
                latticeValue.lattice_lp_X = angleX;
                latticeValue.lattice_lp_Y = angleY;
            }
            return latticeValue;
        }
        /// <summary>
        /// Single-point variant that moves the copied position onto the first well: it adds
        /// a1_distance_x to X, subtracts a1_distance_y from Y and sets zero tilt. Well shapes 1 and
        /// 2 get the same shift. For any other shape, or for any count other than one, the result
        /// is the plain copy of point 0 with the tilt angles at their default.
        /// </summary>
        public Lattice GenerateLatticeData(List<Lattice> lattices, Labware labware)
        {
            Lattice latticeValue = new Lattice();
            latticeValue.lattice_id = lattices[0].lattice_id;
            latticeValue.lattice_num = lattices[0].lattice_num;
            latticeValue.lattice_X = lattices[0].lattice_X;
            latticeValue.lattice_Y = lattices[0].lattice_Y;
            latticeValue.lattice_Z = lattices[0].lattice_Z;
            latticeValue.software_information_id = lattices[0].software_information_id;
            latticeValue.lattice_length = lattices[0].lattice_length;
            latticeValue.lattice_width = lattices[0].lattice_width;
            latticeValue.lattice_height = lattices[0].lattice_height;
            if (lattices.Count == 1)
            {
                if (labware.well_shape == 1)
                {
                    latticeValue.lattice_X = lattices[0].lattice_X + labware.a1_distance_x;
                    latticeValue.lattice_Y = lattices[0].lattice_Y - labware.a1_distance_y;
                    latticeValue.lattice_lp_X = 0;
                    latticeValue.lattice_lp_Y = 0;
                }
                else if (labware.well_shape == 2)
                {
                    latticeValue.lattice_X = lattices[0].lattice_X + labware.a1_distance_x;
                    latticeValue.lattice_Y = lattices[0].lattice_Y - labware.a1_distance_y;
                    latticeValue.lattice_lp_X = 0;
                    latticeValue.lattice_lp_Y = 0;
                }
            }
            return latticeValue;
        }
        /// <summary>
        /// Single-point builder with fixed offsets: X + 14.4, Y − 11.25, and Z raised by 10.09 plus
        /// the tip length less the depth the tip is pressed in. Example: Z 50, tip_length 60 and
        /// press_tipinto_depth 8 give 50 + 10.09 + 52 = 112.09. With more than one point, only the
        /// copy of point 0 is returned.
        /// </summary>
        public Lattice GenerateLatticeDataForX1(List<Lattice> lattices, Labware labware)
        {
            Lattice latticeValue = new Lattice();
            latticeValue.lattice_id = lattices[0].lattice_id;
            latticeValue.lattice_num = lattices[0].lattice_num;
            latticeValue.lattice_X = lattices[0].lattice_X;
            latticeValue.lattice_Y = lattices[0].lattice_Y;
            latticeValue.lattice_Z = lattices[0].lattice_Z;
            latticeValue.software_information_id = lattices[0].software_information_id;
            latticeValue.lattice_length = lattices[0].lattice_length;
            latticeValue.lattice_width = lattices[0].lattice_width;
            latticeValue.lattice_height = lattices[0].lattice_height;
            if (lattices.Count == 1)
            {
                latticeValue.lattice_X = lattices[0].lattice_X + 14.4;
                latticeValue.lattice_Y = lattices[0].lattice_Y - 11.25;
                latticeValue.lattice_Z = lattices[0].lattice_Z + 10.09 + (labware.tip_length - labware.press_tipinto_depth);
                latticeValue.lattice_lp_X = 0;
                latticeValue.lattice_lp_Y = 0;
            }
            return latticeValue;
        }
        /// <summary>
        /// Same as GenerateLatticeDataForX1 except that X is shifted by −14.4 instead of +14.4; the
        /// Y and Z offsets are identical.
        /// </summary>
        public Lattice GenerateLatticeDataForLite(List<Lattice> lattices, Labware labware)
        {
            Lattice latticeValue = new Lattice();
            latticeValue.lattice_id = lattices[0].lattice_id;
            latticeValue.lattice_num = lattices[0].lattice_num;
            latticeValue.lattice_X = lattices[0].lattice_X;
            latticeValue.lattice_Y = lattices[0].lattice_Y;
            latticeValue.lattice_Z = lattices[0].lattice_Z;
            latticeValue.software_information_id = lattices[0].software_information_id;
            latticeValue.lattice_length = lattices[0].lattice_length;
            latticeValue.lattice_width = lattices[0].lattice_width;
            latticeValue.lattice_height = lattices[0].lattice_height;
            if (lattices.Count == 1)
            {
                latticeValue.lattice_X = lattices[0].lattice_X - 14.4;
                latticeValue.lattice_Y = lattices[0].lattice_Y - 11.25;
                latticeValue.lattice_Z = lattices[0].lattice_Z + 10.09 + (labware.tip_length - labware.press_tipinto_depth);
                latticeValue.lattice_lp_X = 0;
                latticeValue.lattice_lp_Y = 0;
            }
            return latticeValue;
        }
    }
}
