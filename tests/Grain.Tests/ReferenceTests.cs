/*
 * Tests the reference book managers and list actions without screens, against the shared database
 * fixture. List actions take filter values through getExpression, sort by toggling a field, page
 * through RowCount and next, and delete the model picked by Id. Managers replace whole books, look
 * records up by code or title, and rebuild contragents from certificates. Some checks assert that
 * a refused write leaves the stored book and its file version unchanged. InsertNew reports both
 * success and refusal as an AppException whose Message is a resource key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.action;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.xml;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    [Collection("db")]
    public class ReferenceTests
    {
        private readonly Database db;

        public ReferenceTests(Database db)
        {
            this.db = db;
            // Certificates are cleared with the books because the contragent rebuild reads them.
            db.Clear("Certificate", "Contragent", "Acod", "Ecod", "Fcod");
        }

        private static Fcod NewFcod(uint type, string code, string description)
        {
            return new Fcod { Type = type, Code = code, Description = description };
        }

        [Fact]
        public void ListActionFiltersSortsPagesAndDeletes()
        {
            CodFManager.Instance.InsertNewData(new List<Fcod>
            {
                NewFcod(2, "B", "wheat grown here"), NewFcod(2, "A", "barley grown here"),
                NewFcod(2, "C", "rye grown here"), NewFcod(1, "D", "oats grown here")
            });
            CodFListAction action = new CodFListAction();
            // The two filters combine: type 2 and a description containing grown, which drops D.
            action.getExpression("Type").ExpValue = 2u;
            action.getExpression("Description").ExpValue = "grown";
            action.sort("Code");
            Assert.Equal(new[] { "A", "B", "C" }, action.List.Select(f => f.Code));
            // A second sort on the same field flips it to descending.
            action.sort("Code");
            Assert.False(action.getSortField("Code").isAsc());
            Assert.Equal(new[] { "C", "B", "A" }, action.List.Select(f => f.Code));

            // RowCount sets the page size and find reruns the query. Three rows at two per page
            // give two pages, and the second holds A at the end of the descending order.
            action.RowCount = 2;
            action.find();
            Assert.Equal(2, action.getPageAmount());
            Assert.Equal(3, action.getAllRowCount());
            action.next();
            Assert.Equal(2, action.getPage());
            Assert.Equal("A", Assert.Single(action.List).Code);
            Assert.False(action.getScroller().hasNext());

            // setModelById picks A as the model to erase; after the reload C and B remain.
            action.setModelById(action.List[0].Id);
            action.eraseModel();
            action.find();
            Assert.Equal(new[] { "C", "B" }, action.List.Select(f => f.Code));
        }

        [Fact]
        public void InsertNewDataReplacesTheWholeBook()
        {
            CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "RU", Title = "Russia" }, new Acod { Code = "BY", Title = "Belarus" } });
            // The second insert removes RU and BY, so only KZ remains.
            CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "KZ", Title = "Kazakhstan" } });
            Assert.Equal("KZ", Assert.Single(new CodAListAction().List).Code);
            // a record the database refuses (a three-letter code) leaves the old book whole
            Assert.Throws<AppException>(() => CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "BY", Title = "Belarus" }, new Acod { Code = "RUS", Title = "Russia" } }));
            Assert.Equal("KZ", Assert.Single(new CodAListAction().List).Code);

            CodFManager.Instance.InsertNewData(new List<Fcod> { NewFcod(2, "A", "a"), NewFcod(2, "B", "b") });
            CodFManager.Instance.InsertNewData(new List<Fcod> { NewFcod(1, "C", "c") });
            Assert.Equal("C", Assert.Single(new CodFListAction().List).Code);

            // an update whose second row the database refuses (a part above its column's range)
            // keeps the old rows and the stored version
            XmlParser.Init();
            // Prepares the parser and the stored file versions before the current fcod.xml version
            // is read.
            ArmManager.Instance.FixArmFileVersion(db.Arm);
            int version = ArmFileVersionManager.Instance.GetArmFileVersion(db.Arm, "fcod.xml").Version;
            // The first row, D, is acceptable on its own; only the second row's part is out of
            // range, and the update offers the stored version plus one.
            string file = "<DATAPACKET><ROWDATA><ROW part=\"1\" code=\"D\" en=\"d\"/><ROW part=\"3000000000\" code=\"E\" en=\"e\"/></ROWDATA></DATAPACKET>";
            Assert.Throws<AppException>(() => CodFManager.Instance.UpdateReference(db.Arm, new ReferenceFileRecieveEventArgs(
                new FileVersion { name = "fcod.xml", version = (version + 1).ToString() }, new MemoryStream(Encoding.UTF8.GetBytes(file)))));
            Assert.Equal("C", Assert.Single(new CodFListAction().List).Code);
            Assert.Equal(version, ArmFileVersionManager.Instance.GetArmFileVersion(db.Arm, "fcod.xml").Version);
        }

        [Fact]
        public void AcodLookUps()
        {
            CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "RU", Title = "Russian Federation" }, new Acod { Code = "BY", Title = "Belarus" } });
            Assert.Equal("BY", CodAManager.Instance.GetCodeByTitle("Belarus"));
            // GetCodeByTitle needs the whole title and returns null for a prefix.
            Assert.Null(CodAManager.Instance.GetCodeByTitle("Bela"));
            // The mask search matches the lower-case word inside a mixed-case title.
            Assert.Equal("RU", Assert.Single(CodAManager.Instance.GetAcodByTitleMask("federation")).Code);
            Assert.Equal("Belarus", CodAManager.Instance.GetAcodByCode("BY").Title);
            Assert.Null(CodAManager.Instance.GetAcodByCode("XX"));
        }

        [Fact]
        public void InsertNewAddsAnElementAndRefusesAnExistingOne()
        {
            CodEListAction ecod = new CodEListAction();
            // Success also arrives as an AppException, so both outcomes are read from the message
            // key.
            Assert.Equal("reference_element_added", Assert.ThrowsAny<AppException>(() => ecod.InsertNew("мешок")).Message);
            Assert.Equal("reference_element_exists", Assert.ThrowsAny<AppException>(() => ecod.InsertNew("мешок")).Message);
            Assert.Equal("мешок", Assert.Single(new CodEListAction().List).Title);

            CodFListAction fcod = new CodFListAction();
            Assert.Equal("reference_element_added", Assert.ThrowsAny<AppException>(() => fcod.InsertNew("WO", 2)).Message);
            Assert.Equal("reference_element_exists", Assert.ThrowsAny<AppException>(() => fcod.InsertNew("WO", 2)).Message);
            // The same code under another type is accepted, so uniqueness holds within a type.
            Assert.Equal("reference_element_added", Assert.ThrowsAny<AppException>(() => fcod.InsertNew("WO", 1)).Message);
        }

        [Fact]
        public void FillContragentListRebuildsSendersAndRecipientsFromIssuedCertificates()
        {
            db.Execute(session =>
            {
                // Only issued certificates feed the rebuild. The draft's names are absent from
                // both lists, and the sender with surrounding spaces merges with its twin as one
                // trimmed title.
                session.Save(new Certificate { Arm = db.Arm, Status = (int)CertificateStatus.ISSUED, Sender = " ООО Зерно ", Recipient = "Buyer Ltd" });
                session.Save(new Certificate { Arm = db.Arm, Status = (int)CertificateStatus.ISSUED, Sender = "ООО Зерно", Recipient = "Other Ltd" });
                session.Save(new Certificate { Arm = db.Arm, Status = (int)CertificateStatus.DOCUMENT, Sender = "Draft sender", Recipient = "Draft buyer" });
            });
            db.Execute(session => session.Save(new Contragent(0) { Title = "stale" }));

            // The stale sender saved above no longer appears after the rebuild.
            ContragentManager.Instance.FillContragentList();

            ContragentListAction senders = new ContragentListAction();
            senders.getExpression("Type").ExpValue = 0u;
            senders.find();
            Assert.Equal("ООО Зерно", Assert.Single(senders.List).Title);
            ContragentListAction recipients = new ContragentListAction();
            recipients.getExpression("Type").ExpValue = 1u;
            recipients.sort("Title");
            Assert.Equal(new[] { "Buyer Ltd", "Other Ltd" }, recipients.List.Select(c => c.Title));
        }
    }
}
