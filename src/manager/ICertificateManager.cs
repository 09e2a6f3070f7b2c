/*
 * Declares the contract for managing Certificate models on top of IModelManager<Certificate>. It
 * covers queries scoped by an Arm, status actions that take an expert string and an Arm, and
 * duplicate and replacement creation. It also covers blank and reference number generation,
 * uniqueness checks and sync-state queries. Callers program against these signatures only, so any
 * implementing class must keep every signature as declared here.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.manager
{
    public interface ICertificateManager : IModelManager<Certificate>
    {
        IList<Certificate> GetListForPost(Arm arm);
        IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate);
        IList<Certificate> GetListForUploadInFile(Arm arm);
        Certificate GetByBlankNr(Arm arm, int blankNr);
        void DeleteCertificates(Arm arm, DateTime cleanDate);
        IList<Certificate> GetListByIdList(IList<int> list);
        /// <summary>
        /// Takes a Scroller of Certificate and returns one of the same type, with filter
        /// expressions keyed by string and a separate collection of sort fields.
        /// </summary>
        Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller, IDictionary<string, Expression> expressions, ICollection<SortField> sorts);
        /// <summary>
        /// DoIssue, DoCancel and DoCorrupt share one shape: the certificate, the expert string and
        /// the Arm go in, and a Certificate comes back.
        /// </summary>
        Certificate DoIssue(Certificate certificate, string expert, Arm arm);
        Certificate DoCancel(Certificate certificate, string expert, Arm arm);
        Certificate DoCorrupt(Certificate certificate, string expert, Arm arm);
        Certificate GetDuplicateCertificate(int id);
        Certificate GetReplaceByCertificate(int id, string countryIssued, string supportinfoLabel);
        Certificate CreateReplaceBy(Certificate certificate, Arm arm);
        Certificate GetCertificateByRefNo(string refNo);
        Certificate DoIssueReturn(Certificate certificate, string expert, Arm arm);
        Certificate CreateDuplicateCertificate(Certificate certificate);
        void CheckForReplace(Certificate certificate);
        void DeleteCertificate(Certificate certificate);
        int GenerateBlankNr(Arm arm);
        IList<Certificate> GetRelatedCertificates(Certificate certificate);
        /// <summary>
        /// Both generators receive the range bounds as refNrStart and refNrEnd; this one returns an
        /// int, while GenerateReferenceNr also takes countryIssued and returns a string.
        /// </summary>
        int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd);
        string GenerateReferenceNr(Arm arm, string countryIssued, int refNrStart, int refNrEnd);
        Certificate UpdateSyncCertificate(Certificate model);
        int GetCountCertificatesByStatus(Arm arm, CertificateStatus status);
        Certificate GetCertificateByBlankNr(Arm arm, int blankNr);
        /// <summary>
        /// The goods list comes with a goodsCriteriaAnd flag, and the exporter list and date range
        /// are passed separately.
        /// </summary>
        CertificateStat GetCertificateStat(Arm arm, bool goodsCriteriaAnd, IList<string> goodsList, IList<string> exporterList, DateTime dateFrom, DateTime dateTo);
        IList<object[]> GetCertificatesStatusCount(Arm arm);
        Certificate GetCertificateForChanges(Arm arm, int blankNr, string refNr, int status);
        bool CheckUniqueBlankNo(int blankNo, bool isNew);
        /// <summary>
        /// Reference numbers are checked for uniqueness together with belmevelNr, not on their own.
        /// </summary>
        bool CheckUniqueReferenceNo(string referenceNo, string belmevelNr, bool isNew);
        void ResetCertSyncStatus();
        bool IsExistsUnsync(Arm arm);
        /// <summary>
        /// The nullable int return lets an implementation report no count as distinct from a count
        /// of zero.
        /// </summary>
        int? GetUnsyncCount(Arm arm);
        /// <summary>
        /// Returns a StringBuilder rather than a string, so the caller can keep appending to it.
        /// </summary>
        System.Text.StringBuilder GetUnsyncCertificatesToString(Arm arm);
        IList<Certificate> GetUnsyncCertificates(Arm arm);
        void FillSearchCertificate(IList<Certificate> certificates);
        /// <summary>
        /// Each Online action takes the same arguments as its plain counterpart plus oldStatus, the
        /// CertificateStatus held before the change.
        /// </summary>
        Certificate DoIssueOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus);
        Certificate DoIssueReturnOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus);
        Certificate CreateDuplicateCertificateOnline(Certificate certificate, Arm arm);
        void ValidateBeforeIssue(Certificate certificate);
        Certificate DoCancelOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus);
        Certificate DoCorruptOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus);

    }
}
