/*
 * Tells whether a data record has a named column by scanning its field names in order, ignoring
 * case. A record with no fields gives false.
 */
using System.Data;

namespace ZensaRo.Persistence.Extensions
{
    public static class DataReaderExtensions
    {
        public static bool HasColumn(this IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetName(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
