namespace DataEntity
{
    /// <summary>
    /// An entry of a dropdown list; WellFileCalc lists excluded wells as these.
    /// </summary>
    public class DropdownName
    {
    }
}
