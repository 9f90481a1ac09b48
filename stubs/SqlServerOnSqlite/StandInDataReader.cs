// Stand-in for SQL Server (not the real server): the rows a batch returned, read back with the
// conversions SQL Server's own reader would have made (SQLite keeps integers, reals, text and blobs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace SqlServerOnSqlite
{
    internal sealed class ResultSet
    {
        public string[] Names;
        public readonly List<object[]> Rows = new List<object[]>();
    }

    public sealed class StandInDataReader : DbDataReader
    {
        private readonly List<ResultSet> results;
        private readonly int recordsAffected;
        private int set;
        private int row = -1;
        private bool closed;

        internal StandInDataReader(List<ResultSet> results, int recordsAffected)
        {
            this.results = results; this.recordsAffected = recordsAffected;
        }

        private ResultSet Current { get { return set < results.Count ? results[set] : null; } }
        private object Raw(int ordinal) { return Current.Rows[row][ordinal]; }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return Current == null ? 0 : Current.Names.Length; } }
        public override bool HasRows { get { return Current != null && Current.Rows.Count > 0; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return recordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        /// <summary>
        /// Reading still works after Close; SqlDataReader then throws InvalidOperationException.
        /// </summary>
        public override void Close() { closed = true; }
        public override bool NextResult() { set++; row = -1; return Current != null; }
        public override bool Read() { return Current != null && ++row < Current.Rows.Count; }

        public override string GetName(int ordinal) { return Current.Names[ordinal]; }
        public override int GetOrdinal(string name)
        {
            int i = Array.FindIndex(Current.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }
        public override string GetDataTypeName(int ordinal) { return GetFieldType(ordinal).Name; }
        /// <summary>
        /// Taken from the first non-null value, object if all are null; SqlDataReader reports the
        /// declared column type.
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            foreach (var r in Current.Rows)
                if (!(r[ordinal] is DBNull)) return r[ordinal].GetType();
            return typeof(object);
        }

        /// <summary>
        /// Raw SQLite value: an integer column gives Int64, where SqlDataReader gives the column's
        /// own type.
        /// </summary>
        public override object GetValue(int ordinal) { return Raw(ordinal); }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override bool IsDBNull(int ordinal) { return Raw(ordinal) is DBNull; }

        public override bool GetBoolean(int ordinal) { return (bool)TSqlTypes.ToClr(Raw(ordinal), "bit"); }
        public override byte GetByte(int ordinal) { return (byte)TSqlTypes.ToClr(Raw(ordinal), "tinyint"); }
        public override short GetInt16(int ordinal) { return (short)TSqlTypes.ToClr(Raw(ordinal), "smallint"); }
        public override int GetInt32(int ordinal) { return (int)TSqlTypes.ToClr(Raw(ordinal), "int"); }
        public override long GetInt64(int ordinal) { return (long)TSqlTypes.ToClr(Raw(ordinal), "bigint"); }
        public override decimal GetDecimal(int ordinal) { return (decimal)TSqlTypes.ToClr(Raw(ordinal), "decimal"); }
        public override double GetDouble(int ordinal) { return (double)TSqlTypes.ToClr(Raw(ordinal), "float"); }
        public override float GetFloat(int ordinal) { return (float)(double)TSqlTypes.ToClr(Raw(ordinal), "float"); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)TSqlTypes.ToClr(Raw(ordinal), "datetime"); }
        public override Guid GetGuid(int ordinal) { return (Guid)TSqlTypes.ToClr(Raw(ordinal), "uniqueidentifier"); }
        public override string GetString(int ordinal) { return (string)TSqlTypes.ToClr(Raw(ordinal), "nvarchar"); }
        public override char GetChar(int ordinal) { return GetString(ordinal)[0]; }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var bytes = (byte[])Raw(ordinal);
            if (buffer == null) return bytes.Length;
            int n = (int)Math.Min(length, bytes.Length - dataOffset);
            Array.Copy(bytes, dataOffset, buffer, bufferOffset, n);
            return n;
        }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var chars = GetString(ordinal).ToCharArray();
            if (buffer == null) return chars.Length;
            int n = (int)Math.Min(length, chars.Length - dataOffset);
            Array.Copy(chars, dataOffset, buffer, bufferOffset, n);
            return n;
        }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }
}
