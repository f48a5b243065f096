namespace SocketApp.Model
{
    /// <summary>
    /// The item an IDataService hands to its callback.
    /// </summary>
    public class DataItem
    {
    }
}
