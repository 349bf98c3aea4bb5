// Stands in for System.Data.OleDb with the Excel provider (Jet/ACE), which Mono lacks (its OleDb only throws, and the
// System.Data.OleDb package needs Windows' OLE DB providers). The pages that import Excel (impexcel, memberclientimpexcel,
// uploadexcel) open the workbook named by the connection string's Data Source, list its sheets and run
// "select * from [Sheet1$]": only the members they call, reading the workbook (.xls or .xlsx) through NPOI. As the
// provider does, the first row holds the column names unless Extended Properties says HDR=No; unnamed columns are
// F1, F2, ... Compiled into web.dll, these types take precedence over the referenced System.Data's of the same name
// for the pages' `using System.Data.OleDb` (the compiler's CS0436, silenced in Web.csproj).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = Guid.NewGuid();
    }

    public class OleDbConnection : IDisposable
    {
        private readonly DbConnectionStringBuilder settings = new DbConnectionStringBuilder();
        private IWorkbook workbook;

        public OleDbConnection(string connectionString)
        {
            settings.ConnectionString = connectionString;
        }

        public void Open()
        {
            using (FileStream stream = File.OpenRead((string)settings["Data Source"]))
            {
                workbook = WorkbookFactory.Create(stream);
            }
        }

        /// <summary>
        /// 工作表列表：每个工作表一行，TABLE_NAME 为 "表名$"
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables)
            {
                throw new NotSupportedException("Only OleDbSchemaGuid.Tables is supported");
            }
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME");
            for (int i = 0; i < Workbook().NumberOfSheets; i++)
            {
                tables.Rows.Add(workbook.GetSheetName(i) + "$");
            }
            return tables;
        }

        /// <summary>
        /// 执行 select * from [表名$]，把工作表读入 table
        /// </summary>
        internal int Fill(string commandText, DataTable table)
        {
            Match m = Regex.Match(commandText, @"^\s*select\s+\*\s+from\s+\[([^\]]+)\]\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new NotSupportedException("Only \"select * from [Sheet$]\" is supported: " + commandText);
            }
            string name = m.Groups[1].Value.Trim('\'').TrimEnd('$');
            ISheet sheet = Workbook().GetSheet(name);
            if (sheet == null)
            {
                throw new ArgumentException("'" + name + "' is not a valid name: no such sheet in the workbook");
            }
            string extended = settings.ContainsKey("Extended Properties") ? settings["Extended Properties"].ToString() : "";
            bool header = !Regex.IsMatch(extended, @"HDR\s*=\s*No", RegexOptions.IgnoreCase);
            int columns = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                columns = Math.Max(columns, row == null ? 0 : row.LastCellNum);
            }
            int first = sheet.FirstRowNum;
            for (int c = 0; c < columns; c++)
            {
                object title = header ? Value(sheet.GetRow(first), c) : null;
                string columnName = title == null ? "" : title.ToString().Trim();
                if (columnName.Length == 0 || table.Columns.Contains(columnName))
                {
                    columnName = "F" + (c + 1);
                }
                table.Columns.Add(columnName, typeof(object));
            }
            int added = 0;
            for (int r = header ? first + 1 : first; r <= sheet.LastRowNum && columns > 0; r++)
            {
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < columns; c++)
                {
                    dataRow[c] = Value(sheet.GetRow(r), c) ?? DBNull.Value;
                }
                table.Rows.Add(dataRow);
                added++;
            }
            return added;
        }

        private IWorkbook Workbook()
        {
            if (workbook == null)
            {
                throw new InvalidOperationException("The connection is not open");
            }
            return workbook;
        }

        // A cell's value as Excel holds it: number, date, text or true/false; null for an empty or error cell.
        private static object Value(IRow row, int column)
        {
            ICell cell = row == null ? null : row.GetCell(column);
            if (cell == null)
            {
                return null;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        public void Close()
        {
            if (workbook != null)
            {
                workbook.Close();
                workbook = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbCommand : IDisposable
    {
        internal readonly string CommandText;
        internal readonly OleDbConnection Connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            return selectCommand.Connection.Fill(selectCommand.CommandText, dataTable);
        }

        public void Dispose()
        {
        }
    }
}
