/*
 * Reorders a plate-transfer data table and derives checks from it. The first SortFileData sorts
 * rows through a DataView. The second walks the source plates that GetLabwaresByDataTable finds
 * and reads each plate's row and column counts from LabwareDB. It then visits the wells column by
 * column, copying each matching row into a clone of the input, so the output follows that well
 * order. Along the way it sets three out flags that start true and can only be cleared: equal
 * volumes within a column, one destination column per source column, and one tip set per source
 * column.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml;
using XCommon;
using DataEntity;
using DataRWDAL;
using HxEnum;

namespace LandaRa.XDAL
{
    public class WellFileCalc
    {
        /// <summary>
        ///  排序函数—升序降序
        /// </summary>
        public DataTable SortFileData(DataTable dataTable, string sortColumn, string sortType)
        {
            DataTable dtOutput = new DataTable();
            if (dataTable != null)
            {
                DataView dv = dataTable.DefaultView;//创建dataview
                // Builds a sort expression such as "Volume DESC", with sortType appended as given.
                // Setting Sort on DefaultView leaves the input table's default view sorted, and
                // ToTable copies the rows in view order. A null input returns an empty table with
                // no columns.
                dv.Sort = sortColumn + " " + sortType;//按列名和升降排序
                dtOutput = dv.ToTable();
            }
            return dtOutput;
        }
        /// <summary>
        /// 排列data数据表资源并删除重复的数据，排序留到发送的时候做，发送之前做
        /// </summary>
        public DataTable SortFileData(DataTable dataTable, XmlNode plateNode, XmlNode methodNode,out List<DropdownName> excludeWell, out bool bSameVolume, out bool bfullDecWell, out bool bfullChangeTips)
        {
            excludeWell = new List<DropdownName>();
            // Clone copies only the schema, so output columns line up index for index with the
            // input. A null input yields a column-less table, and every flag stays true.
            DataTable dtOutput = dataTable != null ? dataTable.Clone() : new DataTable();
            // The checks below only ever set these flags to false, so one failing column clears a
            // flag for the whole table.
            bSameVolume = true;
            bfullDecWell = true;
            bfullChangeTips = true;
            if (dataTable != null)
            {
                // methodNode's child elements hold the names of data-table columns; each child
                // must exist, since InnerText is read straight from the SelectSingleNode result.
                string sourceLabware = methodNode.SelectSingleNode("sourceLabware").InnerText;
                string sourceWell = methodNode.SelectSingleNode("sourceWell").InnerText;
                string destVolume = methodNode.SelectSingleNode("destVolume").InnerText;
                string tipSet = methodNode.SelectSingleNode("tipSet").InnerText;
                // Plates come back in first-seen order, with a plate repeated once for each later
                // row of the well it was first listed with.
                List<Labware> labwareNamesList = GetLabwaresByDataTable(dataTable, sourceLabware, sourceWell, plateNode);
                string strWellZimu = "";
                List<Labware> destinationLabwareList = new List<Labware>();
                string destinationLabware = methodNode.SelectSingleNode("destinationLabware").InnerText;
                string destinationWell = methodNode.SelectSingleNode("destinationWell").InnerText;
                destinationLabwareList = GetLabwaresByDataTable(dataTable, destinationLabware,destinationWell, plateNode);
                for (int i = 0; i < labwareNamesList.Count; i++)
                {
                    //查找出来行列
                    ObservableCollection<Labware> SourceLabwareList = LabwareDB.GetLabware(1, labwareNamesList[i].labware_id, "", 0);
                    // If the lookup with first argument 1 finds nothing, it is repeated with 0. At
                    // least one of the two must return a labware, since element [0] is read for
                    // its row and column counts.
                    if (SourceLabwareList.Count == 0)
                    {
                        SourceLabwareList = LabwareDB.GetLabware(0, labwareNamesList[i].labware_id, "", 0);
                    }
                    // Columns form the outer loop and rows the inner one, both 1-based. On an
                    // 8-row plate, the visit runs through rows 1 to 8 of column 1, then rows 1 to
                    // 8 of column 2.
                    for (int j = 1; j < SourceLabwareList[0].number_column + 1; j++)
                    {
                        
                        // These trackers reset for every column, and the first row's values are
                        // the baseline that each later row in the column is compared with.
                        float PreVolume = 0;
                        int SameDestLabwareCount = 0;
                        int SameDestColumnCount = 0;
                        int SameTipCount=0;
                        string PreTipSet = "";
                        string PreDestLabware = "";
                        string PreDestWell = "";
                        for (int k = 1; k < SourceLabwareList[0].number_row + 1; k++)
                        {
                            //获取字母 第一列为A判断下面的有没有重复
                            string strEn = ComUtility.GetRowChar(k - 1);
                            strWellZimu = strEn + j.ToString();
                            // Returns every row for this plate and well in table order, so
                            // duplicates of one well give several matches.
                            DataRow[] datarows = dataTable.Select("[" + sourceLabware + "]='" + labwareNamesList[i].labware_name + "' and [" + sourceWell + "]='" + strWellZimu + "'");
                            DataRow datarow = null;
                            // When one plate name appears several times in the list, its Nth
                            // occurrence takes the Nth duplicate row for the same well;
                            // earlierListings counts the earlier occurrences. An occurrence past
                            // the well's last row copies nothing and only reads that last row for
                            // the checks below.
                            int earlierListings = 0;
                            for (int ii = 0; ii < i; ii++)
                            {
                                if (labwareNamesList[ii].labware_name == labwareNamesList[i].labware_name)
                                {
                                    earlierListings++;
                                }
                            }
                            if (datarows.Length > 1)
                            {
                                datarow = datarows[Math.Min(earlierListings, datarows.Length - 1)];
                            }
                            else if(datarows.Length==1)
                            {
                                datarow = datarows[0];
                            }
                            if (datarows.Length != 0)
                            {
                                // Copies the row only while this occurrence of the plate still has
                                // an unused duplicate. For example, with 2 rows for a well and the
                                // plate listed 3 times, the third pass copies nothing.
                                if (earlierListings < datarows.Length)
                                {
                                    DataRow rw = dtOutput.NewRow();
                                    // Cells are copied by position, which works because dtOutput
                                    // was cloned from the input schema.
                                    for (int row = 0; row < datarow.ItemArray.Length; row++)
                                    {
                                        rw[row] = datarow.ItemArray[row];
                                    }
                                    dtOutput.Rows.Add(rw);
                                }
                                // Row 1 sets the baseline only when it has data; if it is missing,
                                // the reference values stay 0 and empty strings.
                                if (k == 1)
                                {
                                    PreVolume = (float)Convert.ToDouble(datarow[destVolume]);
                                    PreDestLabware = datarow[destinationLabware].ToString();
                                    PreDestWell = datarow[destinationWell].ToString();
                                    SameDestLabwareCount++;
                                    SameDestColumnCount++;
                                    if (dataTable.Columns.Contains(tipSet))
                                    {
                                        PreTipSet = datarow[tipSet].ToString();
                                        SameTipCount++;
                                    }
                                }
                                else
                                {
                                    // This is an exact float comparison with the column's first
                                    // volume, so 10 and 10.0 match while 10 and 10.5 clear
                                    // bSameVolume.
                                    if ((float)Convert.ToDouble(datarow[destVolume]) != PreVolume)
                                    {
                                        bSameVolume = false;
                                    }
                                    // Only rows going to row 1's destination labware are counted
                                    // and checked for column, so SameDestColumnCount never exceeds
                                    // SameDestLabwareCount.
                                    if (datarow[destinationLabware].ToString() == PreDestLabware)
                                    {
                                        SameDestLabwareCount++;
                                        // Drops the first character, the row letter, so "B3"
                                        // yields "3". This means destination well values must be
                                        // at least one character long.
                                        string PreDestColumn = PreDestWell.Substring(1, PreDestWell.Length - 1);
                                        string curDestWell = datarow[destinationWell].ToString();
                                        string curDestColumn = curDestWell.Substring(1, curDestWell.Length - 1);
                                        if (PreDestColumn == curDestColumn)
                                        {
                                            SameDestColumnCount++;
                                        }

                                    }
                                    // When the tip-set column is absent, SameTipCount stays 0, so
                                    // any column whose last row has data clears bfullChangeTips.
                                    if (dataTable.Columns.Contains(tipSet))
                                    {
                                        if (datarow[tipSet].ToString() == PreTipSet)
                                        {
                                            SameTipCount++;
                                        }
                                    }
                                }
                                // Checked only when the last row has data: the column passes only
                                // if every row hit the same destination labware and destination
                                // column number. With 8 rows, SameDestColumnCount and
                                // SameDestLabwareCount must both reach 8.
                                if (k == SourceLabwareList[0].number_row)
                                {
                                    if ((SameDestColumnCount != SameDestLabwareCount) || SameDestColumnCount != SourceLabwareList[0].number_row)
                                    {
                                        bfullDecWell = false;
                                    }
                                    // Every row must carry row 1's tip-set text, so with 8 rows
                                    // SameTipCount must reach 8.
                                    if (SameTipCount != SourceLabwareList[0].number_row)
                                    {
                                        bfullChangeTips = false;
                                    }
                                }
                            }
                            else
                            {
                                //排除
                                if (k != 1)
                                {
                                    string RowChar = strWellZimu.Substring(0, 1);
                                    DataRow[] datarows1 = dtOutput.Select("[" + sourceLabware + "]='" + labwareNamesList[i].labware_name + "' and [" + sourceWell + "]='" + RowChar + "1'");
                                    //找板子值为1的板数
                                    if (datarows1.Length == 0)
                                    {
                                    }
                                    else
                                    {

                                    }
                                }


                            }
                        }
                    }
                }


            }
            // Wells outside the plate's row and column range, and plates not found in plateNode,
            // never reach the result.
            return dtOutput;
        }
        /// <summary>
        /// Maps each row's plate name to a platform child of xmlNode by labware_sname and skips
        /// rows with no match. A plate is listed on its first row, and again for each later row
        /// whose well equals the well of an existing entry. For example, rows P1 A1, P1 B1, P1 A1
        /// give two P1 entries, both with well A1. SortFileData uses these repeats to pick the Nth
        /// duplicate row of every well.
        /// </summary>
        public List<Labware> GetLabwaresByDataTable(DataTable dt, string colName, string colWellName, XmlNode xmlNode)
        {
            List<Labware> labwareNamesList = new List<Labware>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    XmlNode plateNode = xmlNode.SelectSingleNode("platform[labware_sname='" + dr[colName]?.ToString() + "']");
                    if (plateNode != null)
                    {
                        XmlNode labidNode = plateNode.SelectSingleNode("labware_id");
                        XmlNode labsnameNode = plateNode.SelectSingleNode("labware_sname");
                        if (labwareNamesList.Count != 0)
                        {
                            // Matches on id, short name and well. The two non-empty outcomes below
                            // behave the same, each adding one more entry.
                            List<Labware> labware = labwareNamesList.FindAll(delegate (Labware x) { return x.labware_id == labidNode.InnerText && x.labware_name == labsnameNode.InnerText && x.labware_well_id== dr[colWellName].ToString(); });
                            if (labware.Count > 1)
                            {
                                Labware lw = new Labware();
                                lw.labware_id = labidNode.InnerText;
                                lw.labware_name = dr[colName].ToString();
                                lw.labware_well_id = dr[colWellName].ToString();
                                labwareNamesList.Add(lw);
                            }
                            else if (labware.Count == 1)
                            {
                                Labware lw = new Labware();
                                lw.labware_id = labidNode.InnerText;
                                lw.labware_name = dr[colName].ToString();
                                lw.labware_well_id = dr[colWellName].ToString();
                                labwareNamesList.Add(lw);
                            }
                            else
                            {
                                // When no entry shares this well, the plate is added only if it is
                                // not listed at all; otherwise the row adds nothing.
                                if (labwareNamesList.FindAll(delegate (Labware x) { return x.labware_id == labidNode.InnerText && x.labware_name == labsnameNode.InnerText; }).Count==0)
                                {
                                    Labware lw = new Labware();
                                    lw.labware_id = labidNode.InnerText;
                                    lw.labware_name = dr[colName].ToString();
                                    lw.labware_well_id = dr[colWellName].ToString();
                                    labwareNamesList.Add(lw);
                                }
                                else
                                {

                                }
                            }
                        }
                        else
                        {
                            Labware lw = new Labware();
                            lw.labware_id = labidNode.InnerText;
                            lw.labware_name = dr[colName].ToString();
                            lw.labware_well_id = dr[colWellName].ToString();
                            labwareNamesList.Add(lw);
                        }
                    }
                    else
                    {
                        //没有这个板子 这个板子不在room2配置里面
                    }
                }
            }
            return labwareNamesList;
        }
    }
}
