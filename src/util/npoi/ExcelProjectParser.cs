using log4net;
using JalvaTor.Grain.models;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.model;

namespace JalvaTor.Grain.util.npoi
{
    /// <summary>
    /// Класс, для парсинга проектов в сертификат.
    /// </summary>
    public class ExcelProjectParser
    {
        AbstractReader reader;

        /// <summary>
        /// Конструктор класса <see cref="ExcelProjectParser"/>
        /// </summary>
        /// <param name="reader">Reader</param>
        public ExcelProjectParser(AbstractReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// Парсим лист и заполняем сертификат.
        /// </summary>
        /// <param name="certificate"></param>
        /// <returns></returns>
        private ExcelImportResult Parse(Certificate certificate)
        {
            // Создаем результирующий объект.
            ExcelImportResult result = new ExcelImportResult(0);

            // Устанавливаем лист, продукции.
            this.reader.SetSheet(result.sheet);
           
            // Получаем значения графы 1.
            certificate.Sender = reader.GetString(reader.GetCell(1, 0));

            // Проверяем значения на корректность ввода.
            string error = certificate["Sender"];

            // Если данные не верены.
            if (!string.IsNullOrEmpty(error))
            {
                // Добавляем запись в результат парсинга.
                result.addResultRecord(1, 0, error, null, certificate.Sender);
            }

            // Получаем значения графы 2.
            certificate.Recipient = reader.GetString(reader.GetCell(5, 0));

            // Проверяем значения на корректность ввода.
            error = certificate["Recipient"];

            // Если данные не верены.
            if (!string.IsNullOrEmpty(error))
            {
                // Добавляем запись в результат парсинга.
                result.addResultRecord(5, 0, error, null, certificate.Recipient);
            }

            // Конкатенируем значения графы 3.
            certificate.SupportInfo = certificate.SupportInfo + " " + reader.GetString(reader.GetCell(8,3));

            // Проверяем значения на корректность ввода.
            error = certificate["SupportInfo"];

            // Если данные не верены.
            if (!string.IsNullOrEmpty(error))
            {
                // Добавляем запись в результат парсинга.
                result.addResultRecord(8, 3, error, null, certificate.SupportInfo);         
            }

            // Получаем значение товаров.
            reader.SetCurrentRow(10);

            // Проходим по всем товарам.
            IList<CertificateItem> items = new List<CertificateItem>();

            // The comment variable is declared outside the loop because it is reused after the
            // loop for the marker test.
            IComment comment;

            // A row whose first cell has the comment Grafa12 or the text "12. Certification" ends
            // the goods, and that row itself is not added.
            while (this.reader.HasNextRow())
            {
                IRow currentRow = this.reader.NextRow();
                if (currentRow == null)
                {
                    continue;
                }

                // Получаем коммент из ячейки с номерами товаров.
                comment = currentRow.GetCell(0)?.CellComment;
                // Учитываем еще проверку на 12 графу.
                string firstCellText = reader.GetString(currentRow.GetCell(0));

                // Если это последняя строка,
                if ((comment != null && !string.IsNullOrEmpty(comment.String.String)
                    && comment.String.String.Equals("Grafa12")) ||
                    (!string.IsNullOrEmpty(firstCellText)
                    && firstCellText.Equals("12. Certification")))
                {
                    // Прерываем цикл
                    break;
                }

                // Если это не последняя строка
                CertificateItem item = new CertificateItem()
                {
                    Certificate = certificate,
                    ItemOrder = reader.GetString(currentRow.GetCell(0)),
                    Marking = reader.GetString(currentRow.GetCell(1)),
                    PackageCount = reader.GetString(currentRow.GetCell(2)),
                    Title = reader.GetString(currentRow.GetCell(3)),
                    Weight = reader.GetString(currentRow.GetCell(4))
                };
               
                // Empty rows are skipped without any checks. Marking and Weight are read but not
                // validated here. A failed check only adds a record, so one result gathers every
                // bad cell in the sheet.
                if (!item.IsEmpty())
                {
                    // NPOI row numbers are zero-based. This index goes into the error records and
                    // into the item's rowNumber.
                    int rowIdx = currentRow.RowNum;

                    // Проверка номера товара
                    error = item["ItemOrder"];

                    // Если данные не верены.
                    if (!string.IsNullOrEmpty(error))
                    {
                       // Добавляем запись в результат парсинга.
                        result.addResultRecord(rowIdx, 0, error, null, item.ItemOrder);
                    }
                    
                    // Проверка количества упаковок
                    error = item["PackageCount"];

                    // Если данные не верены.
                    if (!string.IsNullOrEmpty(error))
                    {
                       // Добавляем запись в результат парсинга.
                        result.addResultRecord(rowIdx, 2, error, null, item.PackageCount);
                    }

                    // Проверяем значения на корректность ввода.
                    // Проверка наименования товара.
                    error = item["Title"];

                    // Если данные не верены.
                    if (!string.IsNullOrEmpty(error))
                    {
                        // Добавляем запись в результат парсинга.
                        result.addResultRecord(rowIdx, 3, error, null, item.Title);
                    }
                    item.rowNumber = rowIdx;
                    // И добавляем его в кссллекцию.
                    items.Add(item);
                }

                // The same list is assigned on every pass, so it ends up holding every kept row.
                // If no row follows row 10, Items keeps its earlier value.
                certificate.Items = items;
            }

            // This row is taken as the one last returned by NextRow. The marker test repeats the
            // loop's test, so grafa12RowIdx is set only when the loop stopped on the marker, not
            // when the rows ran out.
            int rowNum = reader.GetCurrentRowNumber() - 1;
           
            comment = this.reader.GetCell(rowNum, 0)?.CellComment;

            if ((comment != null && !string.IsNullOrEmpty(comment.String.String) && comment.String.String.Equals("Grafa12"))
                || (!string.IsNullOrEmpty(reader.GetString(reader.GetCell(rowNum, 0))) && reader.GetString(reader.GetCell(rowNum, 0)).Equals("12. Certification")))
            {
                result.grafa12RowIdx = rowNum;
            }

            // Возвращаем результат парсинга.
            return result;
        }

        /// <summary>
        /// Предварительный парсинг сертификата.
        /// </summary>
        /// <param name="certificate"></param>
        /// <returns></returns>
        public ExcelImportResult PreformParse(Certificate certificate)
        {
            // Делаем предварительный расчет.
            return this.Parse(certificate);
        }
    }
}
