/*
 * Tests TableBuilder, which collects declared columns and then rows and returns a table in which
 * indexed columns store each value as its position in that column's list of distinct values.
 * Columns must be declared before any row is filled. A row is filled either between BeginRow and
 * EndRow through SetValue by column key, or passed whole to AddRow. getSingleValue is the
 * conversion of one cell to its column's DataType.
 */
using System;
using System.Collections.Generic;
using TELTETEC.API.Analysis;
using Xunit;

namespace TELTETEC.Tests.Api
{
    public class TableBuilderTests
    {
        [Fact]
        public void TypedIndexedAndMultivaluedColumns_BuildDataTable()
        {
            var b = new TableBuilder();
            b.AddColumn("page", "Page", DataType.ShortString, true, false);
            b.AddColumn("views", "Views", DataType.Integer, false, false);
            b.AddColumn("tags", "Tags", DataType.ShortString, true, true);
            // EnsureColumn on a key that already exists keeps the first definition. "views" stays
            // Integer and gets no index, although this call asks for Float, indexed and
            // multivalued.
            b.EnsureColumn("views", "Other", DataType.Float, true, true);
            b.AddColumn("when", "When", DataType.DateTime, false, false);
            // The cells come in mixed shapes to exercise conversion: a numeric string and an int
            // for an Integer column, a long and a date string for a DateTime column, and arrays or
            // null for the multivalued column.
            foreach (var row in new[] { new object[] { "/", "42", new[] { "x", "y" }, 5L },
                                        new object[] { "/about", 7, new[] { "y" }, "2024-03-01" },
                                        new object[] { "/", null, null, null } })
            {
                b.BeginRow();
                b.SetValue("page", row[0]); b.SetValue("views", row[1]); b.SetValue("tags", row[2]); b.SetValue("when", row[3]);
                b.EndRow();
            }
            var t = b.GetTable();
            Assert.Equal(new object[] { "/", "/about" }, t.Columns[0].Index);
            Assert.Equal(new object[] { "x", "y" }, t.Columns[2].Index);
            Assert.Null(t.Columns[1].Index);
            Assert.Equal(DataType.Integer, t.Columns[1].DataType);
            // Row 0 traced: "/" is the first page seen, so it becomes 0. "42" is parsed to 42. The
            // tags x and y are the first seen, so they become positions 0 and 1. The long 5
            // becomes a DateTime of 5 ticks.
            Assert.Equal(new object[] { 0, 42, new[] { 0, 1 }, new DateTime(5L) }, t.Rows[0]);
            Assert.Equal(new object[] { 1, 7, new[] { 1 }, new DateTime(2024, 3, 1) }, t.Rows[1]);
            // "/" reuses index 0 instead of adding a duplicate. A null Integer becomes 0, while
            // the null multivalued and null DateTime cells stay null.
            Assert.Equal(new object[] { 0, 0, null, null }, t.Rows[2]);
        }

        [Theory]
        [InlineData(DataType.Integer, "3.5", 0)]
        [InlineData(DataType.Integer, "abc", 0)]
        [InlineData(DataType.Float, null, 0d)]
        [InlineData(DataType.Float, 2.5d, 2.5d)]
        [InlineData(DataType.Boolean, "Yes", true)]
        [InlineData(DataType.Boolean, "2", false)]
        [InlineData(DataType.Boolean, -3, true)]
        [InlineData(DataType.Boolean, 1L, false)]
        [InlineData(DataType.ShortString, 12, "12")]
        [InlineData(DataType.LongString, null, "")]
        public void SingleValues_ConvertToColumnType(DataType type, object value, object expected)
        {
            Assert.Equal(expected, new TableBuilder().getSingleValue(type, value));
        }

        [Fact]
        public void Multivalued_StringSplitsIntoCharacters_NonEnumerableDroppedWhenIndexed()
        {
            var b = new TableBuilder();
            b.AddColumn("m", "M", DataType.ShortString, false, true);
            b.AddColumn("i", "I", DataType.Integer, true, true);
            b.BeginRow();
            b.SetValue("m", "ab");
            b.SetValue("i", 5);
            b.EndRow();
            // A string is enumerated character by character, so "ab" gives "a" and "b". Without an
            // index they stay strings rather than positions.
            Assert.Equal(new List<string> { "a", "b" }, b.GetTable().Rows[0][0]);
            // An int is not enumerable, so in an indexed multivalued column the cell becomes null
            // and the index stays empty.
            Assert.Null(b.GetTable().Rows[0][1]);
            Assert.Empty(b.GetTable().Columns[1].Index);
        }

        [Fact]
        public void ShortRow_MissingTrailingCellsAreNull()
        {
            var b = new TableBuilder();
            b.AddColumn("a", "A", DataType.Integer, false, false);
            b.AddColumn("b", "B", DataType.ShortString, true, false);
            b.AddColumn("c", "C", DataType.Float, false, false);
            b.AddRow(new List<object> { 4 });
            // AddRow fills columns in order and leaves missing trailing cells null. This differs
            // from a null passed to SetValue for an Integer column, which gives 0.
            Assert.Equal(new object[] { 4, null, null }, b.GetTable().Rows[0]);
        }

        [Fact]
        public void WrongColumnsThrow()
        {
            var b = new TableBuilder();
            b.AddColumn("a", "A", DataType.Integer, false, false);
            // A repeated key throws from AddColumn, unlike EnsureColumn, which accepts it.
            Assert.Throws<ArgumentException>(() => b.AddColumn("a", "A2", DataType.Integer, false, false));
            b.BeginRow();
            Assert.Throws<KeyNotFoundException>(() => b.SetValue("zz", 1));
            // A row with more values than there are columns fails.
            Assert.ThrowsAny<Exception>(() => b.AddRow(new List<object> { 1, 2, 3 }));
        }
    }
}
