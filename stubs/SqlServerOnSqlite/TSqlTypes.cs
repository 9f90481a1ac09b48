// Stand-in for SQL Server (not the real server): values between SQL Server types and what SQLite stores.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SqlServerOnSqlite
{
    internal static class TSqlTypes
    {
        /// <summary>Converts a stored or bound value to the CLR value of the named SQL Server type
        /// (a T-SQL type such as "decimal(18,4)" or an SqlDbType/DbType name).</summary>
        public static object ToClr(object value, string typeName)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            var m = Regex.Match(typeName ?? "", @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
            string type = m.Groups[1].Value.ToLowerInvariant();
            var inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "bit": case "boolean":
                    if (value is string) return ((string)value) == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
                    return Convert.ToInt64(value, inv) != 0;
                case "tinyint": case "byte": return Convert.ToByte(value, inv);
                case "smallint": case "int16": return Convert.ToInt16(value, inv);
                case "int": case "int32": return Convert.ToInt32(value, inv);
                case "bigint": case "int64": return Convert.ToInt64(value, inv);
                case "float": case "real": case "double": return Convert.ToDouble(value, inv);
                case "decimal": case "numeric": case "money": case "smallmoney": case "currency":
                    decimal d = value is string ? decimal.Parse((string)value, NumberStyles.Float, inv) : Convert.ToDecimal(value, inv);
                    return m.Groups[3].Success && type != "money" ? Math.Round(d, int.Parse(m.Groups[3].Value)) : d;
                case "datetime": case "smalldatetime": case "date": case "datetime2":
                    return value is string ? DateTime.Parse((string)value, inv) : Convert.ToDateTime(value, inv);
                case "uniqueidentifier": case "guid":
                    if (value is Guid) return value;
                    if (value is byte[]) return new Guid((byte[])value);
                    return new Guid(value.ToString());
                case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "xml": case "string": case "ansistring":
                    string s = value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, inv);
                    int size;
                    if (m.Groups[2].Success && int.TryParse(m.Groups[2].Value, out size) && s.Length > size) s = s.Substring(0, size);
                    return s;
                default:
                    return value;
            }
        }

        /// <summary>A value as it is bound to a SQLite parameter.</summary>
        public static object ToSqlite(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            // Guids are kept as 16-byte blobs, the form NEWID() defaults take (Microsoft.Data.Sqlite would bind text).
            if (value is Guid) return ((Guid)value).ToByteArray();
            if (value is string || value is byte[] || value is DateTime || value is decimal || value.GetType().IsPrimitive)
                return value;
            var toArray = value.GetType().GetMethod("ToArray", Type.EmptyTypes);
            if (toArray != null && toArray.ReturnType == typeof(byte[])) return toArray.Invoke(value, null);
            return value.ToString();
        }
    }
}
