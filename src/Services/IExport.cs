/*
 * Contract: convert a list to a DataTable, then write it to a stream.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace InformacniSystemBak.Services
{
    public interface IExport
    {
        bool Export(DataTable dt, Stream stream);

        DataTable ToDataTable<T>(IList<T> data);
    }
}
