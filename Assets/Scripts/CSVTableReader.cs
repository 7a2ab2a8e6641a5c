using System;
using System.Collections.Generic;

// the tables of a data file (a TextAsset under Resources/): one text holds one or more tables.
// A line "[Name]" starts a table, the next line names its columns, each line after it is a row,
// up to the next "[Name]" line. Cells are tab separated; a line starting with '#' is a comment,
// an empty line is skipped.
public class CSVTableReader
{
	private class Table
	{
		public string[] columns;
		public List<string[]> rows = new List<string[]>();
	}

	private Dictionary<string, Table> _tables = new Dictionary<string, Table>();

	public CSVTableReader(string text)
	{
		Table table = null;
		foreach (string line in text.Split('\n')) {
			// This drops the '\r' of CRLF text, so the "]" check and the last cell see bare text.
			string row = line.TrimEnd('\r');
			if (row.Length == 0 || row.StartsWith("#"))
				continue;

			// "[Items]" starts the table "Items". A repeated name replaces the earlier table.
			if (row.StartsWith("[") && row.EndsWith("]")) {
				table = new Table();
				_tables[row.Substring(1, row.Length - 2)] = table;
				continue;
			}
			if (null == table)
				continue;		// 표 이름 앞의 줄

			string[] cells = row.Split('\t');
			// The first line after a header holds the column names.
			if (null == table.columns) {
				table.columns = cells;
				continue;
			}

			// 모자란 칸은 null: 한 행은 열 수만큼의 칸을 가진다
			string[] cols = new string[Math.Max(table.columns.Length, cells.Length)];
			// A row longer than the header keeps its extra cells. With 3 columns, "a\tb" becomes
			// {"a","b",null}, while a 4-cell row stays 4 cells.
			Array.Copy(cells, cols, cells.Length);
			table.rows.Add(cols);
		}
	}

	// the rows of the named table, each as many cells as the table has columns; empty when there is no such table
	public List<string[]> GetTable(string name)
	{
		Table table;
		if (!_tables.TryGetValue(name, out table))
			return new List<string[]>();
		return table.rows;
	}

	// the column names of the named table; empty when there is no such table
	public string[] GetColumns(string name)
	{
		Table table;
		if (!_tables.TryGetValue(name, out table) || null == table.columns)
			return new string[0];
		return table.columns;
	}
}
