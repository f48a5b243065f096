/*
 * Calls back synchronously with a fresh DataItem and a null error.
 */
using System;

namespace SocketApp.Model
{
    public class DataService : IDataService
    {
        public void GetData(Action<DataItem, Exception> callback)
        {
            callback(new DataItem(), null);
        }
    }
}
