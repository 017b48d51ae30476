using System;

namespace HxEnum
{
    /// <summary>
    /// Helpers for enum values.
    /// </summary>
    public static class EnumManagement
    {
        /// <summary>
        /// The enum value as an int, e.g. ConsumableTypeEnum.Plate gives 3.
        /// </summary>
        public static int GetEnumValue(Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
