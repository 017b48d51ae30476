namespace XCommon
{
    /// <summary>
    /// Shared helpers for well names.
    /// </summary>
    public static class ComUtility
    {
        /// <summary>
        /// The row letter for a 0-based row index: 0 gives "A", 7 gives "H".
        /// </summary>
        public static string GetRowChar(int rowIndex)
        {
            return ((char)('A' + rowIndex)).ToString();
        }
    }
}
