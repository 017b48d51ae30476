/*
 * Validates comma-separated well lists against a labware's grid of rows and columns. Well names
 * are built from ComUtility.GetRowChar and the 1-based column number. Problems are reported
 * through DataCheckResult, with the offending wells or row labels in missData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataRWDAL;
using XCommon;
using HxEnum;
using XHandler.Class;
using System.Xml;

namespace LandaRa.XDAL
{
    public class WellCheck
    {
        /// <summary>
        /// 检查给定的孔位数据是否均在耗材内
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="labware"></param>
        /// <param name="lattice"></param>
        /// <param name="strWells">A1,A2,A3,A4,A5,B1</param>
        /// <returns>运行检查结果：0成功，1失败</returns>
        public DataCheckResult CheckWellDataIsEnable(XmlNode xmlNode, Labware labware, Lattice lattice, string strWells)
        {
            string[] arrWell = strWells.Split(',');
            string strMissData = string.Empty;
            DataCheckResult dataCheckResult = new DataCheckResult();
            dataCheckResult.result = 0;

            // The check runs only when the XML holds a platform element whose lattice_id and
            // labware_id child values match. Otherwise the result stays 0 whatever the wells are.
            XmlNode Nodeplatform = xmlNode.SelectSingleNode("platform[lattice_id=" + lattice.lattice_id + "][labware_id=" + labware.labware_id + "]");
            if (Nodeplatform != null)
            {
                List<string> ltAllWells = GenerateAllWells(labware);
                for (int i = 0; i < arrWell.Length; i++)
                {
                    // Matching is exact and case-sensitive with no trimming, so "A1, A2" fails on
                    // " A2". Each missing name is kept with a trailing comma.
                    if (!ltAllWells.Contains(arrWell[i]))
                    {
                        dataCheckResult.result = 1;
                        strMissData += arrWell[i] + ",";
                    }
                }

            }
            if (!string.IsNullOrEmpty(strMissData))
            {
                dataCheckResult.missData = strMissData;
            }
            return dataCheckResult;
        }
        /// <summary>
        /// 根据耗材数据生成所有孔位
        /// </summary>
        /// <param name="labware"></param>
        /// <returns></returns>
        public List<string> GenerateAllWells(Labware labware)
        {
            int rowcount = labware.number_row;
            int Columncount = labware.number_column;

            List<string> ltAllWells = new List<string>();
            // Names are produced row by row, with all columns of the first row before the next.
            for (int i = 1; i < rowcount + 1; i++)
            {
                string strrowChar = ComUtility.GetRowChar(i - 1);
                for (int j = 1; j < Columncount + 1; j++)
                {
                    string strCell = strrowChar + j.ToString();
                    ltAllWells.Add(strCell);
                }
            }
            return ltAllWells;
        }

        /// <summary>
        /// 判断孔位数据是否为整行！
        /// </summary>
        /// <param name="labware"></param>
        /// <param name="lattice"></param>
        /// <param name="strWells">A1,A2,A3,A4,A5,B1</param>
        /// <returns>运行检查结果：0成功，1失败</returns>
        public DataCheckResult CheckWellDataIsWhole8Line(Labware labware, Lattice lattice, string strWells)
        {
            // Each column must be selected either for all rows or for none. Zero rows or zero
            // columns always pass, and so does an empty strWells, since it selects nothing.
            string[] arrWell = strWells.Split(',');
            string strMissData = string.Empty;
            DataCheckResult dataCheckResult = new DataCheckResult();
            dataCheckResult.result = 0;
            int rowcount = labware.number_row;
            int Columncount = labware.number_column;

            //竖向
            for (int j = 1; j < Columncount + 1; j++)
            {
                int selectRowNum = 0;
                int nonSelectRowNum = 0;
                strMissData = string.Empty;
                for (int i = 1; i < rowcount + 1; i++)
                {
                    string strrowChar = ComUtility.GetRowChar(i - 1);
                    if (arrWell.Contains(strrowChar + j.ToString()))
                    {
                        selectRowNum++;
                    }
                    else
                    {
                        nonSelectRowNum++;
                        strMissData += strrowChar + ",";
                    }
                }
                // A column fails when it is only partly selected. Example: 8 rows with 7 selected
                // gives 7 < 8 and 1 < 8, so the check fails and missData holds the one unselected
                // row label. Only the first failing column is reported.
                if (selectRowNum < rowcount && nonSelectRowNum < rowcount)
                {
                    dataCheckResult.result = 1;
                    // Drops the trailing comma. strMissData is reset for each column, so it lists
                    // only this column's missing rows.
                    dataCheckResult.missData = strMissData.Substring(0, strMissData.Length - 1);
                    return dataCheckResult;
                }
            }
            return dataCheckResult;
        }

    }
}
