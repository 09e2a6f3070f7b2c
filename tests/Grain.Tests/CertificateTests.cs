/*
 * Integration tests of the certificate workflow, driven through CertificateManager and
 * CertificateListAction against the shared database fixture. They cover saving drafts with ordered
 * goods, status transitions, validation before issue, duplicates and replacements, number
 * generation within the configured range, search filters and Excel import. xUnit builds a new
 * instance for each test, so the constructor runs before every test. That gives each test empty
 * certificate tables and a reference-number range of 40 to 43, and several expected numbers below
 * depend on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.action;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.exception;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// Every test class in the db collection receives the same Database fixture, and xUnit runs the
    /// tests of one collection one at a time, so clearing tables in the constructor cannot disturb
    /// a test that is already running.
    /// </summary>
    [Collection("db")]
    public class CertificateTests
    {
        private readonly Database db;
        /// <summary>
        /// The manager is a single shared instance, so tests read through the same object the
        /// action writes through.
        /// </summary>
        private readonly CertificateManager manager = CertificateManager.Instance;

        public CertificateTests(Database db)
        {
            this.db = db;
            // Clearing both tables before each test makes the blank numbers and the range numbers
            // start from nothing, which the exact values asserted below rely on.
            db.Clear("CertificateSearch", "Certificate");
            // This start and the end set below bound the numbers handed out: 40 is taken by the
            // first draft, so a duplicate gets 000041 and a replacement after 000042 gets 000043.
            db.Arm.ArmSettings.SetInt("ReferenceNrStart", 40);
            db.Arm.ArmSettings.SetInt("ReferenceNrEnd", 43);
        }

        /// <summary>
        /// A draft as the editor fills it, saved through the action.
        /// </summary>
        private Certificate SaveNew(int blankNo, string refNr, params string[] goods)
        {
            // ReferenceNo is the last digit of the current year, then "123", then the six-digit
            // number; with a year digit of 5 and refNr "000040" it is "5123000040".
            Certificate c = new Certificate
            {
                BlankNo = blankNo,
                ReferenceNo = (DateTime.Now.Year % 10) + "123" + refNr,
                Sender = "ООО Зерно", Recipient = "Buyer Ltd", Expert = "Иванов", SupportInfo = "",
                BelmevelCity = "Москва", BelmevelInfo = "ТПП"
            };
            foreach (string title in goods)
            {
                c.AddCertificateItem().Title = title;
            }
            CertificateListAction action = new CertificateListAction();
            // Saving goes through the editor path of the action, so its uniqueness checks apply
            // here too; getModel returns the saved model with its Id filled in.
            action.SaveCertificateFromEditor(c);
            return action.getModel();
        }

        [Fact]
        public void SavedGoodsKeepTheirOrderAndRemovedRowsGo()
        {
            Certificate saved = SaveNew(1, "000040", "wheat", "barley", "rye");
            Certificate read = manager.getModelById(saved.Id);
            Assert.Equal(new[] { "wheat", "barley", "rye" }, read.Items.Select(i => i.Title));
            // Idx numbers the goods from 1 in the order they were added.
            Assert.Equal(new[] { 1, 2, 3 }, read.Items.Select(i => i.Idx));
            // The test expects saving to attach the certificate to the database's Arm.
            Assert.Equal(db.Arm.Id, read.Arm.Id);

            // Barley (index 1) is removed, oats is inserted first, and an item with no title is
            // appended; the expected list after saving has only three titles, so the untitled item
            // is not expected to survive.
            read.RemoveCertificateItem(1);
            read.InsertCertificateItem(0).Title = "oats";
            read.AddCertificateItem();
            read.Sender = "Другой";
            new CertificateListAction().SaveCertificateFromEditor(read);

            Certificate again = manager.getModelById(saved.Id);
            Assert.Equal(new[] { "oats", "wheat", "rye" }, again.Items.Select(i => i.Title));
            Assert.Equal("Другой", again.Sender);
            // A second save is expected to set Modified.
            Assert.NotNull(again.Modified);
        }

        [Fact]
        public void WorkflowTransitions()
        {
            Certificate c = SaveNew(1, "000040", "wheat");
            // Issuing is expected to persist ISSUED and record the issuing expert on the returned
            // model.
            c = manager.DoIssue(c, "Петров", db.Arm);
            Assert.Equal(CertificateStatus.ISSUED, manager.getModelById(c.Id).CertificateStatus);
            Assert.Equal("Петров", c.IssueExpert);
            c = manager.DoIssueReturn(c, "Петров", db.Arm);
            Assert.Equal(CertificateStatus.DOCUMENT, c.CertificateStatus);
            c = manager.DoCorrupt(c, "Петров", db.Arm);
            Assert.Equal(CertificateStatus.CORRUPTED, manager.getModelById(c.Id).CertificateStatus);
            // Cancelling is refused once a certificate is CORRUPTED, and the exception message is
            // a resource key rather than text.
            Assert.Equal("error_certificate_cancel_status", Assert.Throws<AppException>(() => manager.DoCancel(c, "Петров", db.Arm)).Message);

            // A second certificate needs its own blank number and reference number, because both
            // must be unique.
            Certificate d = manager.DoIssue(SaveNew(2, "000041", "rye"), "Петров", db.Arm);
            d = manager.DoCancel(d, "Сидоров", db.Arm);
            Assert.Equal(CertificateStatus.CANCELED, d.CertificateStatus);
            // Cancelling records the person who cancelled in ModifierExpert.
            Assert.Equal("Сидоров", d.ModifierExpert);
        }

        [Fact]
        public void IssueRefusesAnIncompleteCertificate()
        {
            Certificate c = SaveNew(1, "000040");
            // A draft with no goods cannot be issued.
            Assert.Throws<AppValidateException>(() => manager.DoIssue(c, "Петров", db.Arm));
            // "51" has too few characters; the message says the certificate number field must
            // contain 6 characters.
            c.ReferenceNo = "51";
            Assert.Equal("Поле номер сертификата должно содержать 6 знаков.", Assert.Throws<AppValidateException>(() => manager.DoIssue(c, "Петров", db.Arm)).Message);
            c.ReferenceNo = (DateTime.Now.Year % 10) + "123000040";
            c.AddCertificateItem().Title = "wheat";
            // The reference number and goods are now valid, but a sender of only a space must
            // still fail, so blank text counts as empty.
            c.Sender = " ";
            Assert.Throws<AppValidateException>(() => manager.DoIssue(c, "Петров", db.Arm));
            // Each refused issue leaves the stored status at DOCUMENT, even though the in-memory
            // model was changed.
            Assert.Equal(CertificateStatus.DOCUMENT, manager.getModelById(c.Id).CertificateStatus);
        }

        [Fact]
        public void DuplicateAndReplacementKeepTheirLinks()
        {
            Certificate original = manager.DoIssue(SaveNew(1, "000040", "wheat"), "Петров", db.Arm);
            Certificate duplicate = manager.GetDuplicateCertificate(original.Id);
            Assert.Equal(original.ReferenceNo, duplicate.DuplicateFor);
            // Blank 1 is used, so the next free blank number, 2, goes to the duplicate, which also
            // copies the goods.
            Assert.Equal(2, duplicate.BlankNo);
            Assert.Equal("wheat", Assert.Single(duplicate.Items).Title);
            // a number of its own, from the range
            Assert.EndsWith("000041", duplicate.ReferenceNo);
            duplicate = manager.CreateDuplicateCertificate(duplicate);
            Certificate duplicated = manager.getModelById(original.Id);
            // Comparing two object arrays checks both fields in one assertion: the original
            // becomes DUPLICATE, and HasDuplicate holds the duplicate's reference number.
            Assert.Equal(new object[] { CertificateStatus.DUPLICATE, duplicate.ReferenceNo }, new object[] { duplicated.CertificateStatus, duplicated.HasDuplicate });
            Assert.Equal(duplicate.Id, manager.GetCertificateByRefNo(duplicate.ReferenceNo).Id);

            Certificate second = manager.DoIssue(SaveNew(3, "000042", "rye"), "Петров", db.Arm);
            // The third argument becomes a prefix of SupportInfo, followed by the replaced
            // certificate's number.
            Certificate replacement = manager.GetReplaceByCertificate(second.Id, "RUSSIA", "Взамен");
            Assert.Equal(second.ReferenceNo, replacement.ReplacementFor);
            // 000042 is used by the second certificate, so the replacement takes 000043, the last
            // number in the range.
            Assert.EndsWith("000043", replacement.ReferenceNo);
            Assert.Equal("Взамен " + second.ReferenceNo, replacement.SupportInfo);
            replacement = manager.CreateReplaceBy(replacement, db.Arm);
            Certificate replaced = manager.getModelById(second.Id);
            Assert.Equal(replacement.ReferenceNo, replaced.ReplacedBy);
            // A certificate that already has ReplacedBy set cannot be replaced again.
            Assert.Throws<AppException>(() => manager.CheckForReplace(replaced));

            // GetRelatedCertificates follows whichever link the certificate has: the replacement
            // for a replaced certificate, the duplicate for a duplicated one.
            Assert.Equal(new[] { replacement.Id }, manager.GetRelatedCertificates(replaced).Select(c => c.Id));
            Assert.Equal(new[] { duplicate.Id }, manager.GetRelatedCertificates(manager.getModelById(original.Id)).Select(c => c.Id));
        }

        [Fact]
        public void NumbersStayInTheRangeAndAreUnique()
        {
            // With no certificates stored, the first blank number is 1.
            Assert.Equal(1, manager.GenerateBlankNr(db.Arm));
            Assert.Equal((DateTime.Now.Year % 10) + "123000040", manager.GenerateReferenceNr(db.Arm, "RUSSIA", 40, 42));
            SaveNew(7, "000041");
            // The next blank number is the highest stored one plus 1 (7 gives 8), not the lowest
            // free number.
            Assert.Equal(8, manager.GenerateBlankNr(db.Arm));
            // The result is 42, not the unused 40, so the next reference number follows the
            // highest one used (41) and ignores gaps.
            Assert.Equal(42, manager.GenerateNextReferenceNr(db.Arm, 40, 42));
            SaveNew(8, "000042");
            // Once 42, the end passed in, is used, no next number exists and the range counts as
            // exhausted.
            Assert.Equal("error_referencenr_range_exhausted", Assert.Throws<AppException>(() => manager.GenerateNextReferenceNr(db.Arm, 40, 42)).Message);

            // Blank 7 is taken: with the second argument true it is reported as not unique, and
            // with false the same number passes.
            Assert.False(manager.CheckUniqueBlankNo(7, true));
            Assert.True(manager.CheckUniqueBlankNo(7, false));
            Assert.True(manager.CheckUniqueBlankNo(9, true));
            // Uniqueness is checked on the number together with its middle part, so 000041 is
            // taken under "123" but free under "124".
            Assert.False(manager.CheckUniqueReferenceNo("000041", "123", true));
            Assert.True(manager.CheckUniqueReferenceNo("000041", "124", true));
            // Each save fails on its first taken number: blank 7 in the first case, reference
            // 000041 in the second, where blank 9 is free.
            Assert.Equal("error_certificate_blankno_notunique", Assert.Throws<AppValidateException>(() => SaveNew(7, "000043")).Message);
            Assert.Equal("error_certificate_referenceno_notunique", Assert.Throws<AppValidateException>(() => SaveNew(9, "000041")).Message);

            // a number changed by editing is checked as a new one's
            Certificate edited = manager.GetByBlankNr(db.Arm, 8);
            edited.BlankNo = 7;
            Assert.Equal("error_certificate_blankno_notunique", Assert.Throws<AppValidateException>(() => new CertificateListAction().SaveCertificateFromEditor(edited)).Message);
            edited.BlankNo = 9;
            edited.ReferenceNo = (DateTime.Now.Year % 10) + "123000041";
            Assert.Equal("error_certificate_referenceno_notunique", Assert.Throws<AppValidateException>(() => new CertificateListAction().SaveCertificateFromEditor(edited)).Message);
        }

        [Fact]
        public void SearchByDateRangeReferencePartsAndGoods()
        {
            Certificate old = SaveNew(1, "000040", "wheat");
            // Created is moved ten days back and saved directly through the manager, so only this
            // certificate falls in the date window searched below.
            old.Created = DateTime.Today.AddDays(-10);
            manager.SaveCertificate(old);
            SaveNew(2, "000041", "barley");

            CertificateListAction action = new CertificateListAction();
            action.getExpression("CreatedFrom").ExpValue = DateTime.Today.AddDays(-11);
            action.getExpression("CreatedTo").ExpValue = DateTime.Today.AddDays(-9);
            action.find();
            Assert.Equal(1, Assert.Single(action.List).BlankNo);

            action = new CertificateListAction();
            action.getExpression("RefNoBelmevelNr").ExpValue = "123";
            // A reference number is searched by its parts: the middle "123" and the six-digit
            // number.
            action.getExpression("RefNoNr").ExpValue = "000041";
            action.find();
            Assert.Equal(2, Assert.Single(action.List).BlankNo);

            action = new CertificateListAction();
            // "WHEAT" finds the item titled "wheat", so the search on goods titles ignores case.
            action.getExpression("CertificateItem.Title").ExpValue = "WHEAT";
            action.find();
            Assert.Equal(1, Assert.Single(action.List).BlankNo);
        }

        [Fact]
        public void ExcelImportReadsGoodsAndRecordsAnEmptyTitle()
        {
            // A GUID in the file name keeps runs from colliding in the shared temp folder.
            string path = Path.Combine(Path.GetTempPath(), "grain-import-" + Guid.NewGuid() + ".xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("1");
            // NPOI rows and cells are zero-based; the sender, recipient and support text are
            // placed at the fixed positions the import reads.
            sheet.CreateRow(1).CreateCell(0).SetCellValue("ООО Зерно");
            sheet.CreateRow(5).CreateCell(0).SetCellValue("Buyer Ltd");
            sheet.CreateRow(8).CreateCell(3).SetCellValue("по договору 5");
            string[][] goods = { new[] { "1", "M1", "10 bags", "wheat", "1000" }, new[] { "2", "M2", "5 bags", "", "500" } };
            for (int r = 0; r < goods.Length; r++)
            {
                // Goods rows start at row index 10, with five cells each; the second row has an
                // empty title.
                IRow row = sheet.CreateRow(10 + r);
                for (int col = 0; col < 5; col++)
                {
                    row.CreateCell(col).SetCellValue(goods[r][col]);
                }
            }
            // Only the two goods rows are expected as items, so this heading row right after them
            // must not be read as goods.
            sheet.CreateRow(12).CreateCell(0).SetCellValue("12. Certification");
            using (FileStream file = File.Create(path))
            {
                book.Write(file);
            }

            Certificate current = new Certificate { BlankNo = 5, SupportInfo = "Remarks" };
            Certificate imported = new CertificateListAction().ImportCertificateFromExcel(path, current);

            Assert.Equal(5, imported.BlankNo);
            Assert.Equal("ООО Зерно", imported.Sender);
            // Imported support text is appended to the current SupportInfo with a space, and the
            // current BlankNo is kept.
            Assert.Equal("Remarks по договору 5", imported.SupportInfo);
            // The row with an empty title still becomes an item, and Title may come back null,
            // hence the ?? "".
            Assert.Equal(new[] { "wheat", "" }, imported.Items.Select(i => i.Title ?? ""));
            Assert.Equal(new[] { 1, 2 }, imported.Items.Select(i => i.Idx));
            // ExcelImportResult.records is keyed by sheet row index: the empty-title row, 11, is
            // recorded and the complete row, 10, is not.
            Assert.True(imported.ExcelImportResult.records.ContainsKey(11));
            Assert.False(imported.ExcelImportResult.records.ContainsKey(10));
            // The certificate passed in gets no items of its own, so the goods go only to the
            // returned certificate.
            Assert.Empty(current.Items);
        }
    }
}
