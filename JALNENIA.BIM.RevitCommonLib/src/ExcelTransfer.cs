using System;
using System.Linq;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using System.IO;
using NPOI;
using NPOI.HPSF;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using System.Drawing;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace JALNENIA.BIM.RevitCommonLib
{
    #region 样式信息
    /// <summary>
    /// Holds one exported cell's style. The defaults are no fill, left and top alignment, no
    /// borders and colour index 0.
    /// </summary>
    public class StyleInFo
    {
        #region 变量
        private Int16 _FillForegroundColor = 0;
        public Int16 FillForegroundColor
        {
            get { return _FillForegroundColor; }
            set { _FillForegroundColor = value; }
        }
        private NPOI.SS.UserModel.FillPattern _FillPattern = FillPattern.NoFill;
        public NPOI.SS.UserModel.FillPattern FillPattern
        {
            get { return _FillPattern; }
            set { _FillPattern = value; }
        }
        private NPOI.SS.UserModel.HorizontalAlignment _Alignment = HorizontalAlignment.Left;
        public NPOI.SS.UserModel.HorizontalAlignment Alignment
        {
            get { return _Alignment; }
            set { _Alignment = value; }
        }
        private NPOI.SS.UserModel.VerticalAlignment _VerAignment = VerticalAlignment.Top;
        public NPOI.SS.UserModel.VerticalAlignment VerAignment
        {
            get { return _VerAignment; }
            set { _VerAignment = value; }
        }
        private bool _WrapText = false;
        public bool WrapText
        {
            get { return _WrapText; }
            set { _WrapText = value; }
        }
        private NPOI.SS.UserModel.BorderStyle _BorderTop = BorderStyle.None;
        public NPOI.SS.UserModel.BorderStyle BorderTop
        {
            get { return _BorderTop; }
            set { _BorderTop = value; }
        }
        private Int16 _TopBorderColor = 0;
        public Int16 TopBorderColor
        {
            get { return _TopBorderColor; }
            set { _TopBorderColor = value; }
        }
        private NPOI.SS.UserModel.BorderStyle _BorderRight = BorderStyle.None;
        public NPOI.SS.UserModel.BorderStyle BorderRight
        {
            get { return _BorderRight; }
            set { _BorderRight = value; }
        }
        private Int16 _RightBorderColor = 0;
        public Int16 RightBorderColor
        {
            get { return _RightBorderColor; }
            set { _RightBorderColor = value; }
        }
        private NPOI.SS.UserModel.BorderStyle _BorderBottom = BorderStyle.None;
        public NPOI.SS.UserModel.BorderStyle BorderBottom
        {
            get { return _BorderBottom; }
            set { _BorderBottom = value; }
        }
        private Int16 _BottomBorderColor = 0;
        public Int16 BottomBorderColor
        {
            get { return _BottomBorderColor; }
            set { _BottomBorderColor = value; }
        }
        private NPOI.SS.UserModel.BorderStyle _BorderLeft = BorderStyle.None;
        public NPOI.SS.UserModel.BorderStyle BorderLeft
        {
            get { return _BorderLeft; }
            set { _BorderLeft = value; }
        }
        private Int16 _LeftBorderColor = 0;
        public Int16 LeftBorderColor
        {
            get { return _LeftBorderColor; }
            set { _LeftBorderColor = value; }
        }
        private NPOI.SS.UserModel.BorderDiagonal _BorderDiagonal = BorderDiagonal.None;
        public NPOI.SS.UserModel.BorderDiagonal BorderDiagonal
        {
            get { return _BorderDiagonal; }
            set { _BorderDiagonal = value; }
        }
        private NPOI.SS.UserModel.BorderStyle _BorderDiagonalLineStyle = BorderStyle.None;
        public NPOI.SS.UserModel.BorderStyle BorderDiagonalLineStyle
        {
            get { return _BorderDiagonalLineStyle; }
            set { _BorderDiagonalLineStyle = value; }
        }
        private Int16 _BorderDiagonalColor = 0;
        public Int16 BorderDiagonalColor
        {
            get { return _BorderDiagonalColor; }
            set { _BorderDiagonalColor = value; }
        }
        private FontInfo _FontInfo = new FontInfo();
        public FontInfo FontInfo
        {
            get { return _FontInfo; }
            set { _FontInfo = value; }
        }

        /// <summary>
        /// Two instances are equal only if they have the same runtime type and every style field,
        /// plus FontInfo, matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            if ((FillForegroundColor == ((StyleInFo)obj).FillForegroundColor) && (FillPattern == ((StyleInFo)obj).FillPattern) &&
                (Alignment == ((StyleInFo)obj).Alignment) && (VerAignment == ((StyleInFo)obj).VerAignment) &&
                (WrapText == ((StyleInFo)obj).WrapText) && (BorderTop == ((StyleInFo)obj).BorderTop) &&
                (TopBorderColor == ((StyleInFo)obj).TopBorderColor) && (BorderRight == ((StyleInFo)obj).BorderRight) &&
                (RightBorderColor == ((StyleInFo)obj).RightBorderColor) && (BorderBottom == ((StyleInFo)obj).BorderBottom) &&
                (BottomBorderColor == ((StyleInFo)obj).BottomBorderColor) && (BorderLeft == ((StyleInFo)obj).BorderLeft) &&
                (LeftBorderColor == ((StyleInFo)obj).LeftBorderColor) && (BorderDiagonal == ((StyleInFo)obj).BorderDiagonal) &&
                (BorderDiagonalLineStyle == ((StyleInFo)obj).BorderDiagonalLineStyle) && (BorderDiagonalColor == ((StyleInFo)obj).BorderDiagonalColor)
                && (FontInfo.Equals(((StyleInFo)obj).FontInfo)))
                return true;
            else
                return false;
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        #endregion
    }
    #endregion
    public class ReoGridExcel
    {
        #region 变量
        private string _strError;
        public string LastError { get { return _strError; } }
        /// <summary>
        /// Set by each import or export call and read by the colour helpers, so one instance should
        /// not run two transfers at the same time.
        /// </summary>
        private Boolean _IsXlsFormat;
        /// <summary>
        /// The default palette, which xlsx indexed colours use; made once.
        /// </summary>
        private static readonly NPOI.HSSF.UserModel.HSSFPalette DefaultPalette = new NPOI.HSSF.UserModel.HSSFWorkbook().GetCustomPalette();
        #endregion
        public ReoGridExcel() { }
        #region 导出
        /// <summary>
        /// Writes every worksheet of grid to strExcelPath. LastError is cleared first. On any
        /// exception the method returns false and leaves the message in LastError.
        /// </summary>
        public bool ReoGrid2Excel(ReoGridControl grid, string strExcelPath)
        {
            _strError = string.Empty;
            #region Write to Excel
            NPOI.SS.UserModel.IWorkbook hssfworkbook = null;
            System.IO.FileStream fs = null;
            try
            {
                #region Create Workbook
                // Only a name ending in ".xlsx", in any letter case, gives an XSSF workbook; every
                // other extension is written in the binary xls format. _IsXlsFormat must be set
                // before any colour conversion, because both colour helpers read it.
                if (strExcelPath.ToLower().EndsWith(".xlsx"))
                {
                    hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                    _IsXlsFormat = false;
                }
                else
                {
                    hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                    _IsXlsFormat = true;
                }
                if (hssfworkbook == null) throw new Exception("创建workbook异常!");
                // Only the HSSF workbook has these summary properties, so they are set through the
                // cast.
                if (_IsXlsFormat)
                {
                    // 添加一个DocumentSummaryInformation实例
                    ((NPOI.HSSF.UserModel.HSSFWorkbook)hssfworkbook).DocumentSummaryInformation = PropertySetFactory.CreateDocumentSummaryInformation();
                    // 添加一个 SummaryInformation实例
                    ((NPOI.HSSF.UserModel.HSSFWorkbook)hssfworkbook).SummaryInformation = PropertySetFactory.CreateSummaryInformation();
                }
                #endregion
                #region Output the worksheet, if it contains
                int sheetIndex = 0;
                Worksheet currentSheet = grid.CurrentWorksheet;
                // Cells of equal style share one workbook style, as an xls workbook holds only about 4000.
                var styles = new System.Collections.Generic.List<Tuple<StyleInFo, NPOI.SS.UserModel.ICellStyle>>();
                foreach (Worksheet sheet in grid.Worksheets)
                {
                    // GetReoGridCellStyle reads grid.CurrentWorksheet, so the sheet being exported
                    // has to be made current first. The sheet that was current before is put back
                    // after the loop.
                    grid.CurrentWorksheet = sheet;
                    #region Create worksheet
                    NPOI.SS.UserModel.ISheet newSheet = hssfworkbook.CreateSheet(sheet.Name);
                    for (int colIndex = 0; colIndex <= sheet.MaxContentCol; colIndex++)
                    {
                        // ReoGrid column widths are in pixels and NPOI widths are in 1/256 of a
                        // character, so 36.56 units stand for one pixel. A 100-pixel column
                        // becomes 3656.
                        newSheet.SetColumnWidth(colIndex, (int)(36.56 * sheet.GetColumnWidth(colIndex)));
                    }
                    #endregion
                    #region For each cell output to worksheet
                    for (int rowIndex = 0; rowIndex <= sheet.MaxContentRow; rowIndex++)
                    {
                        NPOI.SS.UserModel.IRow curExcelRow = newSheet.CreateRow(rowIndex);
                        // Row heights are written in twips (1/20 point), so a height of 20 becomes
                        // 400. The Int16 cast only holds heights up to 1638.
                        curExcelRow.Height = (Int16)(sheet.GetRowHeight(rowIndex) * 20);
                        for (int colIndex = 0; colIndex <= sheet.MaxContentCol; colIndex++)
                        {
                            Cell cell = sheet.Cells[rowIndex, colIndex];
                            if (rowIndex == 0)
                                #region For the first row output colwidth
                                newSheet.SetColumnWidth(colIndex, (int)(36.56 * sheet.GetColumnWidth(colIndex)));
                            #endregion
                            #region Output the cell content
                            NPOI.SS.UserModel.ICell newCell = curExcelRow.CreateCell(colIndex);
                            // The merged region starts at this cell. A span of 2 rows and 3
                            // columns at (4, 1) covers rows 4-5 and columns 1-3.
                            if (cell.Colspan > 1 || cell.Rowspan > 1)
                            {
                                NPOI.SS.Util.CellRangeAddress mergedCells = new CellRangeAddress(rowIndex, rowIndex + cell.Rowspan - 1, colIndex, colIndex + cell.Colspan - 1);
                                newSheet.AddMergedRegion(mergedCells);
                            }
                            // Cells without data get neither a value nor a style, so borders or
                            // fills on empty cells are not exported.
                            if (cell.Data != null)
                            {
                                    #region Output cell style
                                    StyleInFo si = GetReoGridCellStyle(rowIndex, colIndex, grid, hssfworkbook);
                                    if (si != null)
                                    {
                                        Tuple<StyleInFo, NPOI.SS.UserModel.ICellStyle> style = styles.Find(s => s.Item1.Equals(si));
                                        if (style == null) styles.Add(style = Tuple.Create(si, CreateExcelStyle(si, hssfworkbook)));
                                        newCell.CellStyle = style.Item2;
                                    }
                                    #endregion
                                    object v = cell.Data;
                                    // The value type decides the Excel cell type. Booleans stay
                                    // boolean and dates are written as their displayed text.
                                    // Anything whose text parses as a decimal under the current
                                    // culture becomes numeric, so the text "007" is written as 7.
                                    // Everything else is written as a string.
                                    if (v is Boolean)
                                    {
                                        newCell.SetCellType(CellType.Boolean);
                                        newCell.SetCellValue((Boolean)v);
                                    }
                                    else if (v is DateTime)
                                    {
                                        newCell.SetCellType(CellType.String);
                                        newCell.SetCellValue(cell.DisplayText);
                                    }
                                    else if (decimal.TryParse(v + "", out decimal decimalValue))
                                    {
                                        newCell.SetCellType(CellType.Numeric);
                                        newCell.SetCellValue((double)decimalValue);
                                    }
                                    else
                                    {
                                        newCell.SetCellType(CellType.String);
                                        newCell.SetCellValue(v.ToString());
                                    }
                                }
                            #endregion
                        }//for__end
                    }//for___end
                    #endregion
                    sheetIndex++;
                }
                grid.CurrentWorksheet = currentSheet;
                #endregion
                #region Output to file
                // The file is opened only after the whole workbook has been built, so an exception
                // while building leaves an existing file as it was. FileMode.Create overwrites an
                // existing file.
                fs = new System.IO.FileStream(strExcelPath, System.IO.FileMode.Create);
                hssfworkbook.Write(fs);
                #endregion
            }
            catch (Exception ex)
            {
                _strError = ex.Message;
                return false;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
            #endregion
            return true;
        }
        #endregion
        #region 导入
        /// <summary>
        /// Loads the file into grid through ReoGrid's own loader, then reopens it with NPOI to copy
        /// row heights, column widths, styles, merges and values. Errors are reported through the
        /// return value and LastError, as in the export.
        /// </summary>
        public bool Excel2ReoGrid(string strExcelPath, ReoGridControl grid)
        {
            _strError = string.Empty;
            #region Read Data
            NPOI.SS.UserModel.IWorkbook hssfworkbook = null;
            FileStream file = null;
            try
            {
                #region Load workbook into ReoGrid
                grid.Load(strExcelPath);
                #endregion
                #region Repair display and styles
                if (strExcelPath.ToLower().EndsWith(".xlsx"))
                    _IsXlsFormat = false;
                else
                    _IsXlsFormat = true;
                if (_IsXlsFormat)
                {
                    // The NPOI workbook class must match the format chosen from the extension
                    // above. The stream stays open until the finally block.
                    file = new FileStream(strExcelPath, FileMode.Open, FileAccess.Read);
                    hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook(file);
                }
                else
                {
                    file = new FileStream(strExcelPath, FileMode.Open, FileAccess.Read);
                    hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(file);
                }
                int sheetindex = 0;
                Worksheet currentSheet = grid.CurrentWorksheet;
                foreach (Worksheet sheet in grid.Worksheets)
                {
                    grid.CurrentWorksheet = sheet;
                    // Grid sheets and workbook sheets are paired by position, so the grid has to
                    // hold its sheets in workbook order.
                    NPOI.SS.UserModel.ISheet sheet1 = hssfworkbook.GetSheetAt(sheetindex);
                    // Only rows up to the last row ReoGrid already reports content for are
                    // repaired, even when the file holds more rows.
                    int rows = Math.Min(sheet1.LastRowNum, sheet.MaxContentRow);
                    for (int rowindex = 0; rowindex <= rows; rowindex++)
                    {
                        NPOI.SS.UserModel.IRow curExcelRow = sheet1.GetRow(rowindex);
                        // Rows missing from the file keep whatever ReoGrid loaded for them.
                        if (curExcelRow == null) continue;
                        if (sheet.RowCount <= rowindex) sheet.SetRows(rowindex + 1);
                        // Twips are turned back into ReoGrid height by integer division, so 400
                        // and 410 both become 20.
                        sheet.SetRowsHeight(rowindex, 1, (ushort)(curExcelRow.Height / 20));
                        // LastCellNum is one past the last cell index, and -1 for a row with no
                        // cells, which the next line skips. The loops below run up to and
                        // including this value.
                        int columns = curExcelRow.LastCellNum;
                        if (columns < 0) continue;
                        // Keeps four spare columns beyond the row's cells.
                        if (sheet.ColumnCount < columns + 4) sheet.SetCols(columns + 4);
                        for (int colindex = 0; colindex <= columns; colindex++)
                        {
                            // A cell missing from the row throws inside this try. It keeps the
                            // style ReoGrid loaded, and the loop moves on.
                            try
                            {
                                // Column widths are copied only while row 0 is read, so if row 0
                                // is absent from the file the continue above skips them all. A
                                // width of 3656 comes back as 3656 / 36.56 + 1 = 101 pixels.
                                if (rowindex == 0)
                                    //For the first row output colwidth.
                                    sheet.SetColumnsWidth(colindex, 1, (ushort)((int)(sheet1.GetColumnWidth(colindex) / 36.56) + 1));
                                //Output cell Style
                                Excel2ReoGridStyle(rowindex, colindex, grid, curExcelRow.GetCell(colindex).CellStyle, hssfworkbook);
                            }
                            catch (Exception e)
                            {

                            }
                        }
                        for (int colindex = 0; colindex <= columns; colindex++)
                        {
                            NPOI.SS.UserModel.ICell newCell = curExcelRow.GetCell(colindex);
                            if (newCell != null)
                            {
                                // Only the region whose first row and column equal this cell is
                                // merged, so each region is applied once, from its top-left cell.
                                if (newCell.IsMergedCell)
                                {
                                    #region 合并单元格
                                    for (int regionIndex = 0; regionIndex < sheet1.NumMergedRegions; regionIndex++)
                                    {
                                        NPOI.SS.Util.CellRangeAddress mergedCells = sheet1.GetMergedRegion(regionIndex);
                                        if (mergedCells.FirstRow == rowindex && mergedCells.FirstColumn == colindex)
                                        {
                                            sheet.MergeRange(mergedCells.FirstRow, mergedCells.FirstColumn,
                                                mergedCells.LastRow - mergedCells.FirstRow + 1,
                                                mergedCells.LastColumn - mergedCells.FirstColumn + 1);
                                        }
                                    }
                                    #endregion
                                }
                                #region 单元格数据
                                {
                                    Cell cell = sheet.Cells[rowindex, colindex];
                                    // Date-formatted numbers become the text Excel would display
                                    // instead of the stored serial number. Every other cell uses
                                    // NPOI's own text form.
                                    cell.Data = newCell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(newCell)
                                                ? new DataFormatter().FormatCellValue(newCell)
                                                : newCell.ToString();
                                    // Marking the cell as text stops ReoGrid from treating the
                                    // copied string as a number or a date.
                                    cell.DataFormat = CellDataFormatFlag.Text;
                                }
                                #endregion
                            }
                        }
                    }
                    sheetindex++;
                }
                grid.CurrentWorksheet = currentSheet;
                #endregion
            }
            catch (Exception ex)
            {
                _strError = ex.Message;
                return false;
            }
            finally
            {
                if (file != null)
                    file.Close();
            }
            #endregion
            return true;
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// Get Style from ReoGrid
        /// </summary>
        /// <param name="rowIndex">Row index</param>
        /// <param name="colIndex">Column index</param>
        /// <param name="grid">ReoGrid Control</param>
        /// <returns>StyleInFo Object or null</returns>
        private StyleInFo GetReoGridCellStyle(int rowIndex, int colIndex, ReoGridControl grid, NPOI.SS.UserModel.IWorkbook hssfworkbook)
        {
            StyleInFo si = null;
            try
            {
                // Reads from the current worksheet rather than from a sheet argument, so the
                // caller must make the target sheet current. Any exception gives null, and the
                // cell is then exported without a style.
                Cell cell = grid.CurrentWorksheet.Cells[rowIndex, colIndex];

                si = new StyleInFo();
                si.BorderTop = ReoGrid2ExcelBorder(cell.Border.Top.Style);
                si.TopBorderColor = RGBColor2ExcelColor(cell.Border.Top.Color, hssfworkbook);
                si.BorderRight = ReoGrid2ExcelBorder(cell.Border.Right.Style);
                si.RightBorderColor = RGBColor2ExcelColor(cell.Border.Right.Color, hssfworkbook);
                si.BorderBottom = ReoGrid2ExcelBorder(cell.Border.Bottom.Style);
                si.BottomBorderColor = RGBColor2ExcelColor(cell.Border.Bottom.Color, hssfworkbook);
                si.BorderLeft = ReoGrid2ExcelBorder(cell.Border.Left.Style);
                si.LeftBorderColor = RGBColor2ExcelColor(cell.Border.Left.Color, hssfworkbook);

                // A left-aligned cell with no left border is marked GENERAL. CreateExcelStyle
                // writes GENERAL as LEFT, and the import keeps ReoGrid's alignment when it reads
                // GENERAL. The cast between the ReoGrid and NPOI horizontal alignment enums relies
                // on their numeric values matching. ReoGrid's vertical enum starts with General,
                // which NPOI lacks, so Top, Middle and Bottom sit one above NPOI's Top, Center and
                // Bottom, and General is written as Bottom, as it is drawn.
                si.Alignment = (si.BorderLeft == BorderStyle.None && cell.Style.HAlign == ReoGridHorAlign.Left)
                                ? HorizontalAlignment.General : (HorizontalAlignment)cell.Style.HAlign;
                si.VerAignment = cell.Style.VAlign == ReoGridVerAlign.General
                                ? VerticalAlignment.Bottom : (VerticalAlignment)(cell.Style.VAlign - 1);
                // A fully transparent back colour means no fill.
                if (cell.Style.BackColor.A != 0)
                {
                    si.FillForegroundColor = RGBColor2ExcelColor(cell.Style.BackColor, hssfworkbook);
                    si.FillPattern = FillPattern.SolidForeground;
                }
                else
                    si.FillPattern = FillPattern.NoFill;

                si.FontInfo.FontHeight = cell.Style.FontSize;
                si.FontInfo.FontName = cell.Style.FontName;
                si.FontInfo.IsBold = cell.Style.Bold;
                si.FontInfo.IsItalic = cell.Style.Italic;
                si.FontInfo.IsStrikeout = cell.Style.Strikethrough;
                si.FontInfo.Color = RGBColor2ExcelColor(cell.Style.TextColor, hssfworkbook);

                return si;
            }
            catch (Exception e)
            { }
            return null;
        }
        /// <summary>
        /// Create Style from StyleInFo
        /// </summary>
        /// <param name="styleInfo">StyleInFo</param>
        /// <param name="hssfworkbook">Excel Workbook</param>
        /// <returns></returns>
        private NPOI.SS.UserModel.ICellStyle CreateExcelStyle(StyleInFo styleInfo, NPOI.SS.UserModel.IWorkbook hssfworkbook)
        {
            try
            {
                // Every call adds a new style and a new font to the workbook; the export calls it
                // once for each distinct style. On failure it returns null and the cells keep the
                // default style.
                NPOI.SS.UserModel.ICellStyle style = hssfworkbook.CreateCellStyle();
                style.FillForegroundColor = styleInfo.FillForegroundColor;
                style.FillPattern = styleInfo.FillPattern;
                // GENERAL from GetReoGridCellStyle is never written; it always comes out as LEFT.
                style.Alignment = (styleInfo.Alignment == HorizontalAlignment.General ? HorizontalAlignment.Left : styleInfo.Alignment);
                style.VerticalAlignment = styleInfo.VerAignment;
                style.WrapText = styleInfo.WrapText;
                style.BorderTop = styleInfo.BorderTop;
                style.TopBorderColor = styleInfo.TopBorderColor;
                style.BorderRight = styleInfo.BorderRight;
                style.RightBorderColor = styleInfo.RightBorderColor;
                style.BorderBottom = styleInfo.BorderBottom;
                style.BottomBorderColor = styleInfo.BottomBorderColor;
                style.BorderLeft = styleInfo.BorderLeft;
                style.LeftBorderColor = styleInfo.LeftBorderColor;
                style.BorderDiagonal = styleInfo.BorderDiagonal;
                style.BorderDiagonalLineStyle = styleInfo.BorderDiagonalLineStyle;
                style.BorderDiagonalColor = styleInfo.BorderDiagonalColor;

                NPOI.SS.UserModel.IFont font = hssfworkbook.CreateFont();
                // The font height is written in twips after one point is added. A 10-point ReoGrid
                // font is written as 220 and reads back through FontHeightInPoints as 11.
                font.FontHeight = (Int16)((styleInfo.FontInfo.FontHeight + 1) * 20);
                font.FontName = styleInfo.FontInfo.FontName;
                font.Boldweight = styleInfo.FontInfo.IsBold ? (short)FontBoldWeight.Bold : (short)FontBoldWeight.Normal;
                font.IsItalic = styleInfo.FontInfo.IsItalic;
                font.IsStrikeout = styleInfo.FontInfo.IsStrikeout;
                font.Color = styleInfo.FontInfo.Color;
                style.SetFont(font);

                return style;
            }
            catch (Exception e) { return null; }
        }
        /// <summary>
        /// Convert RGBColor to Excel color index
        /// </summary>
        /// <param name="color">RGBColor</param>
        /// <param name="wb">Excel Workbook</param>
        /// <returns></returns>
        private short RGBColor2ExcelColor(Color color, NPOI.SS.UserModel.IWorkbook wb)
        {
            if (_IsXlsFormat)
            {
                // The xls palette has a fixed set of slots, so the RGB colour is mapped to the
                // nearest palette entry instead of being kept exactly.
                return ((NPOI.HSSF.UserModel.HSSFWorkbook)wb).GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;
            }
            // An RGB-built XSSFColor has no index, so the nearest entry of the default palette,
            // which xlsx indexed colours and ExcelColor2RGBColor use, is taken.
            return DefaultPalette.FindSimilarColor(color.R, color.G, color.B).Indexed;
        }
        /// <summary>
        /// Convert Excel color to RGBColor
        /// </summary>
        /// <param name="colorIndex">Excel color index</param>
        /// <param name="wb">Excel Workbook</param>
        /// <returns></returns>
        private Color ExcelColor2RGBColor(short colorIndex, NPOI.SS.UserModel.IWorkbook wb)
        {
            if (_IsXlsFormat)
            {
                NPOI.HSSF.Util.HSSFColor npoiColor = ((NPOI.HSSF.UserModel.HSSFWorkbook)wb).GetCustomPalette().GetColor(colorIndex);
                // An index missing from the palette gives Color.Empty. Only the text colour
                // replaces that with black.
                if (npoiColor == null) return Color.Empty;
                return Color.FromArgb(npoiColor.GetTriplet()[0], npoiColor.GetTriplet()[1], npoiColor.GetTriplet()[2]);
            }
            else
            {
                NPOI.XSSF.UserModel.XSSFColor npoiColor = new NPOI.XSSF.UserModel.XSSFColor();
                npoiColor.Indexed = colorIndex;
                byte[] rgb = npoiColor.GetRgb();
                if (rgb == null || rgb.Length < 3) return Color.Empty;
                return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            }
        }
        /// <summary>
        /// Set Style for ReoGrid
        /// </summary>
        /// <param name="rowIndex">Row index</param>
        /// <param name="colIndex">Column index</param>
        /// <param name="grid">ReoGrid Control</param>
        /// <param name="style">npoi cell style</param>
        private void Excel2ReoGridStyle(int rowIndex, int colIndex, ReoGridControl grid, NPOI.SS.UserModel.ICellStyle style, NPOI.SS.UserModel.IWorkbook hssfworkbook)
        {
            try
            {
                if (style == null) return;
                Color color;
                // With GENERAL alignment, the horizontal alignment ReoGrid loaded is kept. Any
                // other value is cast straight to the ReoGrid enum.
                Cell cell = grid.CurrentWorksheet.Cells[rowIndex, colIndex];
                //Border style
                cell.Border.Top = new RangeBorderStyle { Style = Excel2ReoGridBorder(style.BorderTop), Color = ExcelColor2RGBColor(style.TopBorderColor, hssfworkbook) };
                cell.Border.Right = new RangeBorderStyle { Style = Excel2ReoGridBorder(style.BorderRight), Color = ExcelColor2RGBColor(style.RightBorderColor, hssfworkbook) };
                cell.Border.Bottom = new RangeBorderStyle { Style = Excel2ReoGridBorder(style.BorderBottom), Color = ExcelColor2RGBColor(style.BottomBorderColor, hssfworkbook) };
                cell.Border.Left = new RangeBorderStyle { Style = Excel2ReoGridBorder(style.BorderLeft), Color = ExcelColor2RGBColor(style.LeftBorderColor, hssfworkbook) };
                //Alignment
                if (style.Alignment != HorizontalAlignment.General) cell.Style.HAlign = (ReoGridHorAlign)style.Alignment;
                // NPOI's vertical values sit one below ReoGrid's, whose enum starts with General.
                cell.Style.VAlign = (ReoGridVerAlign)(style.VerticalAlignment + 1);
                //Fill color
                if (style.FillForegroundColor > 0)
                {
                    // Index 0 counts as no fill, so the back colour ReoGrid loaded stays.
                    color = ExcelColor2RGBColor(style.FillForegroundColor, hssfworkbook);
                    cell.Style.BackColor = color;
                }
                //Font style
                cell.Style.FontSize = style.GetFont(hssfworkbook).FontHeightInPoints;
                cell.Style.FontName = style.GetFont(hssfworkbook).FontName;
                // Any weight at or above BOLD counts as bold.
                cell.Style.Bold = style.GetFont(hssfworkbook).Boldweight >= (short)FontBoldWeight.Bold;
                cell.Style.Italic = style.GetFont(hssfworkbook).IsItalic;
                cell.Style.Strikethrough = style.GetFont(hssfworkbook).IsStrikeout;

                color = ExcelColor2RGBColor(style.GetFont(hssfworkbook).Color, hssfworkbook);
                if (color.IsEmpty) color = Color.Black;
                cell.Style.TextColor = color;
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Conver ReoGrid line type to Excel border style
        /// </summary>
        /// <param name="bordertype">ReoGrid line type</param>
        /// <returns></returns>
        private NPOI.SS.UserModel.BorderStyle ReoGrid2ExcelBorder(BorderLineStyle bordertype)
        {
            // BoldSolid and BoldSolidStrong both become THICK, so the difference between them is
            // not kept in the file.
            switch (bordertype)
            {
                case BorderLineStyle.BoldSolid:
                    return NPOI.SS.UserModel.BorderStyle.Thick;
                case BorderLineStyle.DashDot:
                    return NPOI.SS.UserModel.BorderStyle.DashDot;
                case BorderLineStyle.DashDotDot:
                    return NPOI.SS.UserModel.BorderStyle.DashDotDot;
                case BorderLineStyle.Dashed:
                    return NPOI.SS.UserModel.BorderStyle.MediumDashed;
                case BorderLineStyle.Dotted:
                    return NPOI.SS.UserModel.BorderStyle.Dotted;
                case BorderLineStyle.DoubleLine:
                    return NPOI.SS.UserModel.BorderStyle.Double;
                case BorderLineStyle.Solid:
                    return NPOI.SS.UserModel.BorderStyle.Thin;
                case BorderLineStyle.BoldSolidStrong:
                    return NPOI.SS.UserModel.BorderStyle.Thick;
                default:
                    return NPOI.SS.UserModel.BorderStyle.None;
            }
        }
        /// <summary>
        /// Convert Excel border style to ReoGrid line type
        /// </summary>
        /// <param name="bordertype">Excel border style</param>
        /// <returns></returns>
        private unvell.ReoGrid.BorderLineStyle Excel2ReoGridBorder(NPOI.SS.UserModel.BorderStyle bordertype)
        {
            switch (bordertype)
            {
                case NPOI.SS.UserModel.BorderStyle.None:
                    return unvell.ReoGrid.BorderLineStyle.None;
                case NPOI.SS.UserModel.BorderStyle.Thick:
                    return unvell.ReoGrid.BorderLineStyle.BoldSolid;
                case NPOI.SS.UserModel.BorderStyle.DashDot:
                    return unvell.ReoGrid.BorderLineStyle.DashDot;
                case NPOI.SS.UserModel.BorderStyle.Dashed:
                    return unvell.ReoGrid.BorderLineStyle.Dashed;
                case NPOI.SS.UserModel.BorderStyle.Dotted:
                    return unvell.ReoGrid.BorderLineStyle.Dotted;
                case NPOI.SS.UserModel.BorderStyle.Double:
                    return unvell.ReoGrid.BorderLineStyle.DoubleLine;
                case NPOI.SS.UserModel.BorderStyle.MediumDashDot:
                    return unvell.ReoGrid.BorderLineStyle.DashDotDot;
                case NPOI.SS.UserModel.BorderStyle.Hair:
                    return unvell.ReoGrid.BorderLineStyle.Dotted;
                case NPOI.SS.UserModel.BorderStyle.SlantedDashDot:
                    return unvell.ReoGrid.BorderLineStyle.Solid;
                case NPOI.SS.UserModel.BorderStyle.Medium:
                    return unvell.ReoGrid.BorderLineStyle.BoldSolid;
                // THIN, MEDIUM_DASHED, DASH_DOT_DOT and every other style without its own case
                // read back as Solid. Dashed and DashDotDot from the export therefore return as
                // Solid.
                default:
                    return unvell.ReoGrid.BorderLineStyle.Solid;
            }
        }
        #endregion
    }
}
