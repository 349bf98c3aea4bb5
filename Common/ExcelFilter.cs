/*
 * Reads Excel workbooks from a file path, each operation in an .xls form built on NPOI's
 * HSSFWorkbook and an .xlsx form built on EPPlus's ExcelPackage. Each method opens its own
 * read-only FileStream, builds its result in memory and returns it, so the methods share no state
 * and can be called in any order. Results are a comma-joined string of cells, a list of sheet
 * names, one row's cells, a DataTable of the first sheet, or dictionaries mapping a 0-based column
 * position to cell text. NPOI counts rows and cells from 0 and EPPlus from 1, which explains the
 * +1 and -1 adjustments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;

using NPOI.HSSF.UserModel;

using OfficeOpenXml;

namespace Common
{
    public class ExcelFilter
    {
        /// <summary>
        /// 读取2003格式
        /// </summary>
        public static string Load2003(string filePath)
        {
            // Walks every sheet, row and cell in order and appends each non-null cell's text
            // followed by a comma; rows and sheets get no separator of their own, so cells "a" and
            // "O'Neil" in one row and "b" in the next give "a,ONeil,b,".
            StringBuilder sb = new StringBuilder("");
            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);


                for (int k = 0; k < wk.NumberOfSheets; k++)
                {
                    NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(k);
                    if (sheet != null)
                    {
                        // LastRowNum is the index of the last row, so <= includes it; rows never
                        // written come back null from GetRow and are skipped.
                        for (int i = 0; i <= sheet.LastRowNum; i++)
                        {
                            NPOI.SS.UserModel.IRow row = sheet.GetRow(i);
                            if (row != null)
                            {
                                // LastCellNum is one past the last cell index, so the final pass
                                // finds no cell and the null check skips it; gaps inside the row
                                // are skipped the same way, leaving no empty slot between commas.
                                for (int j = 0; j <= row.LastCellNum; j++)
                                {
                                    NPOI.SS.UserModel.ICell cell = row.GetCell(j);
                                    if (cell != null)
                                    {
                                        // Only single quotes are removed; a comma inside a cell
                                        // passes through, so a cell reading "1,2" looks the same
                                        // in the output as two cells.
                                        sb.Append(cell.ToString().Replace("'", "")).Append(",");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sb.ToString();

        }

        /// <summary>
        /// 读取2007格式
        /// </summary>
        public static string Load2007(string filePath)
        {
            // Builds the same kind of string as Load2003 for .xlsx; a sheet with no used cells has
            // a null Dimension and adds nothing.
            StringBuilder sb = new StringBuilder("");
            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    OfficeOpenXml.ExcelWorkbook xlBook = xls.Workbook;
                    // Worksheets is indexed from 1 here, so the 0-based counter k is shifted by
                    // one when indexing; Count is read once before the loop.
                    for (int k = 0, Count = xlBook.Worksheets.Count; k < Count; k++)
                    {
                        OfficeOpenXml.ExcelWorksheet sheet = xlBook.Worksheets[k + 1];
                        if (sheet != null)
                        {
                            OfficeOpenXml.ExcelAddressBase dim = sheet.Dimension;
                            if (dim != null)
                            {
                                for (int i = 0; i <= dim.End.Row; i++)
                                {
                                    for (int j = 0; j <= dim.End.Column; j++)
                                    {
                                        // GetValue takes a 1-based row and column, so i + 1 and j
                                        // + 1 turn the 0-based counters into sheet coordinates
                                        // starting at A1.
                                        object o = sheet.GetValue(i + 1, j + 1);
                                        if (o != null)
                                        {
                                            sb.Append(o.ToString().Replace("'", "")).Append(",");
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return sb.ToString();
        }

        public static List<string> LoadSheet2003(string filePath)
        {
            // Collects sheet names in workbook order; a workbook with one sheet named Data gives a
            // one-element list.
            List<string> list = new List<string>();
            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);
                for (int k = 0; k < wk.NumberOfSheets; k++)
                {
                    NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(k);
                    if (sheet != null)
                    {
                        list.Add(sheet.SheetName);
                    }
                }
            }

            return list;
        }


        public static List<string> LoadSheet2007(string filePath)
        {
            // Returns worksheet names in workbook order, using the same 1-based Worksheets
            // indexing as Load2007.
            List<string> list = new List<string>();

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    OfficeOpenXml.ExcelWorkbook xlBook = xls.Workbook;
                    for (int k = 0, Count = xlBook.Worksheets.Count; k < Count; k++)
                    {
                        OfficeOpenXml.ExcelWorksheet sheet = xlBook.Worksheets[k + 1];
                        if (sheet != null)
                        {
                            list.Add(sheet.Name);
                        }
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Excel 2003中指定行数据
        /// </summary>
        public static List<string> LoadSheetRowInfo2003(string filePath, int rownum)
        {
            // Only the first sheet is read; rownum is NPOI's 0-based row index, so 0 is the top
            // row, and a row that does not exist gives an empty list.
            List<string> list = new List<string>();

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);

                NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(0);
                if (sheet != null)
                {
                    NPOI.SS.UserModel.IRow row = sheet.GetRow(rownum);
                    if (row != null)
                    {
                        // Missing cells are left out rather than added as empty strings, so list
                        // positions need not match column positions: cells in A and C give a
                        // two-element list.
                        for (int i = 0; i <= row.LastCellNum; i++)
                        {
                            NPOI.SS.UserModel.ICell cell = row.GetCell(i);
                            if (cell != null)
                            {
                                list.Add(cell.ToString());
                            }
                        }
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Excel 2007中指定行数据
        /// </summary>
        public static List<string> LoadSheetRowInfo2007(string filePath, int rownum)
        {
            // rownum goes straight to GetValue, which counts from 1, so here 1 is the top row,
            // unlike LoadSheetRowInfo2003 where the top row is 0.
            List<string> list = new List<string>();

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    OfficeOpenXml.ExcelWorksheet sheet = xls.Workbook.Worksheets[1];
                    if (sheet != null)
                    {
                        OfficeOpenXml.ExcelAddressBase dim = sheet.Dimension;
                        if (dim != null)
                        {
                            // Scans every column up to the sheet's used width; null values are
                            // left out, so a row with values only in A and C yields two entries.
                            for (int i = 0; i <= dim.End.Column; i++)
                            {
                                object o = sheet.GetValue(rownum, i + 1);
                                if (o != null)
                                {
                                    list.Add(o.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Excel 2003获取DataTable
        /// </summary>
        public static DataTable LoadSheetToDataTable2003(string filePath)
        {
            // Builds a DataTable from the first sheet: row 0 supplies the column names and each
            // row's cells are then copied by cell index.
            DataTable dt = new DataTable();

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);

                NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(0);
                if (sheet != null)
                {
                    // Row 0 must exist, since its LastCellNum is read without a null check;
                    // cellCount is one past the last header cell index, so j < cellCount covers
                    // every header cell.
                    NPOI.SS.UserModel.IRow headerRow = sheet.GetRow(0);
                    int cellCount = headerRow.LastCellNum;
                    int rowCount = sheet.LastRowNum;

                    for (int j = 0; j < cellCount; j++)
                    {
                        //这行必须要有，否则读取DataTable第j列时会抛错 "Header cell must be string type"
                        headerRow.GetCell(j, NPOI.SS.UserModel.MissingCellPolicy.CREATE_NULL_AS_BLANK).SetCellType(NPOI.SS.UserModel.CellType.String);
                        // The SetCellType call above changes only the in-memory workbook, never
                        // the file; DataColumnCollection.Add throws if two headers have the same
                        // text, and an empty header gets a default name such as Column1.
                        DataColumn column = new DataColumn(headerRow.GetCell(j).StringCellValue);
                        dt.Columns.Add(column);
                    }

                    // The loop starts at FirstRowNum, which includes the header row, so the header
                    // text also becomes the first data row; a missing row still adds an empty
                    // DataRow, so the table holds LastRowNum - FirstRowNum + 1 rows.
                    for (int i = (sheet.FirstRowNum); i <= rowCount; i++)
                    {
                        NPOI.SS.UserModel.IRow row = sheet.GetRow(i);
                        DataRow dataRow = dt.NewRow();
                        if (row != null)
                        {
                            // Cell index j is used directly as the table column index, so each
                            // value lines up with the header cell of the same index.
                            for (int j = row.FirstCellNum; j < row.LastCellNum; j++)
                            {
                                if (row.GetCell(j) != null)
                                    dataRow[j] = row.GetCell(j);
                            }
                        }

                        dt.Rows.Add(dataRow);
                    }
                }
            }

            return dt;
        }



        /// <summary>
        /// Excel 2007获取DataTable
        /// </summary>
        public static DataTable LoadSheetToDataTable2007(string filePath)
        {
            // Builds a DataTable from the first worksheet: row 1 gives the column names, then rows
            // 1 through the last used row are copied, so the header row also appears as the first
            // data row.
            DataTable dt = new DataTable();

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    // Worksheets[1] is the first worksheet under the 1-based indexing used
                    // throughout.
                    OfficeOpenXml.ExcelWorksheet sheet = xls.Workbook.Worksheets[1];

                    if (sheet != null)
                    {
                        OfficeOpenXml.ExcelAddressBase dim = sheet.Dimension;
                        if (dim != null)
                        {
                            //获取总列数
                            int colCount = dim.End.Column;
                            //获取总行数
                            int rowCount = dim.End.Row;

                            for (int j = 1; j <= colCount; j++)
                            {
                                // Convert.ToString turns a null header value into an empty string,
                                // which gets a default column name when added.
                                dt.Columns.Add(new DataColumn(Convert.ToString(((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[1, j])).Value)));
                            }

                            for (int i = 1; i <= rowCount; i++)
                            {
                                DataRow dr = dt.NewRow();
                                for (ushort j = 1; j <= colCount; j++)
                                {
                                    // Table columns are 0-based and sheet columns 1-based, hence j
                                    // - 1; a sheet three columns wide fills dr[0] to dr[2] from
                                    // columns A to C.
                                    dr[j - 1] = ((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[i, j])).Value;
                                }
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
            }

            return dt;
        }



        public static List<Dictionary<int, string>> LoadSheetToExcelDataTableListDic(string filePath, string _fileExt)
        {
            // Chooses the reader by exact, case-sensitive extension: .xls goes to the NPOI version
            // and .xlsx to EPPlus, while anything else, including ".XLS", returns the empty list
            // created here.
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            if (_fileExt == ".xls")//2003
            {

                list = LoadSheetToExcelDataTableListDic2003(filePath);
                
            }
            else if (_fileExt == ".xlsx")
            {
                list = LoadSheetToExcelDataTableListDic2007(filePath);
            }

            return list;
        }


        /// <summary>
        /// Excel 2003获取DataTable
        /// </summary>
        public static List<Dictionary<int, string>> LoadSheetToExcelDataTableListDic2003(string filePath)
        {
            // Returns the first sheet as a list whose first dictionary holds the header texts and
            // each later dictionary one data row, keyed by position from 0.
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            int columnIndex = 0;

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);

                NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(0);
                if (sheet != null)
                {
                    NPOI.SS.UserModel.IRow headerRow = sheet.GetRow(0);
                    int cellCount = headerRow.LastCellNum;
                    int rowCount = sheet.LastRowNum;
                    dic = new Dictionary<int, string>();
                    columnIndex = 0;
                    // Header keys count from 0 at the header's first cell, so a header starting in
                    // column B stores B's text under key 0.
                    for (int j = headerRow.FirstCellNum; j < cellCount; j++)
                    {
                        //这行必须要有，否则读取DataTable第j列时会抛错 "Header cell must be string type" 
                        headerRow.GetCell(j, NPOI.SS.UserModel.MissingCellPolicy.CREATE_NULL_AS_BLANK).SetCellType(NPOI.SS.UserModel.CellType.String);
                        dic[columnIndex] = headerRow.GetCell(j).StringCellValue;
                        columnIndex++;
                    }

                    list.Add(dic);

                    // Data starts one row below FirstRowNum; rows that do not exist are skipped
                    // entirely, so list positions do not track sheet row numbers.
                    for (int i = (sheet.FirstRowNum + 1); i <= rowCount; i++)
                    {
                        dic = new Dictionary<int, string>();
                        NPOI.SS.UserModel.IRow row = sheet.GetRow(i);
                        if (row != null)
                        {
                            dic = new Dictionary<int, string>();
                            columnIndex = 0;
                            // Keys restart at 0 from this row's own first cell, so a row whose
                            // first cell is in column C stores C's text under key 0; gaps inside
                            // the row become empty strings, keeping the keys contiguous.
                            for (int j = row.FirstCellNum; j < row.LastCellNum; j++)
                            {
                                if (row.GetCell(j) != null)
                                {
                                    // ToString gives NPOI's text form of the cell, and Trim
                                    // removes surrounding white space.
                                    dic[columnIndex] = row.GetCell(j).ToString().Trim();
                                }
                                else 
                                {
                                    dic[columnIndex] = "";
                                }
                                columnIndex++;

                                
                            }

                            list.Add(dic);
                        }


                        
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Excel 2007获取DataTable
        /// </summary>
        public static List<Dictionary<int, string>> LoadSheetToExcelDataTableListDic2007(string filePath)
        {
            // Same shape as the 2003 version: a header dictionary first, then one dictionary per
            // row, each value trimmed text or an empty string.
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            int columnIndex = 0;

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    OfficeOpenXml.ExcelWorksheet sheet = xls.Workbook.Worksheets[1];

                    if (sheet != null)
                    {
                        OfficeOpenXml.ExcelAddressBase dim = sheet.Dimension;
                        // A sheet with no used cells has no Dimension, so the method returns an
                        // empty list with no header dictionary.
                        if (dim != null)
                        {
                            //获取总列数
                            int colCount = dim.End.Column;
                            //获取总行数
                            int rowCount = dim.End.Row;
                            dic = new Dictionary<int, string>();
                            columnIndex = 0;
                            object cellStr;
                            // Header keys 0 to colCount - 1 map to columns A onward; a null header
                            // cell becomes an empty string so every key is present.
                            for (int j = 1; j <= colCount; j++)
                            {
                                cellStr = ((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[1, j])).Value;
                                if (cellStr != null)
                                    dic[columnIndex] = cellStr.ToString().Trim();
                                else 
                                    dic[columnIndex] = "";
                                columnIndex++;
                            }
                            list.Add(dic);

                            // Data rows start at 2, just below the header; every row up to the
                            // last used one is emitted with all colCount keys, so a blank row
                            // yields a dictionary of empty strings rather than being skipped.
                            for (int i = 2; i <= rowCount; i++)
                            {
                                dic = new Dictionary<int, string>();
                                columnIndex = 0;
                               
                                for (ushort j = 1; j <= colCount; j++)
                                {
                                    cellStr = ((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[i, j])).Value;
                                    if (cellStr != null)
                                        dic[columnIndex] = cellStr.ToString().Trim();
                                    else
                                        dic[columnIndex] = "";
                                    columnIndex++;
                                }
                                list.Add(dic);
                            }
                        }
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Same extension dispatch as LoadSheetToExcelDataTableListDic, routed to the Two readers,
        /// with the same empty result for an unmatched extension.
        /// </summary>
        public static List<Dictionary<int, string>> LoadSheetToExcelDataToListDicTwo(string filePath, string _fileExt)
        {
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            if (_fileExt == ".xls")//2003
            {

                list = LoadSheetToExcelDataToListDicTwo2003(filePath);

            }
            else if (_fileExt == ".xlsx")
            {
                list = LoadSheetToExcelDataToListDicTwo2007(filePath);
            }

            return list;
        }


        /// <summary>
        /// Excel 2003获取DataTable
        /// </summary>
        public static List<Dictionary<int, string>> LoadSheetToExcelDataToListDicTwo2003(string filePath)
        {
            // Unlike LoadSheetToExcelDataTableListDic2003, no separate header dictionary is built:
            // every existing row from FirstRowNum on, header included, becomes one dictionary, so
            // the header text ends up as the first element.
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            int columnIndex = 0;

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                HSSFWorkbook wk = new HSSFWorkbook(stream);

                NPOI.SS.UserModel.ISheet sheet = wk.GetSheetAt(0);
                if (sheet != null)
                {
                    NPOI.SS.UserModel.IRow headerRow = sheet.GetRow(0);
                    int cellCount = headerRow.LastCellNum;
                    // rowCount is the last row index, and the loop below includes it.
                    int rowCount = sheet.LastRowNum;

                    for (int i = (sheet.FirstRowNum); i <= rowCount; i++)
                    {
                        dic = new Dictionary<int, string>();
                        NPOI.SS.UserModel.IRow row = sheet.GetRow(i);
                        if (row != null)
                        {
                            dic = new Dictionary<int, string>();
                            columnIndex = 0;
                            // Keys restart at 0 from each row's first cell, and gaps inside the
                            // row become empty strings, as in
                            // LoadSheetToExcelDataTableListDic2003.
                            for (int j = row.FirstCellNum; j < row.LastCellNum; j++)
                            {
                                if (row.GetCell(j) != null)
                                {
                                    dic[columnIndex] = row.GetCell(j).ToString().Trim(); 
                                }
                                else
                                {
                                    dic[columnIndex] = "";
                                }
                                columnIndex++;


                            }

                            list.Add(dic);
                        }



                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Excel 2007获取DataTable
        /// </summary>
        public static List<Dictionary<int, string>> LoadSheetToExcelDataToListDicTwo2007(string filePath)
        {
            // Produces the same output as LoadSheetToExcelDataTableListDic2007: the row 1 header
            // dictionary, then one dictionary per row from 2 to the last used row.
            List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            int columnIndex = 0;

            using (FileStream stream = System.IO.File.OpenRead(filePath))
            {
                ExcelPackage xls = new ExcelPackage(stream);
                if (xls != null)
                {
                    OfficeOpenXml.ExcelWorksheet sheet = xls.Workbook.Worksheets[1];

                    if (sheet != null)
                    {
                        OfficeOpenXml.ExcelAddressBase dim = sheet.Dimension;
                        if (dim != null)
                        {
                            //获取总列数
                            int colCount = dim.End.Column;
                            //获取总行数
                            int rowCount = dim.End.Row;
                            dic = new Dictionary<int, string>();
                            columnIndex = 0;
                            object cellStr;
                            for (int j = 1; j <= colCount; j++)
                            {
                                cellStr = ((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[1, j])).Value;
                                if (cellStr != null)
                                    dic[columnIndex] = cellStr.ToString().Trim();
                                else
                                    dic[columnIndex] = "";
                                columnIndex++;
                            }
                            list.Add(dic);

                            // Blank rows within the used range still produce a dictionary of empty
                            // strings, so list index k holds sheet row k + 1.
                            for (int i = 2; i <= rowCount; i++)
                            {
                                dic = new Dictionary<int, string>();
                                columnIndex = 0;

                                for (ushort j = 1; j <= colCount; j++)
                                {
                                    cellStr = ((OfficeOpenXml.ExcelRangeBase)(sheet.Cells[i, j])).Value;
                                    if (cellStr != null)
                                        dic[columnIndex] = cellStr.ToString().Trim();
                                    else
                                        dic[columnIndex] = "";
                                    columnIndex++;
                                }
                                list.Add(dic);
                            }
                        }
                    }
                }
            }

            return list;
        }
    }
}
