/*
 * Declares a data source that hands a DataItem and an Exception to a caller-supplied callback.
 */
using System;

namespace SocketApp.Model
{
    public interface IDataService
    {
        void GetData(Action<DataItem, Exception> callback);
    }
}
