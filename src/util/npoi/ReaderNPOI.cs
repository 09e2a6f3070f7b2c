using System;
using System.IO;
using System.Globalization;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using JalvaTor.Framework.exception;

namespace JalvaTor.Grain.util.npoi 
{
    /// <summary>
    /// Абстрактный парсер Excel. 
    /// </summary>
    public abstract class AbstractReader
    {

        protected IWorkbook book;
        protected ISheet sheet;
        protected int sheetIndex;
        protected int rowNumber;

        /// <summary>
        /// Наличие следующей строки в рабочей книге
        /// </summary>
        /// <returns></returns>
        public virtual bool HasNextRow()
        {
            // LastRowNum is the zero-based index of the last row, hence + 1. With LastRowNum 9,
            // rows 0 to 9 are read and HasNextRow turns false at 10.
            return rowNumber < this.sheet.LastRowNum + 1;
        }

        /// <summary>
        /// Следующая строка
        /// </summary>
        /// <returns>IRow</returns>
        public virtual IRow NextRow()
        {
            // The post-increment moves past the row even when GetRow returns null for a row with
            // no cells, so callers must check for null.
            return sheet.GetRow(rowNumber++);
        }

        /// <summary>
        /// Получить строку
        /// </summary>
        /// <param name="row">Номер строки</param>
        /// <returns></returns>
        public virtual IRow GetRow(int row)
        {
            return sheet.GetRow(row);
        }

        /// <summary>
        /// Наличие следующего листа в рабочей книги
        /// </summary>
        /// <returns></returns>
        public virtual bool HasNextSheet()
        {
            return sheetIndex < this.book.NumberOfSheets;
        }

        /// <summary>
        /// Получить ячейку
        /// </summary>
        /// <param name="row">Номер строки</param>
        /// <param name="column">Номер колонны</param>
        /// <returns></returns>
        public virtual ICell GetCell(int row, int column) 
        {
            // A row or cell that does not exist gives null.
            return GetRow(row)?.GetCell(column);
        }

        /// <summary>
        /// Получить значения ячейки в строковом представлении
        /// </summary>
        /// <param name="cell">Ячейка</param>
        /// <returns></returns>
        public virtual string GetString(ICell cell)
        {
            // Formula, boolean, blank and error cells all give an empty string, as does a null
            // cell.
            if (cell != null && cell.CellType == CellType.String) {
                return cell.StringCellValue.Trim();
            }
            else if (cell != null && cell.CellType == CellType.Numeric) {
                // Invariant culture keeps the decimal point, e.g. 12.5 gives "12.5" whatever the
                // system locale.
                return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="file">Файл для чтения</param>
        /// <returns>AbstractReader</returns>
        public static AbstractReader Create(FileInfo file)
        {
            var ext = GetExtension(file.FullName);
            
            // The comparison is case-insensitive, so "DATA.XLS" matches; any other extension gives
            // null.
            if (ext.Equals("xls", StringComparison.CurrentCultureIgnoreCase)) {
                return new XlsReader(file);
            }
            if (ext.Equals("xlsx", StringComparison.CurrentCultureIgnoreCase)) {
                return new XlsxReader(file);
            }
            return null;
        }

        /// <summary>
        /// Расширения файла
        /// </summary>
        /// <param name="path">Полное имя файла</param>
        /// <returns>Расширения файла</returns>
        private static string GetExtension(string path)
        {
            int lastDotIndex = path.LastIndexOf('.');
            // Without a dot, LastIndexOf returns -1 and the whole path is returned, which neither
            // check in Create matches.
            return path.Substring(lastDotIndex + 1);
        }

        /// <summary>
        /// Установить номер текущей строки
        /// </summary>
        /// <param name="rowIndex">Номер строки</param>
        public void SetCurrentRow(int rowIndex) {
            this.rowNumber = rowIndex;
        }

        /// <summary>
        /// Получить текущий номер строки
        /// </summary>
        /// <returns></returns>
        public int GetCurrentRowNumber() {
            return this.rowNumber;
        }

        /// <summary>
        /// Получить значения ячейки в датновремени представлении
        /// </summary>
        /// <param name="cell">Ячейка</param>
        /// <returns></returns>
        public virtual DateTime? GetDate(ICell cell)
        {
            // Excel stores dates as numbers, so any numeric cell is converted, including one that
            // holds a plain number.
            if (cell != null && cell.CellType == CellType.Numeric) {
                return cell.DateCellValue;
            }
            return null;
        }

        /// <summary>
        /// Выбрать лист в рабочей тетрадки
        /// </summary>
        /// <param name="sheetIndex">Индекс листа</param>
        public virtual void SetSheet(int sheetIndex)
        {
            if (sheetIndex >= this.book.NumberOfSheets) {
                throw new AppException("Неправильный формат книги Excel, лист №" + sheetIndex + "не найден");
            }
            // The row position is not reset; call SetCurrentRow after switching sheets.
            this.sheetIndex = sheetIndex;
            this.sheet = this.book.GetSheetAt(sheetIndex);
            this.book.SetActiveSheet(sheetIndex);
        }
    }

    /// <summary>
    /// Парсер для чтения файлов Excel форматов 2007
    /// Strict Open XML Spreadsheet (.xlsx) стандарт ISO/IEC 29500:2008
    /// requeires .NET4.0
    /// </summary>
    public class XlsxReader : AbstractReader 
    {

        public XlsxReader(FileInfo file) 
        {
            if(!file.Exists) {
                throw new FileNotFoundException(file.FullName);
            }
            this.book = new XSSFWorkbook(new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            // Reading starts on the first sheet at row 0, the default value of rowNumber.
            this.sheet = book.GetSheetAt(0);
            this.sheetIndex = 0;
        }

    }

    /// <summary>
    /// Парсер для чтения файлов Excel 97-2003 (.xls)
    /// </summary>
    public class XlsReader : AbstractReader
    {

        public XlsReader(FileInfo file)
        {
            if(!file.Exists) {
                throw new FileNotFoundException(file.FullName);
            }
            this.book = new HSSFWorkbook(new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            this.sheet = book.GetSheetAt(0);
            this.sheetIndex = 0;
        }

    }
}
