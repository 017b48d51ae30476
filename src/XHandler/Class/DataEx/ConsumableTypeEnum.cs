namespace XHandler.Class.DataEx
{
    /// <summary>
    /// Labware types; the int value is what the labware_type_id column holds.
    /// </summary>
    public enum ConsumableTypeEnum
    {
        Box = 1,
        Tip = 2,
        Plate = 3,
        XV100 = 4
    }
}
