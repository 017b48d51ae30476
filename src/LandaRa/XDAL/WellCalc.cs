using System;
using System.Collections.Generic;
using System.Data;
using DataRWDAL;
using XCommon;
using System.Collections.ObjectModel;
using HxEnum;
using XHandler.Class;
using ConsumableTypeEnum = XHandler.Class.DataEx.ConsumableTypeEnum;

namespace LandaRa.XDAL
{
    /// <summary>
    /// Holds no state; each call reads the labware and slot data fresh from the database.
    /// </summary>
    public class WellCalc
    {
        /// <summary>
        /// 生成耗材所有孔位坐标信息（方孔板）
        /// </summary>
        /// <param name="labware"></param>
        /// <returns></returns>
        public DataTable GenerateWellBaseCoordinate(Labware labware, Lattice lattice)
        {
            // Rows are produced column by column, with all rows of column 1 before column 2. X
            // steps by a1_a2_distance per column and Y by a1_b1_distance per row, both measured
            // from the first well.
            DataTable data = new DataTable();
            DataColumn dcheck;
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "labware_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "wellname";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_X";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Y";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Z";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "well_top_shape";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_r";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "isUsed";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_num";
            data.Columns.Add(dcheck);
            // The labware is re-read by id, first with a first argument of 1 and then with 0 if
            // nothing came back; only labware_id is taken from the passed object. Unless exactly
            // one record is found, the table is returned with its columns but no rows.
            ObservableCollection<Labware> labWares = LabwareDB.GetLabware(1, labware.labware_id, "", 0);
            if (labWares.Count == 0) labWares = LabwareDB.GetLabware(0, labware.labware_id, "", 0);
            if (labWares.Count == 1)
            {
                double a1_x = 0;
                double a1_y = 0;
                for (int j = 1; j < labWares[0].number_column + 1; j++)
                {
                    for (int i = 1; i < labWares[0].number_row + 1; i++)
                    {
                        // The row label comes from ComUtility.GetRowChar on the zero-based row
                        // index, and the well name is that label followed by the 1-based column
                        // number.
                        string strrowChar = ComUtility.GetRowChar(i - 1);
                        a1_x = labWares[0].a1_distance_x;
                        a1_y = labWares[0].a1_distance_y;
                        string wellname = strrowChar + j.ToString();
                        //计算坐标值
                        DataRow drValue = data.NewRow();
                        drValue["lattice_id"] = lattice.lattice_id;
                        drValue["labware_id"] =labWares[0].labware_id;
                        drValue["wellname"] = wellname;
                        // The offset is measured from the first well, and the cosine shortens the
                        // pitch for a tilted slot. Example: a1_distance_x 14, a1_a2_distance 9,
                        // lattice_lp_X 0 and column 3 give 14 + 2 × 9 = 32; with a tilt of 0.1 rad
                        // each step becomes about 8.955, giving 31.91.
                        drValue["axis_b_X"] = a1_x + (j - 1) * labWares[0].a1_a2_distance * Math.Cos(lattice.lattice_lp_X);
                        drValue["axis_b_Y"] = a1_y + (i - 1) * labWares[0].a1_b1_distance*Math.Cos(lattice.lattice_lp_Y);
                        // The depth below the slot's Z depends on the labware type. Box and Plate
                        // use well bottom height, Tip uses height less press_tip_depth, and XV100
                        // uses outer less inner round-bottom height. For any other type, axis_b_Z
                        // is left empty.
                        if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Box).ToString())
                        {
                            drValue["axis_b_Z"] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Tip).ToString())
                        {
                            drValue["axis_b_Z"] = labWares[0].labware_height - labWares[0].press_tip_depth;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                        {
                            drValue["axis_b_Z"] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.XV100).ToString())
                        {
                            drValue["axis_b_Z"] = labWares[0].labware_round_bottom_outheight-labWares[0].labware_round_bottom_inheight;
                        }
                       
                        drValue["well_top_shape"] = labWares[0].well_shape;
                        // Shape 1 uses well_mouth_radius; any other shape uses half of well_top_x.
                        if (labWares[0].well_shape == 1)
                        {
                            drValue["axis_b_r"] = labWares[0].well_mouth_radius;
                        }
                        else
                        {
                            drValue["axis_b_r"] = labWares[0].well_top_x / 2;
                            if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                            {
                                //96孔微孔板补偿一个半径
                                drValue["axis_b_X"] = (float)Convert.ToDouble(drValue["axis_b_X"]) + (float)Convert.ToDouble(drValue["axis_b_r"]);
                                // Y gets a fixed shift of 1 here, while the X1 variants use 4.
                                // Both shifted values are narrowed to float before the sum, so
                                // they keep only single precision.
                                drValue["axis_b_Y"] = (float)Convert.ToDouble(drValue["axis_b_Y"]) + 1;
                            }
      
                        }
                        // isUsed starts at 0 for every generated well.
                        drValue["isUsed"] = 0;
                        drValue["lattice_num"] = lattice.lattice_num;
                        data.Rows.Add(drValue);
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// 生成耗材所有孔位坐标信息（方孔板）
        /// </summary>
        /// <param name="labware"></param>
        /// <returns></returns>
        public DataTable GenerateWellBaseCoordinateNormal(Labware labware, Lattice lattice)
        {
            // Same columns as GenerateWellBaseCoordinate, but rows are filled row by row and the
            // axes are swapped. X comes from a1_distance_y plus the column index times
            // a1_b1_distance, and Y comes from a1_distance_x plus the row index times
            // a1_a2_distance.
            DataTable data = new DataTable();
            DataColumn dcheck;
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "labware_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "wellname";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_X";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Y";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Z";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "well_top_shape";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_r";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "isUsed";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_num";
            data.Columns.Add(dcheck);
            ObservableCollection<Labware> labWares = LabwareDB.GetLabware(1, labware.labware_id, "", 0);
            if (labWares.Count == 0) labWares = LabwareDB.GetLabware(0, labware.labware_id, "", 0);
            if (labWares.Count == 1)
            {

                for (int i = 1; i < labWares[0].number_row + 1; i++)
                {
                    string strrowChar = ComUtility.GetRowChar(i - 1);
                    double a1_x = 0;
                    double a1_y = 0;
                    for (int j = 1; j < labWares[0].number_column + 1; j++)
                    {
                        a1_x = labWares[0].a1_distance_y;
                        a1_y = labWares[0].a1_distance_x;
                        
                        string wellname = strrowChar + j.ToString();
                        //计算坐标值
                        DataRow drValue = data.NewRow();
                        // Columns are addressed by position here, so the order of the Columns.Add
                        // calls above must not change.
                        drValue[0] = lattice.lattice_id;
                        // labware_id comes from the passed labware, not from the reloaded record.
                        drValue[1] = labware.labware_id;
                        drValue[2] = wellname;
                        // Example: a1_distance_y 11, a1_b1_distance 9, column 2 and no tilt give X
                        // = 11 + 9 = 20.
                        drValue[3] = a1_x + (j - 1) * labWares[0].a1_b1_distance * Math.Cos(lattice.lattice_lp_X);
                        drValue[4] = a1_y + (i - 1) * labWares[0].a1_a2_distance * Math.Cos(lattice.lattice_lp_Y);
                        // The depth is labware height less well depth for every labware type, and
                        // no plate radius shift is applied.
                        drValue[5] = labWares[0].labware_height - labWares[0].well_depth;
                        drValue[6] = labWares[0].well_shape;
                        if (labWares[0].well_shape == 1)
                        {
                            drValue[7] = labWares[0].well_mouth_radius;
                        }
                        else
                        {
                            drValue[7] = labWares[0].well_top_x / 2;
                        }
                        drValue[8] = 0;
                        drValue[9] = lattice.lattice_num;
                        data.Rows.Add(drValue);
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Row-by-row variant with the same axis convention as GenerateWellBaseCoordinate, plus
        /// row_num and column_num columns at positions 10 and 11.
        /// </summary>
        public DataTable GenerateWellBaseCoordinateX1(Labware labware, Lattice lattice)
        {
            DataTable data = new DataTable();
            DataColumn dcheck;
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "labware_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "wellname";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_X";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Y";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Z";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "well_top_shape";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_r";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "isUsed";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_num";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "row_num";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "column_num";
            data.Columns.Add(dcheck);
            ObservableCollection<Labware> labWares = LabwareDB.GetLabware(1, labware.labware_id, "", 0);
            if (labWares.Count == 0) labWares = LabwareDB.GetLabware(0, labware.labware_id, "", 0);
            if (labWares.Count == 1)
            {
                double a1_x = 0;
                double a1_y = 0;
                // Rows form the outer loop, so all columns of the first row come before the next
                // row.
                for (int i = 1; i < labWares[0].number_row + 1; i++)
                {
                    string strrowChar = ComUtility.GetRowChar(i - 1);
                    for (int j = 1; j < labWares[0].number_column + 1; j++)
                    {
                        a1_x = labWares[0].a1_distance_x;
                        a1_y = labWares[0].a1_distance_y;
                        string wellname = strrowChar + j.ToString();
                        //计算坐标值
                        DataRow drValue = data.NewRow();
                        drValue[0] = lattice.lattice_id;
                        drValue[1] = labWares[0].labware_id;
                        drValue[2] = wellname;

                        drValue[3] = a1_x + (j - 1) * labWares[0].a1_a2_distance * Math.Cos(lattice.lattice_lp_X);
                        drValue[4] = a1_y + (i - 1) * labWares[0].a1_b1_distance * Math.Cos(lattice.lattice_lp_Y);
                       
                        if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Box).ToString())
                        {
                            drValue[5] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Tip).ToString())
                        {
                            // For tips, a nonzero press_tip_power uses the full labware height;
                            // zero subtracts press_tip_depth, as GenerateWellBaseCoordinate does.
                            if (labWares[0].press_tip_power != 0)
                            {
                                drValue[5] = labWares[0].labware_height;
                            }
                            else
                            {
                                drValue[5] = labWares[0].labware_height - labWares[0].press_tip_depth;
                            }
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                        {
                            drValue[5] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.XV100).ToString())
                        {
                            drValue[5] = labWares[0].labware_round_bottom_outheight - labWares[0].labware_round_bottom_inheight;
                        }
                        
                        drValue[6] = labWares[0].well_shape;
                        if (labWares[0].well_shape == 1)
                        {
                            drValue[7] = labWares[0].well_mouth_radius;
                        }
                        else
                        {
                            drValue[7] = labWares[0].well_top_x / 2;
                            if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                            {
                                //96孔微孔板补偿一个半径
                                drValue[3] = (float)Convert.ToDouble(drValue[3]) + (float)Convert.ToDouble(drValue[7]);
                                // Plates whose well shape is not 1 get a fixed Y shift of 4 here,
                                // narrowed to float like X.
                                drValue[4] = (float)Convert.ToDouble(drValue[4]) + 4;
                            }

                        }
                        drValue[8] = 0;
                        drValue[9] = lattice.lattice_num;
                        // The loop counters are stored as they are, so the first well has row_num
                        // 1 and column_num 1.
                        drValue[10] = i;
                        drValue[11] = j;
                        data.Rows.Add(drValue);
                    }
                }
            }
            return data;
        }
 
        /// <summary>
        /// 单通道：以列排序
        /// </summary>
        /// <param name="labware"></param>
        /// <param name="lattice"></param>
        /// <returns></returns>
        public DataTable GenerateWellBaseCoordinateX1SortVertical(Labware labware, Lattice lattice)
        {
            // Gives the same per-well values as GenerateWellBaseCoordinateX1, but rows come out
            // column by column and there are no row_num and column_num columns.
            DataTable data = new DataTable();
            DataColumn dcheck;
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "labware_id";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "wellname";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_X";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Y";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_Z";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "well_top_shape";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "axis_b_r";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "isUsed";
            data.Columns.Add(dcheck);
            dcheck = new DataColumn();
            dcheck.ColumnName = "lattice_num";
            data.Columns.Add(dcheck);
            ObservableCollection<Labware> labWares = LabwareDB.GetLabware(1, labware.labware_id, "", 0);
            if (labWares.Count == 0) labWares = LabwareDB.GetLabware(0, labware.labware_id, "", 0);
            if (labWares.Count == 1)
            {
                double a1_x = 0;
                double a1_y = 0;
                // Columns form the outer loop and rows the inner one, which gives the column-wise
                // order.
                for (int j = 1; j < labWares[0].number_column + 1; j++)
                {
                    for (int i = 1; i < labWares[0].number_row + 1; i++)
                    {
                        string strrowChar = ComUtility.GetRowChar(i - 1);
                        a1_x = labWares[0].a1_distance_x;
                        a1_y = labWares[0].a1_distance_y;
                        string wellname = strrowChar + j.ToString();
                        //计算坐标值
                        DataRow drValue = data.NewRow();
                        drValue[0] = lattice.lattice_id;
                        drValue[1] = labWares[0].labware_id;
                        drValue[2] = wellname;
                        drValue[3] = a1_x + (j - 1) * labWares[0].a1_a2_distance * Math.Cos(lattice.lattice_lp_X);
                        drValue[4] = a1_y + (i - 1) * labWares[0].a1_b1_distance * Math.Cos(lattice.lattice_lp_Y);

                        if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Box).ToString())
                        {
                            drValue[5] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Tip).ToString())
                        {
                            if (labWares[0].press_tip_power != 0)
                            {
                                drValue[5] = labWares[0].labware_height;
                            }
                            else
                            {
                                drValue[5] = labWares[0].labware_height - labWares[0].press_tip_depth;
                            }
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                        {
                            drValue[5] = labWares[0].well_bottom_height;
                        }
                        else if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.XV100).ToString())
                        {
                            drValue[5] = labWares[0].labware_round_bottom_outheight - labWares[0].labware_round_bottom_inheight;
                        }

                        drValue[6] = labWares[0].well_shape;
                        if (labWares[0].well_shape == 1)
                        {
                            drValue[7] = labWares[0].well_mouth_radius;
                        }
                        else
                        {
                            drValue[7] = labWares[0].well_top_x / 2;
                            if (labWares[0].labware_type_id == EnumManagement.GetEnumValue(ConsumableTypeEnum.Plate).ToString())
                            {
                                //96孔微孔板补偿一个半径
                                drValue[3] = (float)Convert.ToDouble(drValue[3]) + (float)Convert.ToDouble(drValue[7]);
                                drValue[4] = (float)Convert.ToDouble(drValue[4]) + 4;
                            }

                        }
                        drValue[8] = 0;
                        drValue[9] = lattice.lattice_num;
                        data.Rows.Add(drValue);
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// 计算坐标值
        /// </summary>
        /// <param name="labware"></param>
        /// <param name="lattice"></param>
        /// <returns></returns>
        public DataTable GenerateWellCoordinate(Labware labware, Lattice lattice,int posVal)
        {
            // posVal 1 chooses row-by-row rows with swapped axes and 2 chooses column-by-column
            // rows. 3 chooses X1 rows row by row and 4 chooses them column by column. Any other
            // value leaves an empty table, which the loop below skips.
            DataTable dtWell = new DataTable();
            if (posVal == 1)
            {
                dtWell = GenerateWellBaseCoordinateNormal(labware, lattice);
            }else if(posVal==2)
            {
                dtWell = GenerateWellBaseCoordinate(labware, lattice);
            }else if(posVal==3)
            {
                dtWell = GenerateWellBaseCoordinateX1(labware, lattice);
            }else if(posVal==4)
            {
                dtWell = GenerateWellBaseCoordinateX1SortVertical(labware, lattice);
            }
            
            // The slot's position comes from the stored record by id. The lattice passed in only
            // supplies id, number and tilt to the generator.
            Lattice latticeValue = LatticeDB.GetLatticeDataByIdFromdb(lattice.lattice_id);
            for (int i = 0; i < dtWell.Rows.Count; i++)
            {
                if (posVal != 3 && posVal != 4)
                {
                    // Offsets become absolute here: X and Y are added to the slot origin, and Z
                    // becomes the depth below the slot's Z. Example: lattice_Z 200 and axis_b_Z 30
                    // give 170.
                    dtWell.Rows[i]["axis_b_X"] = latticeValue.lattice_X + Convert.ToDouble(dtWell.Rows[i]["axis_b_X"]);
                    dtWell.Rows[i]["axis_b_Y"] = Convert.ToDouble(dtWell.Rows[i]["axis_b_Y"]) + latticeValue.lattice_Y;
                    dtWell.Rows[i]["axis_b_Z"] = latticeValue.lattice_Z - Convert.ToDouble(dtWell.Rows[i]["axis_b_Z"]);
                }
                else if (posVal == 3 || posVal == 4)
                {
                    // Modes 3 and 4 subtract the X offset, so the wells run toward smaller X from
                    // the slot origin.
                    dtWell.Rows[i]["axis_b_X"] = latticeValue.lattice_X - Convert.ToDouble(dtWell.Rows[i]["axis_b_X"]);
                    dtWell.Rows[i]["axis_b_Y"] = Convert.ToDouble(dtWell.Rows[i]["axis_b_Y"]) + latticeValue.lattice_Y;
                    dtWell.Rows[i]["axis_b_Z"] = latticeValue.lattice_Z - Convert.ToDouble(dtWell.Rows[i]["axis_b_Z"]);
                }

                // Index 5 is axis_b_Z. It is then adjusted by press_tip_power less
                // press_tipinto_depth from the passed labware; continuing the example, values of 2
                // and 5 turn 170 into 167.
                dtWell.Rows[i][5] = Convert.ToDouble(dtWell.Rows[i][5]) + (labware.press_tip_power - labware.press_tipinto_depth);
            }
            return dtWell;
        }

        /// <summary>
        /// 计算当前布局所有点位的数据
        /// </summary>
        /// <param name="labware"></param>
        /// <param name="lattices"></param>
        /// <returns></returns>
        public DataTable GenerateCurrentTablayoutWellCoordinate(Labware labware, List<Lattice> lattices, int posVal)
        {
            // Builds one combined table for every slot in the list. It uses the same generator
            // choice and absolute conversion as GenerateWellCoordinate, but without the press-tip
            // Z adjustment.
            DataTable dtWellBase = new DataTable();
            for (int i = 0; i < lattices.Count; i++)
            {
                DataTable dt = new DataTable();
                if (posVal == 1)
                {
                     dt = GenerateWellBaseCoordinateNormal(labware, lattices[i]);
                }
                else if (posVal == 2)
                {
                     dt = GenerateWellBaseCoordinate(labware, lattices[i]);
                }
                else if (posVal == 3)
                {
                     dt = GenerateWellBaseCoordinateX1(labware, lattices[i]);
                }
                else if (posVal == 4)
                {
                    dt = GenerateWellBaseCoordinateX1SortVertical(labware, lattices[i]);
                }
               
                // Each slot's origin is reloaded by id from LatticeDB, as in
                // GenerateWellCoordinate.
                Lattice latticeValue = LatticeDB.GetLatticeDataByIdFromdb(lattices[i].lattice_id);
                for (int n = 0; n < dt.Rows.Count; n++)
                {
                    // The columns are addressed by index: 3 is X, 4 is Y and 5 is Z.
                    if (posVal != 3 && posVal != 4)
                    {
                        dt.Rows[n][3] = Convert.ToDouble(dt.Rows[n][3]) + latticeValue.lattice_X;
                        dt.Rows[n][4] = Convert.ToDouble(dt.Rows[n][4]) + latticeValue.lattice_Y;
                        dt.Rows[n][5] = latticeValue.lattice_Z - Convert.ToDouble(dt.Rows[n][5]);
                    }
                    else if (posVal == 3 || posVal == 4)
                    {
                        dt.Rows[n][3] = latticeValue.lattice_X - Convert.ToDouble(dt.Rows[n][3]);
                        dt.Rows[n][4] = Convert.ToDouble(dt.Rows[n][4]) + latticeValue.lattice_Y;
                        dt.Rows[n][5] = latticeValue.lattice_Z - Convert.ToDouble(dt.Rows[n][5]);
                    }
                }
                // The combined columns are copied by name from the first slot's table only. An
                // empty lattices list, or a posVal outside 1 to 4, returns a table with no
                // columns.
                if (i == 0)
                {
                    for (int m = 0; m < dt.Columns.Count; m++)
                    {
                        dtWellBase.Columns.Add(dt.Columns[m].ColumnName);
                    }
                }
                if (dtWellBase != null)
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // ImportRow copies each row and matches columns by name, so the rows from
                        // every slot end up in one table in list order.
                        dtWellBase.ImportRow(dt.Rows[j]);
                    }
                }
            }
            return dtWellBase;
        }
    }
}
