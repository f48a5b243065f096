using System;
using SocketApp.Model;

namespace SocketApp.Design
{
    /// <summary>
    /// The data service that design surfaces get in place of DataService.
    /// </summary>
    public class DesignDataService : IDataService
    {
        public void GetData(Action<DataItem, Exception> callback)
        {
            callback(new DataItem(), null);
        }
    }
}
