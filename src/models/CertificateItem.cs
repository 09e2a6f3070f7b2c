/*
 * Holds one line of goods on a certificate. NHibernate attributes map it to table
 * CERTIFICATE_ITEM, and XML serialization writes the five text fields as attributes. The indexer
 * implements IDataErrorInfo: each call checks one property by name against the same length limit
 * as its column mapping and stores the message in _lastError. Error then reports that stored
 * message, so it reflects only the most recent check. IsEmpty and IsTitleString classify a line by
 * which text fields are filled, and Clone produces a copy without the key or parent link.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Grain.models
{
    [Class(Table = "CERTIFICATE_ITEM", NameType = typeof(CertificateItem), Lazy = false)]
    [XmlRoot("CERTIFICATE_ITEM")]
    public class CertificateItem : AbstractModel, IDataErrorInfo
    {
        private int id;
        int idx;
        string itemOrder;
        string packageCount;
        string title;
        string weight;
        string marking;
        Certificate certificate;

        /// <summary>
        /// Kept only in memory: it is excluded from XML and, having no Property attribute, is not
        /// mapped to a column.
        /// </summary>
        [XmlIgnore]
        public int rowNumber;

        /// <summary>
        /// NHibernate's increment generator produces the key, and the key is left out of XML, so it
        /// does not travel with serialized items.
        /// </summary>
        [Id(0, Name = "Id", TypeType = typeof(System.Int32), Column = "ID")]
        [XmlIgnore]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        [Property(0, Column = "IDX")]
        [XmlIgnore]
        public virtual int Idx
        {
            get { return idx; }
            set { this.idx = value; }
        }

        [XmlAttribute("itemOrder")]
        [Property(0, Column = "ITEMORDER", Length = 50)]
        public virtual string ItemOrder
        {
            get { return itemOrder; }
            set { this.itemOrder = value; }
        }

        [Property(0, Column = "PACKAGECOUNT", Length = 500)]
        [XmlAttribute("packageCount")]
        public virtual string PackageCount
        {
            get { return packageCount; }
            set { this.packageCount = value; }
        }

        /// <summary>
        /// Title is the only field marked Required; the indexer rejects a null or empty Title,
        /// while the other text fields may be empty.
        /// </summary>
        [CriterionElement(value = Condition.Required)]
        [Property(0, Column = "TITLE", Length = 20000)]
        [XmlAttribute("title")]
        public virtual string Title
        {
            get { return title; }
            set { this.title = value; }
        }

        [Property(0, Column = "WEIGHT", Length = 500)]
        [XmlAttribute("weight")]
        public virtual string Weight
        {
            get { return weight; }
            set { this.weight = value; }
        }

        [Property(0, Column = "MARKING", Length = 500)]
        [XmlAttribute("marking")]
        public virtual string Marking
        {
            get { return marking; }
            set { this.marking = value; }
        }

        /// <summary>
        /// The parent certificate is joined through the Certificate column when the item is loaded;
        /// it is excluded from XML, so serialized items carry no parent link.
        /// </summary>
        [ManyToOne(0, ClassType = typeof(Certificate), Column = "Certificate", Fetch = FetchMode.Join)]
        [XmlIgnore]
        public Certificate Certificate
        {
            get { return certificate; }
            set { this.certificate = value; }
        }

        public CertificateItem()
        {
        }

        /// <summary>
        /// Identifies the item by its key alone, e.g. id 7 gives "(7)".
        /// </summary>
        public override String getDescription()
        {
            return "(" + id + ")";
        }

        /// <summary>
        /// Hides the base Clone: the copy gets Id 0 and no Certificate, so it shares neither the
        /// source's key nor its parent and can be attached to another certificate.
        /// </summary>
        public new CertificateItem Clone()
        {
            CertificateItem item = (CertificateItem)base.Clone();
            item.Id = 0;
            item.Certificate = null;
            return item;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Holds the last message produced by the indexer; it starts empty and is excluded from
        /// binary serialization.
        /// </summary>
        [field: NonSerialized]
        string _lastError = "";

        [XmlIgnore]
        public string this[string columnName]
        {
            get
            {
                // Cleared first so that a property that passes leaves no stale message from an
                // earlier call.
                _lastError = "";

                switch (columnName)
                {
                    case "ItemOrder":
                        // The limit equals the column Length of 50: a 50-character value passes,
                        // 51 characters sets the message, and null or empty passes.
                        if (string.IsNullOrEmpty(this.ItemOrder) || this.ItemOrder.Length <= 50)
                        {
                        }
                        else
                        {
                            _lastError = "Item number не должен привышать 50 знаков.";
                        }
                        break;
                    case "Marking":
                        if (string.IsNullOrEmpty(this.Marking) || this.Marking.Length <= 500)
                        {
                        }
                        else
                        {
                            _lastError = "Markings and numbers не должно привышать 500 знаков.";
                        }
                        break;
                    case "PackageCount":
                        if (string.IsNullOrEmpty(this.PackageCount) || this.PackageCount.Length <= 500)
                        {
                        }
                        else
                        {
                            _lastError = "Number and kind of packages не должно привышать 500 знаков.";
                        }
                        break;
                    case "Title":
                        // Unlike the other fields, an empty value fails here: null or "" sets the
                        // message, as does anything over 20000 characters.
                        if (!string.IsNullOrEmpty(this.Title) && this.Title.Length <= 20000)
                        {
                        }
                        else
                        {
                            _lastError = "Description of goods обязательное поле, не должно привышать 20000 знаков.";
                        }
                        break;
                    case "Weight":
                        if (string.IsNullOrEmpty(this.Weight) || this.Weight.Length <= 500)
                        {
                        }
                        else
                        {
                            _lastError = "Gross and net mass не должно привышать 500 знаков.";
                        }
                        break;
                    // Properties without a rule, such as Idx or an unknown name, report no error.
                    default:
                        _lastError = "";
                        break;
                }

                return _lastError;
            }
        }

        [XmlIgnore]
        public string Error
        {
            // Returns the message of the latest indexer call, not a summary over all properties.
            get { return _lastError; }
        }

        #endregion


        public bool IsEmpty()
        {
            // True only when all five text fields are null or empty; a field holding only spaces
            // counts as filled.
            return string.IsNullOrEmpty(this.ItemOrder)
                && string.IsNullOrEmpty(this.PackageCount)
                && string.IsNullOrEmpty(this.Title)
                && string.IsNullOrEmpty(this.Weight)
                && string.IsNullOrEmpty(this.Marking);
        }

        public bool IsTitleString()
        {
            // Detects a line with a Title and nothing else: Title must hold a non-whitespace
            // character and the other four fields must be null or empty. For example, a Title of "
            // " gives false, and a Title of "Wheat" with Weight "10" also gives false.
            return !string.IsNullOrEmpty(this.Title) && !string.IsNullOrEmpty(this.Title.Trim())
                                        && string.IsNullOrEmpty(this.ItemOrder)
                                        && string.IsNullOrEmpty(this.PackageCount)
                                        && string.IsNullOrEmpty(this.Marking)
                                        && string.IsNullOrEmpty(this.Weight);
        }
    }
}
