/*
 * Keeps one static WellCalc instance shared by the whole class.
 */
using LandaRa.XDAL;

namespace DataCalcDAL.Com
{
    public class ComCalc
    {
        private static WellCalc wellCalc = new WellCalc();
    }
}
