/*
 * Checks the Ddb data-table helpers. The tests cover typed cell readers and their fallback
 * defaults, writes that trim strings to a column's MaxLength, and filling DBNull cells with
 * per-type defaults. They also cover joining a child table to its parent, row copies, ID helpers,
 * the Compute wrappers and Unix timestamp conversion. Most tests build small in-memory tables
 * through the two helpers at the top.
 */
using System;
using System.Data;
using Xunit;

namespace Utilities.Tests
{
	public class DdbTests
	{
		/// <summary>
		/// A table of the column types the library knows, with one row of DBNull cells.
		/// </summary>
		private static DataTable NullRowTable()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Int", typeof(int));
			table.Columns.Add("Decimal", typeof(decimal));
			table.Columns.Add("String", typeof(string));
			table.Columns.Add("Date", typeof(DateTime));
			table.Columns.Add("Bool", typeof(bool));
			table.Columns.Add("Double", typeof(double));
			table.Columns.Add("Blob", typeof(byte[]));
			// NewRow leaves every cell DBNull because no column has a default value, so row 0 is
			// the all-null row the readers are tested on.
			table.Rows.Add(table.NewRow());
			return table;
		}

		/// <summary>
		/// Two tables "Customer" (Id, Name) and "Order" (Id, CustomerId), where order 2 has no
		/// customer.
		/// </summary>
		private static DataTable Orders(out DataTable customers)
		{
			customers = new DataTable("Customer");
			customers.Columns.Add("Id", typeof(int));
			customers.Columns.Add("Name", typeof(string));
			customers.Rows.Add(7, "Ann");
			DataTable orders = new DataTable("Order");
			orders.Columns.Add("Id", typeof(int));
			orders.Columns.Add("CustomerId", typeof(int));
			orders.Rows.Add(1, 7);
			// There is no customer 8, so this order has no matching parent in the join.
			orders.Rows.Add(2, 8);
			return orders;
		}

		[Fact]
		public void ReadsTypedCellValuesWithDefaults()
		{
			DataTable table = NullRowTable();
			DataRow row = table.Rows[0];

			// On a DBNull cell GetIntValue gives -1 while GetValue gives 0, and the next assertion
			// shows that GetValue has also stored that 0 in the cell.
			Assert.Equal(-1, Ddb.GetIntValue(row, "Int"));
			Assert.Equal(0, Ddb.GetValue(row, "Int", table));
			Assert.Equal(0, row["Int"]);
			Assert.Equal("", Ddb.GetStrValue(row, "String"));
			Assert.False(Ddb.GetBoolValue(row, "Bool"));
			// The decimal and double readers also default to -1 on DBNull, and the date reader
			// defaults to DateTime.MinValue.
			Assert.Equal(-1m, Ddb.GetDecimalValue(row, "Decimal"));
			Assert.Equal(-1.0, Ddb.GetDoubleValue(row, "Double"));
			Assert.Equal(DateTime.MinValue, Ddb.GetDateTimeValue(row, "Date"));
			Assert.Equal(0, Ddb.StrLen(row, "String"));

			DateTime date = new DateTime(2024, 3, 5);
			// The six values fill the columns in order, leaving Blob DBNull.
			table.Rows.Add(4, 2.5m, "abc", date, true, 1.5);
			row = table.Rows[1];
			Assert.Equal(4, Ddb.GetIntValue(row, "Int"));
			Assert.Equal("abc", Ddb.GetStrValue(row, "String"));
			Assert.True(Ddb.GetBoolValue(row, "Bool"));
			Assert.Equal(2.5m, Ddb.GetDecimalValue(row, "Decimal"));
			Assert.Equal(1.5, Ddb.GetDoubleValue(row, "Double"));
			Assert.Equal(date, Ddb.GetDateTimeValue(row, "Date"));
			Assert.Equal(3, Ddb.StrLen(row, "String"));

			// 4294967297 is 2^32+1, beyond the int range, so GetInt returns the default 9 rather
			// than a wrapped value.
			Assert.Equal(9, Ddb.GetInt(4294967297L, 9));
			Assert.Equal(2.5m, Ddb.GetDecimal(2.5m, 9m));
			Assert.Equal(1.5, Ddb.GetDouble(1.5, 9.0));
		}

		[Fact]
		public void ReadersFallBackToTheirDefaults()
		{
			DataTable table = NullRowTable();
			// Only Int, Decimal and String are filled; the other cells stay DBNull.
			table.Rows.Add(4, 2.5m, "abc");
			DataRow row = table.Rows[1];

			// A cell of another type, or an unknown column, gives the default.
			Assert.Equal("def", Ddb.GetStrValue(row, "Int", "def"));
			Assert.Equal(9, Ddb.GetIntValue(row, "Missing", 9));
			Assert.Null(Ddb.GetValue(row, "Missing", table));
			// Decimal, double and date readers throw on an unknown column.
			Assert.ThrowsAny<ArgumentException>(() => Ddb.GetDecimalValue(row, "Missing"));
			Assert.ThrowsAny<ArgumentException>(() => Ddb.GetDoubleValue(row, "Missing"));

			Assert.Equal(9, Ddb.GetInt(DBNull.Value, 9));
			// A string is not converted, so "abc" gives the default 9.
			Assert.Equal(9, Ddb.GetInt("abc", 9));
			// A double is rounded rather than truncated: 3.5 gives 4, not 3.
			Assert.Equal(4, Ddb.GetInt(3.5, 9));
			// GetDecimal does not accept an int, so 5 gives the default 9m rather than 5m.
			Assert.Equal(9m, Ddb.GetDecimal(5, 9m));
			Assert.Equal(9.0, Ddb.GetDouble(DBNull.Value, 9.0));
		}

		[Fact]
		public void SetValueCapsStringsToTheColumnsMaxLength()
		{
			DataTable table = NullRowTable();
			// With MaxLength 5, SetValue cuts "abcdefgh" to "abcde".
			table.Columns["String"].MaxLength = 5;
			DataRow row = table.Rows[0];

			Ddb.SetValue(row, "String", "abcdefgh", table);
			Ddb.SetValue(row, "Int", 3, table);
			Ddb.SetValue(row, "Double", 1.5, table);
			Assert.Equal("abcde", row["String"]);
			Assert.Equal(3, row["Int"]);
			Assert.Equal(1.5, row["Double"]);

			// DBNull written to a string column is stored as the empty string.
			Ddb.SetValue(row, "String", DBNull.Value, table);
			Assert.Equal("", row["String"]);
		}

		[Fact]
		public void ClearNullValuesSetsEachTypesDefault()
		{
			DataTable table = NullRowTable();
			DataRow row = table.Rows[0];

			// ClearNullValues returns true on the all-null row and false on the second call, once
			// no cell is DBNull.
			Assert.True(Ddb.ClearNullValues(table, row));
			Assert.Equal(0, row["Int"]);
			Assert.Equal(0m, row["Decimal"]);
			Assert.Equal("", row["String"]);
			Assert.Equal(DateTime.MinValue, row["Date"]);
			Assert.Equal(false, row["Bool"]);
			Assert.Equal(0.0, row["Double"]);
			// A byte[] column gets an empty array.
			Assert.Equal(new byte[0], row["Blob"]);

			Assert.False(Ddb.ClearNullValues(table, row));
		}

		[Fact]
		public void JoinTablesPutsChildColumnsFirst()
		{
			DataTable customers;
			DataTable orders = Orders(out customers);

			// Customers is the parent, keyed on Id, and orders is the child, keyed on CustomerId.
			// The result has one row per order, with the child's columns first and each column
			// named Table.Column.
			DataTable joined = Ddb.JoinTables(customers, orders, "Id", "CustomerId");

			Assert.Equal(new[] { "Order.Id", "Order.CustomerId", "Customer.Id", "Customer.Name" },
				new[] { joined.Columns[0].ColumnName, joined.Columns[1].ColumnName, joined.Columns[2].ColumnName, joined.Columns[3].ColumnName });
			Assert.Equal(2, joined.Rows.Count);
			Assert.Equal("Ann", joined.Rows[0]["Customer.Name"]);
			// Order 2 points at customer 8, which has no row, so the order is still kept and its
			// customer cells stay DBNull.
			Assert.Equal(DBNull.Value, joined.Rows[1]["Customer.Name"]);
			Assert.Equal(DBNull.Value, joined.Rows[1]["Customer.Id"]);

			// The filter names the child's own column Id rather than the joined Order.Id, and it
			// leaves only order 2.
			DataTable filtered = Ddb.JoinTables(customers, orders, "Id", "CustomerId", "Id = 2");
			Assert.Equal(1, filtered.Rows.Count);
			Assert.Equal(2, filtered.Rows[0]["Order.Id"]);

			// A string key is matched as a value, and a child with no key gets no parent.
			DataTable pets = new DataTable("Pet");
			pets.Columns.Add("Owner", typeof(string));
			pets.Rows.Add("Ann");
			pets.Rows.Add(DBNull.Value);
			joined = Ddb.JoinTables(customers, pets, "Name", "Owner");
			Assert.Equal(7, joined.Rows[0]["Customer.Id"]);
			Assert.Equal(DBNull.Value, joined.Rows[1]["Customer.Id"]);
		}

		[Fact]
		public void CopyDatarowCopiesEveryColumn()
		{
			DataTable customers;
			Orders(out customers);

			DataRow copy = Ddb.CopyDatarow(customers.Rows[0], customers);
			// The one-argument copy is a new row of the table that has not been added to it.
			Assert.Equal(DataRowState.Detached, copy.RowState);
			Assert.Equal(new object[] { 7, "Ann" }, copy.ItemArray);

			DataRow target = customers.NewRow();
			// The other overload fills a row it is given, in place.
			Ddb.CopyDatarow(customers.Rows[0], target, customers);
			Assert.Equal(new object[] { 7, "Ann" }, target.ItemArray);
		}

		[Fact]
		public void FindsUniqueInvalidAndLastIds()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			// An empty table gives 0 as the last ID.
			Assert.Equal(0, Ddb.GetLastID(table, "Id"));

			table.Rows.Add(0);
			// With only 0 taken, the next unique ID is 1 and the unique invalid ID is -1.
			Assert.Equal(1, Ddb.GetUniqueTableID(table, "Id"));
			Assert.Equal(-1, Ddb.GetUniqueInvalidTableID(table, "Id"));

			table.Rows.Add(5);
			table.Rows.Add(-1);
			table.Rows.Add(3);
			Assert.Equal(5, Ddb.GetLastID(table, "Id"));
			// The last ID is the largest, 5, not the last one added, 3. Invalid IDs count down, so
			// with -1 taken the next is -2.
			Assert.Equal(-2, Ddb.GetUniqueInvalidTableID(table, "Id"));
		}

		[Fact]
		public void GetUniqueTableIDSkipsTheIdsOfDeletedRows()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			table.Rows.Add(0);
			table.Rows.Add(1);
			table.AcceptChanges();
			// The deleted row stays in Rows until changes are accepted, and its ID 1 still counts
			// as taken, so the next unique ID is 2.
			table.Rows[1].Delete();

			Assert.Equal(2, Ddb.GetUniqueTableID(table, "Id"));
		}

		[Fact]
		public void ComputesAggregatesAndZeroForNoRows()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Qty", typeof(int));
			table.Columns.Add("Price", typeof(double));
			table.Rows.Add(2, 1.5);
			table.Rows.Add(3, 2.25);

			// Compute returns the boxed result unchanged, and the sum of an int column compares
			// equal to 5L. The typed wrappers convert it.
			Assert.Equal(5L, Ddb.Compute(table, "Sum(Qty)", ""));
			Assert.Equal(5m, Ddb.ComputeDecimal(table, "Sum(Qty)", ""));
			Assert.Equal(3, Ddb.ComputeInt(table, "Max(Qty)", ""));
			Assert.Equal(3.75, Ddb.ComputeDouble(table, "Sum(Price)", ""));

			// A filter that matches no row makes DataTable.Compute yield DBNull, and each wrapper
			// gives 0 instead.
			Assert.Equal(0, Ddb.Compute(table, "Sum(Qty)", "Qty > 9"));
			Assert.Equal(0m, Ddb.ComputeDecimal(table, "Sum(Qty)", "Qty > 9"));
			Assert.Equal(0, Ddb.ComputeInt(table, "Sum(Qty)", "Qty > 9"));
			Assert.Equal(0.0, Ddb.ComputeDouble(table, "Sum(Price)", "Qty > 9"));
		}

		[Fact]
		public void UnixTimestampsRoundTripALocalTime()
		{
			DateTime local = new DateTime(2024, 3, 5, 9, 7, 0, DateTimeKind.Local);
			// The epoch converted to local time must map to 0, so the conversions take and return
			// local DateTime values.
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

			Assert.Equal(0, Ddb.DateTimeToUnixTimestamp(epoch));
			Assert.Equal(local, Ddb.UnixTimestampToDateTime(Ddb.DateTimeToUnixTimestamp(local)));
		}
	}
}
