using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;

namespace JalvaTor.Grain.models
{
    /// <summary>
    /// The search projection of a certificate: its goods titles in one text, kept under the
    /// certificate's Id, so a search on goods needs no join over the items.
    /// </summary>
    [Class(Table = "CERTIFICATE_SEARCH", NameType = typeof(CertificateSearch), Lazy = false)]
    public class CertificateSearch : AbstractModel
    {
        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "assigned")]
        public virtual int Id { get; set; }

        [Property(0, Column = "GOODS", Type = "StringClob")]
        public virtual string Goods { get; set; }

        public override string getDescription()
        {
            return "(" + Id + ")";
        }
    }
}
