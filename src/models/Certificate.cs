/*
 * Defines the certificate record that NHibernate maps to the CERTIFICATE table, that XmlSerializer
 * writes as a row element, and that checks its own fields through IDataErrorInfo. Dates are kept
 * as DateTime values and reach XML through string twins formatted dd.MM.yyyy. The thirteen font
 * sizes live inside the single RenderingSetup string, which the FSize properties read and rewrite
 * through MultiString. The Created and Modified setters keep CreatedModified holding Modified when
 * it has a real value and Created otherwise. Goods lines sit in an inverse, IDX-ordered bag, and
 * the add, insert, remove and clone helpers keep each line's back reference and numbering
 * consistent.
 */
namespace JalvaTor.Grain.models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Drawing;
    using System.ComponentModel;
    using NHibernate.Mapping.Attributes;
    using JalvaTor.Framework.model;
    using JalvaTor.Framework.util;
    using JalvaTor.Framework.util.attribute;
    using JalvaTor.Framework.util.enumeration;
    using JalvaTor.Grain.util.npoi;
    using System.Text.RegularExpressions;

    /// <summary>
    /// With Lazy = false, NHibernate loads the certificate itself instead of handing out a proxy;
    /// the XmlRoot name sets the element written for each certificate.
    /// </summary>
    [XmlRoot(ElementName = "row")]
    [Class(Table = "CERTIFICATE", NameType = typeof(Certificate), Lazy = false)]
    public class Certificate : AbstractModel, IDataErrorInfo
    {
        /// <summary>
        /// Error returns only the message of the most recent indexer call, because every call
        /// overwrites _lastError. After validating several columns in a row, it reports just the
        /// last one checked.
        /// </summary>
        [XmlIgnore]
        public string Error => _lastError;
        private CertificateType certificateType;
        /// <summary>
        /// Starts empty, so Error is empty until the indexer has found a problem.
        /// </summary>
        private string _lastError = "";

        /// <summary>
        /// Defaults for a new record: status DOCUMENT, issuing country preset, an empty goods list,
        /// and font size 10 for all thirteen print fields fSize1..fSize13.
        /// </summary>
        public Certificate()
        {
            certificateType = CertificateType.NA;
            status = (int)CertificateStatus.DOCUMENT;
            issuedIn = "RUSSIAN FEDERATION";
            // The list starts empty rather than null, so CertItems and Clone can run on a new,
            // unsaved record.
            items = new List<CertificateItem>();
            renderingSetup = "fSize1=10, fSize2=10, fSize3=10, fSize4=10, fSize5=10, fSize6=10, fSize7=10, fSize8=10, fSize9=10, fSize10=10, fSize11=10, fSize12=10, fSize13=10";
        }
        /// <summary>
        /// The increment generator hands out the next key when the row is saved. Clone resets Id to
        /// 0 so that a copy counts as a new row.
        /// </summary>
        [XmlIgnore]
        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "increment")]
        public virtual int Id { get => id; set => id = value; }
        /// <summary>
        /// The link is required (NotNull), and ArmNumber reads through it during XML serialization,
        /// so a record must have Arm set before it is exported.
        /// </summary>
        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), NotNull = true)]
        [XmlIgnore]
        public virtual Arm Arm { get => arm; set => arm = value; }
        [CriterionElement(value = Condition.Eq)]
        [Property(0, Column = "STATUS")]
        [XmlAttribute(AttributeName = "status")]
        public virtual int Status { get => status; set => status = value; }
        [XmlIgnore]
        [Property(0, Column = "CREATED")]
        [CriterionElement(value = Condition.GeDate, expressionName = "CreatedFrom")]
        [CriterionElement(value = Condition.LeDate, expressionName = "CreatedTo")]
        public virtual DateTime Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
                // Created only seeds CreatedModified while no real Modified value exists. Setting
                // Created then Modified, or Modified then Created, both leave the modification
                // time in CreatedModified.
                if (!this.modified.HasValue || this.modified == DateTime.MinValue)
                {
                    this.createdModified = created;
                }
            }
        }

        [Property(0, Column = "BLANKNO")]
        [XmlAttribute(AttributeName = "blankNo")]
        [CriterionElement(value = Condition.Eq)]
        public virtual int BlankNo { get => blankNo; set => blankNo = value; }

        /// <summary>
        /// Pads to seven digits: 42 becomes "0000042". A number with more digits is printed in
        /// full, and a negative one gets a leading minus sign.
        /// </summary>
        public string GetBlankNo()
        {
            return blankNo.ToString("0000000");
        }

        /// <summary>
        /// The column allows 14 chars, while the ReferenceNo check in the indexer only accepts the
        /// ten-char form of one year char, three chamber chars and six digits.
        /// </summary>
        [XmlAttribute(AttributeName = "referenceNo")]
        [CriterionElement(value = Condition.Like, expressionName = "ReferenceNo")]
        [CriterionElement(value = Condition.Custom, expressionName = "RefYear")]
        [Property(0, Column = "REFERENCENO", Length = 14)]
        [CriterionElement(value = Condition.Custom, expressionName = "RefRR")]
        [CriterionElement(value = Condition.Custom, expressionName = "RefCC")]
        [CriterionElement(value = Condition.Custom, expressionName = "RefNoBelmevelNr")]
        [CriterionElement(value = Condition.Custom, expressionName = "RefNoNr")]
        public virtual string ReferenceNo { get => referenceNo; set => referenceNo = value; }

        /// <summary>
        /// ReferenceNo layout: the first char is the year, chars 1..3 the chamber number and the
        /// rest the certificate number. For "5123000045" the parts are "5", "123" and "000045". A
        /// value shorter than 4 chars has empty chamber and number parts.
        /// </summary>
        public string GetRefNoYNr()//год
        {
            // The guard returns an empty string for null or empty references, so callers never get
            // null from these helpers.
            if (!string.IsNullOrEmpty(ReferenceNo))
                return ReferenceNo.Substring(0, 1);
            return "";
        }

        /// <summary>
        /// Returns an empty string when ReferenceNo has fewer than 4 chars.
        /// </summary>
        public string GetRefNoBelmevelNr()//ТПП номер
        {
            if (!string.IsNullOrEmpty(ReferenceNo) && ReferenceNo.Length >= 4)
                return ReferenceNo.Substring(1, 3);
            return "";
        }

        /// <summary>
        /// Everything after the fourth char, or an empty string when there is none. The ReferenceNo
        /// check below requires exactly 6 digits here, so a valid reference is 10 chars long.
        /// </summary>
        public string GetRefNoNr()//номер
        {
            if (!string.IsNullOrEmpty(ReferenceNo) && ReferenceNo.Length >= 4)
                return ReferenceNo.Substring(4);
            return "";
        }

        [CriterionElement(value = Condition.FieldLike)]
        [Property(0, Column = "EXPERT", Length = 100)]
        [XmlAttribute(AttributeName = "expert")]
        public virtual string Expert { get => expert; set => expert = value; }
        private int id;
        private Arm arm;
        private int status;
        private DateTime created;
        private int blankNo;
        private string referenceNo;
        private string expert;
        /// <summary>
        /// Throughout the class, both null and DateTime.MinValue count as "not modified": see the
        /// Created setter, the Modified setter and ModifiedCert.
        /// </summary>
        private DateTime? modified;
        private string modifierExpert;
        private string modificationComment;
        /// <summary>
        /// These four link fields share the 14-char column length of REFERENCENO, and Clone clears
        /// all of them on the copy.
        /// </summary>
        private string hasDuplicate;
        private string duplicateFor;
        private string replacedBy;
        private string replacementFor;

        [XmlIgnore]
        [Property(0, Column = "MODIFIED")]
        public virtual DateTime? Modified
        {
            get
            {
                return modified;
            }
            set
            {
                modified = value;
                // Only a real value is copied into CreatedModified. Assigning null or
                // DateTime.MinValue leaves CreatedModified at whatever it held before, so setting
                // Modified back to null does not bring Created back into it.
                if (modified.HasValue)
                {
                    if (modified != DateTime.MinValue)
                    {
                        createdModified = modified.Value;
                    }
                }
            }
        }

        [XmlAttribute(AttributeName = "modifierExpert")]
        [CriterionElement(value = Condition.FieldLike)]
        [Property(0, Column = "MODIFIEREXPERT", Length = 100)]
        public virtual string ModifierExpert { get => modifierExpert; set => modifierExpert = value; }
        [XmlAttribute(AttributeName = "modificationComment")]
        [Property(0, Column = "MODIFICATIONCOMMENT", Length = 1000)]
        public virtual string ModificationComment { get => modificationComment; set => modificationComment = value; }

        [Property(0, Column = "HASDUPLICATE", Length = 14)]
        [XmlAttribute(AttributeName = "hasDuplicate")]
        public virtual string HasDuplicate { get => hasDuplicate; set => hasDuplicate = value; }

        [XmlAttribute(AttributeName = "duplicateFor")]
        [Property(0, Column = "DUPLICATEFOR", Length = 14)]
        public virtual string DuplicateFor { get => duplicateFor; set => duplicateFor = value; }

        [Property(0, Column = "REPLACEDBY", Length = 14)]
        [XmlAttribute(AttributeName = "replacedBy")]
        public virtual string ReplacedBy { get => replacedBy; set => replacedBy = value; }

        [Property(0, Column = "REPLACEMENTFOR", Length = 14)]
        [XmlAttribute(AttributeName = "replacementFor")]
        public virtual string ReplacementFor { get => replacementFor; set => replacementFor = value; }
        private DateTime issued;
        private string issueExpert;
        private string comment;
        private string sender;
        private string recipient;
        private string belmevelInfo;

        /// <summary>
        /// Excluded from XML as a DateTime; it is exported as text through IssuedCert instead.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "ISSUED")]
        public virtual DateTime Issued { get => issued; set => issued = value; }
        [XmlAttribute(AttributeName = "issueExpert")]
        [Property(0, Column = "ISSUEEXPERT", Length = 100)]
        public virtual string IssueExpert { get => issueExpert; set => issueExpert = value; }
        [XmlAttribute(AttributeName = "comment")]
        [Property(0, Column = "COMMENT", Length = 1000)]
        public virtual string Comment { get => comment; set => comment = value; }

        [CriterionElement(value = Condition.FieldLike)]
        [Property(0, Column = "SENDER", Length = 1500)]
        [XmlAttribute(AttributeName = "sender")]
        public virtual string Sender { get => sender; set => sender = value; }
        [XmlAttribute(AttributeName = "recipient")]
        [Property(0, Column = "RECIPIENT", Length = 1500)]
        [CriterionElement(value = Condition.FieldLike)]
        public virtual string Recipient { get => recipient; set => recipient = value; }
        [XmlAttribute(AttributeName = "belmevelInfo")]
        [Property(0, Column = "TPPINFO", Length = 1500)]
        public virtual string BelmevelInfo { get => belmevelInfo; set => belmevelInfo = value; }

        private string supportInfo;
        [Property(0, Column = "SUPPORTINFO", Length = 1200)]
        [XmlAttribute(AttributeName = "supportInfo")]
        [CriterionElement(value = Condition.FieldLike)]
        public virtual string SupportInfo { get => supportInfo; set => supportInfo = value; }

        /// <summary>
        /// This string is the only stored state for the font sizes. The fSize fields are not read
        /// back by the FSize getters.
        /// </summary>
        private string renderingSetup;
        [XmlIgnore]
        [Property(0, Column = "RENDERINGSETUP")]
        public virtual string RenderingSetup { get => renderingSetup; set => renderingSetup = value; }

        private IList<CertificateItem> items;
        /// <summary>
        /// Inverse means NHibernate writes the CERTIFICATE key from each CertificateItem's
        /// Certificate reference, so every line added here needs that back reference set.
        /// all-delete-orphan deletes lines dropped from the list on flush. OrderBy IDX returns
        /// lines sorted by their Idx numbers.
        /// </summary>
        [XmlIgnore]
        [Bag(0, Lazy = CollectionLazy.Extra, Generic = true, Inverse = true, Cascade = "all-delete-orphan", OrderBy = "IDX")]
        [Key(1, Column = "CERTIFICATE")]
        [OneToMany(2, ClassType = typeof(CertificateItem))]
        [CriterionElement(expressionName = "CertificateItem.Title", value = Condition.Custom)]
        [CriterionElement(expressionName = "CertificateItem.Title.Or", value = Condition.Custom)]
        [CriterionElement(expressionName = "CertificateItem.Criteria", value = Condition.Custom, fieldName = "Origin")]
        public IList<CertificateItem> Items { get => items; set => items = value; }
        /// <summary>
        /// Example: ReferenceNo "5123000045" with id 17 gives "5123000045(17)". A null reference
        /// gives "(17)", because string concatenation treats null as empty.
        /// </summary>
        public override string getDescription()
        {
            return referenceNo + "(" + id + ")";
        }
        private int armNumber;

        /// <summary>
        /// Serialized as the Idx of the linked Arm. Reading it with no Arm set throws
        /// NullReferenceException. A deserialized value goes into armNumber, which the getter does
        /// not use.
        /// </summary>
        [XmlAttribute(AttributeName = "armNumber")]
        public int ArmNumber
        {
            get => arm.Idx; set => armNumber = value;
        }

        /// <summary>
        /// The getter builds a fresh array from items on each read, so changes to the array do not
        /// reach the list. The setter ignores null and otherwise replaces the whole list, leaving
        /// each incoming item's Certificate reference as it came.
        /// </summary>
        [XmlArray("uGoodsList")]
        [XmlArrayItem("commodity")]
        public CertificateItem[] CertItems
        {
            get
            {
                return items.ToArray();
            }
            set
            {
                if (value != null)
                    items = new List<CertificateItem>(value);
            }
        }

        private MultiString mlRenderingSetup;

        /// <summary>
        /// The getter builds a new MultiString from renderingSetup with a comma separator on every
        /// read. Any object assigned through the setter is replaced on the next read, so changes
        /// count only once they are stored back into RenderingSetup.
        /// </summary>
        [XmlIgnore]
        public MultiString MlRenderingSetup
        {
            get
            {
                mlRenderingSetup = new MultiString(renderingSetup, ",");
                return mlRenderingSetup;
            }
            set => mlRenderingSetup = value;
        }

        private string fSize1;

        [XmlAttribute(AttributeName = "fSize1")]
        public string FSize1
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize1");
            // Each write parses the current RenderingSetup, passes only the key fSize1 and the new
            // value to SetStringValueByKey, and stores the returned string as the new
            // RenderingSetup. FSize2 through FSize13 below follow this same read-modify-write path
            // with their own keys.
            set
            {
                fSize1 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize1", value);
            }
        }

        private string fSize2;

        [XmlAttribute(AttributeName = "fSize2")]
        public string FSize2
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize2");
            set
            {
                fSize2 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize2", value);
            }
        }

        private string fSize3;

        [XmlAttribute(AttributeName = "fSize3")]
        public string FSize3
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize3");
            set
            {
                fSize3 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize3", value);
            }
        }

        private string fSize4;

        [XmlAttribute(AttributeName = "fSize4")]
        public string FSize4
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize4");
            set
            {
                fSize4 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize4", value);
            }
        }

        private string fSize5;

        [XmlAttribute(AttributeName = "fSize5")]
        public string FSize5
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize5");
            set
            {
                fSize5 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize5", value);
            }
        }

        private string fSize6;

        [XmlAttribute(AttributeName = "fSize6")]
        public string FSize6
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize6");
            set
            {
                fSize6 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize6", value);
            }
        }

        private string fSize7;

        [XmlAttribute(AttributeName = "fSize7")]
        public string FSize7
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize7");
            set
            {
                fSize7 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize7", value);
            }
        }

        private string fSize8;

        [XmlAttribute(AttributeName = "fSize8")]
        public string FSize8
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize8");
            set
            {
                fSize8 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize8", value);
            }
        }

        private string fSize9;

        [XmlAttribute(AttributeName = "fSize9")]
        public string FSize9
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize9");
            set
            {
                fSize9 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize9", value);
            }
        }

        private string fSize10;

        [XmlAttribute(AttributeName = "fSize10")]
        public string FSize10
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize10");
            set
            {
                fSize10 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize10", value);
            }
        }

        private string fSize11;

        [XmlAttribute(AttributeName = "fSize11")]
        public string FSize11
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize11");
            set
            {
                fSize11 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize11", value);
            }
        }

        private string fSize12;

        [XmlAttribute(AttributeName = "fSize12")]
        public string FSize12
        {
            get => MlRenderingSetup.GetStringValueByKey("fSize12");
            set
            {
                fSize12 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize12", value);
            }
        }

        private string fSize13;

        [XmlAttribute(AttributeName = "fSize13")]
        public string FSize13
        {
            // The last of the thirteen keys preset by the constructor. Reads and writes of every
            // FSize property go through RenderingSetup in the same way.
            get => MlRenderingSetup.GetStringValueByKey("fSize13");
            set
            {
                fSize13 = value;
                RenderingSetup = MlRenderingSetup.SetStringValueByKey("fSize13", value);
            }
        }
        /// <summary>
        /// Exports Created as day.month.four-digit-year text, or an empty string when Created was
        /// never set (DateTime.MinValue). The value written by the setter is not read back by the
        /// getter.
        /// </summary>
        private string createdCert;
        [XmlAttribute(AttributeName = "created")]
        public string CreatedCert
        {
            get
            {
                if (created != DateTime.MinValue)
                    return created.ToString("dd.MM.yyyy");
                return "";
            }
            set => createdCert = value;
        }

        private string modifiedCert;
        [XmlAttribute(AttributeName = "modified")]
        public string ModifiedCert
        {
            get
            {
                // Follows the class-wide rule that null and DateTime.MinValue both mean "not
                // modified", so either one exports as an empty string.
                if (modified.HasValue && modified != DateTime.MinValue)
                    return modified.Value.ToString("dd.MM.yyyy");
                return "";
            }
            set => modifiedCert = value;
        }

        private string issuedCert;
        [XmlAttribute(AttributeName = "issued")]
        public string IssuedCert
        {
            get
            {
                // Unlike the other date strings, this one has no MinValue check, so an unset
                // Issued still produces formatted text.
                return issued.ToString("dd.MM.yyyy");
            }
            set => issuedCert = value;
        }

        /// <summary>
        /// Not mapped; it is derived on each read from the stored integer Status, so a change made
        /// through Status shows here immediately.
        /// </summary>
        [XmlIgnore]
        public CertificateStatus CertificateStatus
        {
            get
            {
                return ExtentionCertificateStatus.GetStatusByValue(status);
            }
        }

        [XmlIgnore]
        public Color CertificateColor
        {
            get
            {
                // The color follows the derived status and is recomputed on every read.
                return ExtentionCertificateStatus.GetColor(CertificateStatus);
            }
        }
        /// <summary>
        /// Maintained by the Created and Modified setters, and mapped to its own column for the
        /// from/to date criteria. Assigning it directly skips the Created/Modified rule.
        /// </summary>
        private DateTime createdModified;
        [XmlIgnore]
        [CriterionElement(expressionName = "CreatedModifiedTo", value = Condition.LeDate)]
        [Property(0, Column = "CREATEDMODIFIED")]
        [CriterionElement(expressionName = "CreatedModifiedFrom", value = Condition.GeDate)]
        public virtual DateTime CreatedModified { get => createdModified; set => createdModified = value; }

        /// <summary>
        /// Clone resets this counter to 0 on the copy.
        /// </summary>
        private uint sync;
        [XmlIgnore]
        [CriterionElement(value = Condition.Eq)]
        [Property(0, Column = "SYNC")]
        public virtual uint Sync { get => sync; set => sync = value; }

        private string belmevelCity;
        [XmlAttribute(AttributeName = "belmevelCity")]
        [Property(0, Column = "TPPCITY", Length = 100)]
        public virtual string BelmevelCity
        {
            get { return belmevelCity; }
            set { belmevelCity = value; }
        }

        private string issuedIn;
        [Property(0, Column = "ISSUEDIN", Length = 128)]
        [XmlAttribute(AttributeName = "issuedIn")]
        public virtual string IssuedIn
        {
            get { return issuedIn; }
            set { issuedIn = value; }
        }

        private string fileComment;
        [Property(0, Column = "FILECOMMENT", Length = 1000)]
        [XmlAttribute(AttributeName = "fileComment")]
        public virtual string FileComment
        {
            get { return fileComment; }
            set { fileComment = value; }
        }

        private string fileName;
        [Property(0, Column = "FILENAME", Length = 1000)]
        [XmlAttribute(AttributeName = "fileName")]
        public virtual string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The column is declared NOT NULL with a default of 0, which matches the 0 that Clone
        /// assigns.
        /// </summary>
        [Column(1, Name = "ACTPRESENT", NotNull = true, Default = "0")]
        [CriterionElement(value = Condition.Eq)]
        [Property(0, Column = "ACTPRESENT")]
        [XmlAttribute(AttributeName = "actPresent")]
        public virtual uint ActPresent { get; set; }

        [XmlAttribute(AttributeName = "actNumber")]
        [CriterionElement(value = Condition.Eq)]
        [Property(0, Column = "ACTNUMBER", Length = 50)]
        public virtual string ActNumber { get; set; }
        private string actDateCert;

        [Property(0, Column = "ACTDATE")]
        [CriterionElement(value = Condition.Eq)]
        [XmlIgnore]
        public virtual DateTime? ActDate { get; set; }
        [XmlAttribute(AttributeName = "actDate")]
        public string ActDateCert
        {
            get
            {
                // Both null and DateTime.MinValue export as an empty string, so only a real act
                // date produces text.
                if (ActDate != null)
                    if (ActDate != DateTime.MinValue)
                        return ActDate.Value.ToString("dd.MM.yyyy");
                return "";
            }
            set => actDateCert = value;
        }

        /// <summary>
        /// The copy keeps what base.Clone gives for the fields not reset here, such as ReferenceNo,
        /// Status, BlankNo, Created, Sender and Recipient. Identity, modification data, duplicate
        /// and replacement links, sync, file data and act data are cleared.
        /// </summary>
        public Certificate Clone()
        {
            var copy = (Certificate)base.Clone();
            // An Id of 0 makes NHibernate treat the copy as a new row, so saving it inserts a
            // record instead of overwriting the source.
            copy.Id = 0;
            copy.Modified = null;
            copy.ModificationComment = null;
            copy.modifierExpert = null;
            // A fresh list is assigned before the loop, so the cloned lines go into the copy's own
            // list while the loop reads this certificate's Items.
            copy.Items = new List<CertificateItem>();
            copy.DuplicateFor = null;
            copy.HasDuplicate = null;
            copy.ReplacedBy = null;
            copy.ReplacementFor = null;
            copy.Sync = 0;
            copy.FileComment = string.Empty;
            copy.FileName = string.Empty;
            copy.ActDate = null;
            copy.ActNumber = null;
            copy.ActPresent = 0;
            foreach (CertificateItem item in Items)
            {
                CertificateItem itemCopy = item.Clone();
                // The back reference has to point to the copy, because the inverse bag takes each
                // line's owner from this property when saving.
                itemCopy.Certificate = copy;
                copy.Items.Add(itemCopy);
            }

            return copy;
        }

        /// <summary>
        /// Appends at the end and sets the back reference the inverse mapping needs. Idx is left as
        /// the CertificateItem object starts it, unlike Insert and Remove, which renumber.
        /// </summary>
        public CertificateItem AddCertificateItem()
        {
            CertificateItem item = new CertificateItem { Certificate = this };
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// After removal, every line is renumbered from 1 so that IDX ordering matches list order.
        /// For example, removing index 1 from three lines leaves Idx 1 and 2.
        /// </summary>
        public void RemoveCertificateItem(int index)
        {
            Items.RemoveAt(index);
            for (var i = 0; i < Items.Count; i++)
                Items[i].Idx = i + 1;
        }

        /// <summary>
        /// Only lines from the insert point onward are renumbered, because the ones before it keep
        /// their positions. Inserting at index 1 into lines numbered 1, 2, 3 gives the new line Idx
        /// 2 and moves the former second and third lines to 3 and 4.
        /// </summary>
        public CertificateItem InsertCertificateItem(int index)
        {
            CertificateItem item = new CertificateItem { Certificate = this };
            Items.Insert(index, item);
            for (var i = index; i < Items.Count; i++)
                Items[i].Idx = i + 1;
            return item;
        }

        /// <summary>
        /// Carries no mapping attribute and is excluded from XML, so it lives only in memory. A new
        /// record starts as CertificateType.NA.
        /// </summary>
        [XmlIgnore]
        public CertificateType CertificateType
        {
            get => certificateType;
            set => certificateType = value;
        }
        /// <summary>
        /// A public field with no mapping attribute, kept only in memory and excluded from XML.
        /// </summary>
        [XmlIgnore]
        public ExcelImportResult ExcelImportResult;
        /// <summary>
        /// The IDataErrorInfo lookup: each call clears _lastError, checks the named column and
        /// returns the message, or an empty string when the value passes.
        /// </summary>
        [XmlIgnore]
        public string this[string columnName]
        {
            get

            {
                _lastError = "";
                switch (columnName)
                {
                    case "ReferenceNo":
                        // The number part is trimmed, then it must be exactly six chars and match
                        // six digits. For "5123000045" the part is "000045", which passes. For
                        // "512345" the part is "45", which fails. A null ReferenceNo gives an
                        // empty part and also fails.
                        if (string.IsNullOrEmpty(GetRefNoNr().Trim()) || GetRefNoNr().Trim().Length != 6 || Regex.Matches(GetRefNoNr().Trim(), @"^\d{6}$", RegexOptions.Singleline).Count != 1)
                            _lastError = "Поле номер сертификата должно содержать 6 знаков.";
                        break;
                    case "Sender":
                        // Sender is required: null, empty or all-whitespace values fail, and so
                        // does a value longer than 1500 chars, counted before trimming.
                        if (Sender == null || string.IsNullOrEmpty(Sender.Trim()) || Sender.Length > 1500)
                            _lastError = "Consignor обязательное поле, не должно превышать 1500 знаков.";
                        break;
                    case "Recipient":
                        // Recipient, Expert and SupportInfo are optional: an empty value passes,
                        // and only the column limits of 1500, 100 and 1200 chars are checked.
                        if (!string.IsNullOrEmpty(Recipient))
                            if (Recipient.Length > 1500)
                                _lastError = "Consignee не должно превышать 1500 знаков.";
                        break;
                    case "Expert":
                        if (!string.IsNullOrEmpty(Expert))
                            if (Expert.Length > 100)
                                _lastError = "Ф.И.О. эксперта не должно превышать 100 знаков.";
                        break;
                    case "SupportInfo":
                        if (!string.IsNullOrEmpty(SupportInfo))
                            if (SupportInfo.Length > 1200)
                                _lastError = "Remarks не должно превышать 1200 знаков.";
                        break;
                    case "BelmevelCity":
                        // BelmevelCity, BelmevelInfo and ActNumber are required and limited to their column
                        // lengths.
                        if (string.IsNullOrEmpty(BelmevelCity) || string.IsNullOrEmpty(BelmevelCity.Trim()) || BelmevelCity.Length > 100)
                            _lastError = "Place обязательное поле, не должно превышать 100 знаков.";
                        break;
                    case "BelmevelInfo":
                        if (string.IsNullOrEmpty(BelmevelInfo) || string.IsNullOrEmpty(BelmevelInfo.Trim()) || BelmevelInfo.Length > 1500)
                            _lastError = "Issuing authority  обязательное поле, не должно превышать 1500 знаков.";
                        break;
                    case "ActNumber":
                        if (string.IsNullOrEmpty(ActNumber) || string.IsNullOrEmpty(ActNumber.Trim()) || ActNumber.Length > 50)
                            _lastError = "Номер акта экспертизы обязательное поле, не должно превышать 50 знаков.";
                        break;
                    case "ActDate":
                        // ActDate is required, but any non-null date passes, DateTime.MinValue
                        // included.
                        if (ActDate == null || !ActDate.HasValue)
                            _lastError = "Дата акта экспертизы обязательное поле.";
                        break;
                    // Columns without a rule always validate as empty, so an unknown column name
                    // never reports an error.
                    default:
                        _lastError = "";
                        break;
                }
                return _lastError;
            }
        }
    }
}
