using System;
using System.Data;

namespace Utilities
{
	/// <summary>
	/// Utilities for processing datatables
	/// </summary>
	public class Ddb
	{		
		/// <summary>
		/// Gets and sets value from a cell in a datatable
		/// </summary>
		/// <param name="row">The datatable row</param>
		/// <param name="column">The column to get or set value</param>
		/// <param name="table">The datatable</param>
		/// <returns>Value of cell in row and column</returns>
		public static object GetValue(DataRow row, String column, DataTable table)
		{
			// Any failure, such as an unknown column or a failed type lookup, makes the method
			// return null instead of throwing.
			try
			{
				// A DBNull cell is overwritten in the row itself, so reading changes the row's
				// data. Column types not listed here keep DBNull.
				if (row[column]==System.DBNull.Value)
				{
					Type ntype = table.Columns[column].DataType;
					if (ntype==typeof(int))
						row[column] = 0;
					else if (ntype==typeof(decimal))
						row[column] = 0m;
					else if (ntype==typeof(string))
						row[column] = "";
					else if (ntype==typeof(DateTime))
						row[column] = DateTime.Now;
					else if (ntype==typeof(bool)) 
						row[column] = false;
					else if (ntype==typeof(byte))
						row[column] = null;
				}
				// Reads the cell again after any default was written back, so callers get 0, "",
				// false or the current time instead of DBNull.
				return row[column];
			}
			catch (Exception) {}
			return null;
		}

        /// <summary>
        /// Gets string value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <param name="def">The default value to return</param>
        public static string GetStrValue(DataRow row, String column, string def)
        {
            // The cast is exact, so a cell of another type, a DBNull cell or an unknown column all
            // return def. For example, a long cell read here gives def, not a conversion.
            try
            {
                if (row[column] != System.DBNull.Value)
                    return (string)row[column];
            }
            catch (Exception) { }
            return def;
        }

        /// <summary>
        /// Gets string value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <returns>Value of cell in row and column</returns>
        public static string GetStrValue(DataRow row, String column)
        {
            return GetStrValue(row, column, "");
        }

        /// <summary>
        /// Gets int value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <param name="def">The default value to return</param>
        public static int GetIntValue(DataRow row, String column, int def)
        {
            try
            {
                if (row[column] != System.DBNull.Value)
                    return (int)row[column];
            }
            catch (Exception) { }
            return def;
        }

        /// <summary>
        /// Gets int value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <returns>Value of cell in row and column</returns>
        public static int GetIntValue(DataRow row, String column)
        {
            // -1 stands for "no value", so a stored -1 cannot be told apart from a missing one.
            return GetIntValue(row, column, -1);
        }
        
        /// <summary>
        /// Gets bool value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <param name="def">The default value to return</param>
        public static bool GetBoolValue(DataRow row, String column, bool def)
        {
            try
            {
                if (row[column] != System.DBNull.Value)
                    return (bool)row[column];
            }
            catch (Exception) { }
            return def;
        }

        /// <summary>
        /// Gets bool value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <returns>Value of cell in row and column</returns>
        public static bool GetBoolValue(DataRow row, String column)
        {
            return GetBoolValue(row, column, false);
        }
        
        /// <summary>
        /// Gets decimal value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <param name="def">The default value to return</param>
        public static decimal GetDecimalValue(DataRow row, String column, decimal def)
        {
            // Here the DBNull test is outside the try, so an unknown column throws instead of
            // returning def.
            if (row[column] != System.DBNull.Value)
                try
                {
                    return (decimal)row[column];
                }
                catch (Exception) { }
            return def;
        }

        /// <summary>
        /// Gets decimal value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <returns>Value of cell in row and column</returns>
        public static decimal GetDecimalValue(DataRow row, string column)
        {
            return GetDecimalValue(row, column, -1m);
        }

        /// <summary>
        /// Gets double value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <param name="def">The default value to return</param>
        public static double GetDoubleValue(DataRow row, String column, double def)
        {
            if (row[column] != System.DBNull.Value)
                try
                {
                    return (double)row[column];
                }
                catch (Exception) { }
            return def;
        }

        /// <summary>
        /// Gets double value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        /// <returns>Value of cell in row and column</returns>
        public static double GetDoubleValue(DataRow row, string column)
        {
            return GetDoubleValue(row, column, -1.0);
        }

        /// <summary>
        /// Gets datetime value from cell in a datatable
        /// </summary>
        /// <param name="row">The datatable row</param>
        /// <param name="column">The column to get or set value</param>
        public static DateTime GetDateTimeValue(DataRow row, String column)
        {
            if (row[column] != System.DBNull.Value)
                try
                {
                    return (DateTime)row[column];
                }
                catch (Exception) { }
            // DateTime.MinValue stands for a missing or unreadable date.
            return DateTime.MinValue;
        }


		/// <summary>
		/// Sets value in cell of a datatable
		/// </summary>
		/// <param name="row">The datatable row</param>
		/// <param name="column">The column to get or set value</param>
		/// <param name="value">The value to set</param>
		/// <param name="table">The datatable</param>
		public static void SetValue(DataRow row, String column, object value, DataTable table)
		{
			// An unknown column throws here. Values for column types not listed are not written.
			Type ntype = table.Columns[column].DataType;
			if (ntype==typeof(int))
				row[column] = value;
			else if (ntype==typeof(decimal))
				row[column] = value;
			else if (ntype==typeof(string))
			{
				// DBNull becomes an empty string. Other strings are capped to the column's
				// MaxLength before being stored.
				if (value == System.DBNull.Value)
					row[column] = "";
				else
					row[column] = Strings.CapLength((string)value,table.Columns[column].MaxLength);
            }
			else if (ntype==typeof(DateTime))
				row[column] = value;
			else if (ntype==typeof(bool))
				row[column] = value;
			else if (ntype==typeof(byte))
				row[column] = value;
			else if (ntype==typeof(double))
				row[column] = value;
			else if (ntype==typeof(long))
				row[column] = value;
		}

		/// <summary>
		/// Clears all nulls from a row and sets them to default values for column data types
		/// </summary>
		/// <param name="table">The parent table of the row</param>
		/// <param name="row">The datatable row</param>
		/// <returns>True if any changes were made</returns>
		public static bool ClearNullValues(DataTable table, DataRow row)
		{
			// Returns true when at least one cell was changed. Dates get MinValue here, while
			// GetValue uses the current time.
			bool r = false;
			for (int i=0;i<table.Columns.Count;i++)
			{
				if(row[i]==System.DBNull.Value)
				{
					Type ntype = table.Columns[i].DataType;
					if (ntype==typeof(int))
					{
						row[i] = 0;
						r = true;
					}
					else if (ntype==typeof(decimal))
					{
						row[i] = 0m;
						r = true;
					}
					else if (ntype==typeof(string))
					{
						row[i] = "";
						r = true;
					}
					else if (ntype==typeof(DateTime))
					{
						row[i] = DateTime.MinValue;
						r = true;
					}
					else if (ntype==typeof(bool)) 
					{
						row[i] = false;
						r = true;
					}
					else if (ntype==typeof(double))
					{
						row[i] = 0.0;
						r = true;
					}
					else if (ntype==typeof(byte[]))
					{
						row[i] = new byte[0];
						r = true;
					}
				}
			}
			return r;
		}

		/// <summary>
		/// Computes the string length for a string in a row
		/// </summary>
		/// <param name="row">The datatable row</param>
		/// <param name="column">Column containing the string</param>
		/// <returns>Length of the string or 0 if it is not relevant</returns>
		public static int StrLen(DataRow row, string column)
		{
			string value = "";
			if (row[column]!=System.DBNull.Value)
				try 
				{
					value = (string)row[column];
				}
				catch (Exception)
				{
				}
			// DBNull or a non-string cell gives 0.
			return value.Length;
		}


		/// <summary>
		/// Gets a value as an int, returning a default value if the retrieval is not possible
		/// </summary>
		/// <param name="value">Value to get</param>
		/// <param name="default_value">Default value</param>
		/// <returns>Value as an int</returns>
		public static int GetInt(object value, int default_value)
		{
			if (value == System.DBNull.Value) return default_value;
			int ivalue;
			try
			{
				// The value goes through Int64 and is then narrowed with overflow checking, so
				// 4294967297 gives the default. Doubles are rounded, so 2.5 becomes 2 and 3.5 becomes 4.
				ivalue = checked((int)Convert.ToInt64(value));
			}
			catch (Exception)
			{
				return default_value;
			}
			return ivalue;
		}

        /// <summary>
        /// Gets a value as a decimal, returning a default value if the retrieval is not possible
        /// </summary>
        /// <param name="value">Value to get</param>
        /// <param name="default_value">Default value</param>
        /// <returns>Value as a decimal</returns>
        public static decimal GetDecimal(object value, decimal default_value)
        {
            if (value == System.DBNull.Value) return default_value;
            decimal dec_value;
            try
            {
                // This is an unboxing cast, so only a boxed decimal succeeds; a boxed int 5
                // returns default_value.
                dec_value = (decimal)value;
            }
            catch (Exception)
            {
                return default_value;
            }
            return dec_value;
        }

        /// <summary>
        /// Gets a value as double, returning a default value if the retrieval is not possible
        /// </summary>
        /// <param name="value">Value to get</param>
        /// <param name="default_value">Default value</param>
        /// <returns>Value as a double</returns>
        public static double GetDouble(object value, double default_value)
        {
            if (value == System.DBNull.Value) return default_value;
            double double_value;
            try
            {
                double_value = (double)value;
            }
            catch (Exception)
            {
                return default_value;
            }
            return double_value;
        }

		/// <summary>
		/// Converts a DateTime value to a unix timestamp as an integer
		/// </summary>
		/// <param name="dt">The datetime to convert</param>
		/// <returns>The unix timestamp</returns>
		public static long DateTimeToUnixTimestamp(DateTime dt)
		{
			// dt is treated as local time, converted to UTC, and the whole seconds since
			// 1970-01-01 are returned. For example, 01:00 on that day at UTC+1 gives 0.
			return (long)TimeZone.CurrentTimeZone.ToUniversalTime(dt).Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified)).TotalSeconds;
		}

		/// <summary>
		/// Converts a unix time stamp to a local DateTime value
		/// </summary>
		/// <param name="timestamp">Unix time stamp to convert</param>
		/// <returns>Local DateTime value</returns>
		public static DateTime UnixTimestampToDateTime(long timestamp)
		{
			// The inverse of DateTimeToUnixTimestamp: the seconds are added to the 1970 epoch as
			// UTC, then converted to local time.
			return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1).AddSeconds(timestamp));
		}

		/// <summary>
		/// Joins a child table to a parent table based on the specified columns in each
		/// </summary>
		/// <param name="pTable">Parent table</param>
		/// <param name="cTable">Child table</param>
		/// <param name="pCol">Parent column</param>
		/// <param name="cCol">Child column</param>
		/// <returns>Joined table</returns>
		public static DataTable JoinTables(DataTable pTable, DataTable cTable, string pCol, string cCol)
		{
			// An empty filter selects every child row.
			return JoinTables(pTable, cTable, pCol, cCol, "");
		}

		/// <summary>
		/// Joins a child table to a parent table based on the specified columns in each
		/// </summary>
		/// <param name="pTable">Parent table</param>
		/// <param name="cTable">Child table</param>
		/// <param name="pCol">Parent column</param>
		/// <param name="cCol">Child column</param>
		/// <param name="cExp">Child table where expression</param>
		/// <returns>Joined table</returns>
		public static DataTable JoinTables(DataTable pTable, DataTable cTable, string pCol, string cCol, string cExp)
		{
			//Create results table
			DataTable results = new DataTable();
			// Result columns are named "Table.Column", child columns first, then parent columns.
			results.TableName = "Results";
			//Build child table columns
			for (int i=0;i<cTable.Columns.Count;i++)
			{
				DataColumn column = new DataColumn();
				column.ColumnName = cTable.TableName+"."+cTable.Columns[i].ColumnName;
				column.DataType = cTable.Columns[i].DataType;
				results.Columns.Add(column);
			}
			//Build parent table columns
			for (int i=0;i<pTable.Columns.Count;i++)
			{
				DataColumn column = new DataColumn();
				column.ColumnName = pTable.TableName+"."+pTable.Columns[i].ColumnName;
				column.DataType = pTable.Columns[i].DataType;
				results.Columns.Add(column);
			}
			//Traverse child table
			DataRow[] crows = cTable.Select(cExp);
			for (int i=0;i<crows.Length;i++)
			{
				DataRow result = results.NewRow();
				//Copy child table data to result
				for (int j=0;j<cTable.Columns.Count;j++)
				{
					result[cTable.TableName+"."+cTable.Columns[j].ColumnName] = crows[i][cTable.Columns[j].ColumnName];
				}
				//Search parent table for matching row
				DataRow[] prows = crows[i][cCol]==System.DBNull.Value ? new DataRow[0] : pTable.Select(pCol+" = '"+crows[i][cCol].ToString().Replace("'","''")+"'");
				if (prows.Length==1)
				{
					//Copy parent table data to result
					for (int j=0;j<pTable.Columns.Count;j++)
					{
						result[pTable.TableName+"."+pTable.Columns[j].ColumnName] = prows[0][pTable.Columns[j].ColumnName];
					}
				}
				results.Rows.Add(result);
			}
			return results;
		}

		/// <summary>
		/// Gets a unique table ID, by checking ID field numbers and incrementing until a new number is found
		/// </summary>
		/// <param name="table">Table in which to findid</param>
		/// <param name="id_cell_label">Column label containing ID</param>
		/// <returns>Unique ID number</returns>
		public static int GetUniqueTableID(DataTable table, string id_cell_label)
		{
			// Returns the smallest non-negative ID not in use, starting at 0. Deleted rows are
			// checked by their original value so their IDs are not reused before AcceptChanges.
			// Each candidate rescans the table, so the worst case is quadratic.
			int new_id = 0; bool found;
			do
			{
				found = false;
				for (int i=0;i<table.Rows.Count;i++)
				{
					if (table.Rows[i].RowState!=DataRowState.Deleted)
					{
						if ((int)table.Rows[i][id_cell_label] == new_id)
						{
							found = true;
							break;
						}
					}
					else
					{
						if ((int)table.Rows[i][id_cell_label,DataRowVersion.Original] == new_id)
						{
							found = true;
							break;
						}
					}
				}
				if (found) new_id++;
			}
			while (found);
			return new_id;
		}

		/// <summary>
		/// Gets a unique table ID, by checking ID field numbers and decrementing until a new number is found
		/// </summary>
		/// <param name="table">Table in which to findid</param>
		/// <param name="id_cell_label">Column label containing ID</param>
		/// <returns>Unique ID number</returns>
		public static int GetUniqueInvalidTableID(DataTable table, string id_cell_label)
		{
			// Tries -1, -2, ... and returns the first value not found. Select sees only current
			// rows, so deleted rows are not checked. The brackets allow column names with spaces.
			int new_id = 0;
			do
			{
				new_id--;
			}
			while (table.Select("["+id_cell_label+"] = "+new_id).Length>0);
			return new_id;
		}

		/// <summary>
		/// Makes a copy of a datarow for an underlying table
		/// </summary>
		/// <param name="inRow">Datarow to copy</param>
		/// <param name="table">Parent table containing the datarow</param>
		/// <returns>Datarow copy</returns>
		public static DataRow CopyDatarow(DataRow inRow, DataTable table)
		{
			// The copy belongs to a cloned table and is never added to it, so the caller must add
			// or import it.
			DataTable temp = table.Clone();
			DataRow outRow = temp.NewRow();
			for(int i=0;i<table.Columns.Count;i++)
				outRow[table.Columns[i].ColumnName] = inRow[table.Columns[i].ColumnName];
			return outRow;
		}

		/// <summary>
		/// Copies datarow for an underlying table
		/// </summary>
		/// <param name="inRow">Datarow to copy</param>
		/// <param name="outRow">Datarow to copy to</param>
		/// <param name="table">Parent table containing the datarow</param>
		public static void CopyDatarow(DataRow inRow, DataRow outRow, DataTable table)
		{
			for(int i=0;i<table.Columns.Count;i++)
				outRow[table.Columns[i].ColumnName] = inRow[table.Columns[i].ColumnName];
		}

		/// <summary>
		/// Gets the last selected ID from a table, in descending order
		/// </summary>
		/// <param name="table">Table to select from</param>
		/// <param name="str">Column label</param>
		/// <returns>Last ID</returns>
		public static int GetLastID(DataTable table, string str)
		{
			// Sorting by the column descending puts the highest value first. An empty table gives
			// 0, and a DBNull top cell gives -1 through GetIntValue.
			DataRow[] rows = table.Select("","["+str+"] DESC");
			if (rows.Length>0)
			{
				return Ddb.GetIntValue(rows[0],str);
			}
			return 0;
		}

		/// <summary>
		/// Computes an expression over a datatable
		/// </summary>
		/// <param name="table">The datatable</param>
		/// <param name="expression">Expression</param>
		/// <param name="filter">Filter</param>
		/// <returns>Value of compute</returns>
		public static object Compute(DataTable table, string expression, string filter)
		{
			// Aggregates over no matching rows return DBNull, which is mapped to a boxed int 0.
			object value = table.Compute(expression,filter);
			if (value == System.DBNull.Value)
				value = 0;
			return value;
		}

		/// <summary>
		/// Computes an expression over a datatable as a decimal
		/// </summary>
		/// <param name="table">The datatable</param>
		/// <param name="expression">Expression</param>
		/// <param name="filter">Filter</param>
		/// <returns>Value of compute</returns>
		public static decimal ComputeDecimal(DataTable table, string expression, string filter)
		{
			object value = table.Compute(expression, filter);
			if (value == System.DBNull.Value)
				value = 0m;
			// Convert accepts whatever numeric type Compute returns; for example, Sum over an int
			// column returns Int64.
			return Convert.ToDecimal(value);
		}

		/// <summary>
		/// Computes an expression over a datatable as an int
		/// </summary>
		/// <param name="table">The datatable</param>
		/// <param name="expression">Expression</param>
		/// <param name="filter">Filter</param>
		/// <returns>Value of compute</returns>
		public static int ComputeInt(DataTable table, string expression, string filter)
		{
			object value = table.Compute(expression,filter);
			if (value == System.DBNull.Value)
				value = 0;
			return Convert.ToInt32(value);
		}

		/// <summary>
		/// Computes an expression over a datatable as a double
		/// </summary>
		/// <param name="table">The datatable</param>
		/// <param name="expression">Expression</param>
		/// <param name="filter">Filter</param>
		/// <returns>Value of compute</returns>
		public static double ComputeDouble(DataTable table, string expression, string filter)
		{
			object value = table.Compute(expression, filter);
			if (value == System.DBNull.Value)
				value = 0.0;
			return Convert.ToDouble(value);
		}
	}
}
