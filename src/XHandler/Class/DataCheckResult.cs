namespace XHandler.Class
{
    /// <summary>
    /// Outcome of a well check: result 0 passes, 1 fails; missData lists the offending wells or rows.
    /// </summary>
    public class DataCheckResult
    {
        public int result { get; set; }
        public string missData { get; set; }
    }
}
