/*
 * Turns a list of objects into a DataTable with one column per public property, then writes that
 * table to a stream as CSV. Export writes the header and the rows through a UTF-8 StreamWriter. It
 * reports success as a bool instead of throwing. Each field goes through Pole, which quotes only
 * when needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace InformacniSystemBak.Services
{
    /// <summary>
    /// Writes a table as CSV separated by semicolons: a header of column names, then the rows.
    /// </summary>
    public class ExportCsv : IExport
    {
        /// <summary>
        /// Disposing the writer also closes the caller's stream, so a MemoryStream can only be read
        /// back through ToArray.
        /// </summary>
        public bool Export(DataTable dt, Stream stream)
        {
            try
            {
                // Encoding.UTF8 writes a byte-order mark before the header.
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(string.Join(";", dt.Columns.Cast<DataColumn>().Select(sloupec => Pole(sloupec.ColumnName))));
                    foreach (DataRow radek in dt.Rows)
                    {
                        // Convert.ToString turns DBNull into an empty string, so null values
                        // become empty fields. Numbers and dates use the current culture's format.
                        writer.WriteLine(string.Join(";", radek.ItemArray.Select(hodnota => Pole(Convert.ToString(hodnota)))));
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception, including one from an unwritable stream, is reported only as
                // false.
                return false;
            }
        }

        public DataTable ToDataTable<T>(IList<T> data)
        {
            // Columns and row values follow the same property array, so the header order is the
            // order GetProperties returns.
            var vlastnosti = typeof(T).GetProperties();
            var table = new DataTable(typeof(T).Name);
            foreach (var vlastnost in vlastnosti)
            {
                // Nullable types are unwrapped because a DataColumn cannot have a Nullable<T>
                // type. A long? EAN becomes a long column.
                table.Columns.Add(vlastnost.Name, Nullable.GetUnderlyingType(vlastnost.PropertyType) ?? vlastnost.PropertyType);
            }
            foreach (T polozka in data)
            {
                // A null property value is stored as DBNull, which a DataRow accepts in any
                // column.
                table.Rows.Add(vlastnosti.Select(vlastnost => vlastnost.GetValue(polozka) ?? DBNull.Value).ToArray());
            }
            return table;
        }

        /// <summary>
        /// Quotes a field that holds the separator, a quote or a line break.
        /// </summary>
        private static string Pole(string text)
        {
            // For example, Popis; s oddělovačem becomes "Popis; s oddělovačem", and a"b becomes
            // "a""b". Text with none of the four characters is written unchanged.
            return text.IndexOfAny(new[] { ';', '"', '\n', '\r' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
