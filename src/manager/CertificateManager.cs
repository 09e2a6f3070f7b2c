/*
 * Stores and retrieves certificates through NHibernate and runs their status workflow. The allowed
 * moves are DOCUMENT to ISSUED; ISSUED back to DOCUMENT or on to CANCELED, DUPLICATE or REPLACED;
 * and DOCUMENT or ISSUED to CORRUPTED. Each status change and each file change sets Sync to 0 and
 * goes through SaveCertificate, which merges the certificate with its goods and then rewrites its
 * CertificateSearch row, the goods-title text that searches match. Blank and reference numbers are
 * derived from the highest ones already stored, so a number counts as taken only once a
 * certificate holding it is saved. The online variants change the status locally first, then push
 * the certificate through SynchronizationManager and put the old status back if that fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.exception;
using JalvaTor.Grain.util.helper;
using Expression = JalvaTor.Framework.util.Expression;

namespace JalvaTor.Grain.manager
{
    /// <summary>
    /// Certificates of a workstation: their workflow, numbers, search and synchronisation marks.
    /// A certificate handed out for editing comes with its goods loaded.
    /// </summary>
    public class CertificateManager : OrmModelManager<Certificate>, ICertificateManager
    {
        #region Singelton
        public static CertificateManager Instance { get { return Nested.CertificateManager; } }

        private class Nested
        {
            /// <summary>
            /// An explicit static constructor keeps Nested from being marked beforefieldinit, so
            /// the instance below is created on the first read of Instance and not earlier.
            /// </summary>
            static Nested()
            {
            }
            internal static readonly CertificateManager CertificateManager = new CertificateManager();
        }
        #endregion

        public CertificateManager() { }

        public override Type getModelClass()
        {
            return typeof(Certificate);
        }

        /// <summary>
        /// The attached file of a certificate: documents\&lt;Id&gt; beside the program.
        /// </summary>
        public static string GetDocumentPath(Certificate certificate)
        {
            // The path is built from the Id alone, with no extension, so a Certificate carrying
            // only an Id is enough to find or delete its file.
            return Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" + certificate.Id;
        }

        #region Reading

        /// <summary>
        /// Loads the lazy Items collection while the session given to Read is still in use, so
        /// callers can walk the goods afterwards.
        /// </summary>
        private static IList<Certificate> WithItems(IList<Certificate> list)
        {
            foreach (Certificate c in list)
            {
                NHibernateUtil.Initialize(c.Items);
            }
            return list;
        }

        /// <summary>
        /// A null certificate from a lookup that found nothing passes through unchanged.
        /// </summary>
        private static Certificate WithItems(Certificate certificate)
        {
            if (certificate != null)
            {
                NHibernateUtil.Initialize(certificate.Items);
            }
            return certificate;
        }

        private static ICriteria ByArm(ISession session, Arm arm)
        {
            return session.CreateCriteria<Certificate>().Add(Restrictions.Eq("Arm", arm));
        }

        /// <summary>
        /// Unsynced means Sync is 0 and the status is not DOCUMENT, so drafts are never counted or
        /// sent, however often they are edited.
        /// </summary>
        private static ICriteria Unsynced(ISession session, Arm arm)
        {
            return ByArm(session, arm).Add(Restrictions.Eq("Sync", 0u))
                .Add(Restrictions.Not(Restrictions.Eq("Status", (int)CertificateStatus.DOCUMENT)));
        }

        /// <summary>
        /// The id is converted with Convert.ToInt32, so a boxed int, long or numeric string all
        /// work; an unknown id gives null.
        /// </summary>
        public override Certificate getModelById(object id)
        {
            return Read(s => WithItems(s.Get<Certificate>(Convert.ToInt32(id))));
        }

        /// <summary>
        /// The certificates still to be sent to the central database: changed since the last
        /// synchronisation, drafts left out.
        /// </summary>
        public IList<Certificate> GetListForPost(Arm arm)
        {
            return Read(s => WithItems(Unsynced(s, arm).AddOrder(Order.Asc("Id")).List<Certificate>()));
        }

        public IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate)
        {
            return Read(s => WithItems(ByArm(s, arm).Add(Restrictions.Ge("Created", certLastDate)).AddOrder(Order.Asc("Id")).List<Certificate>()));
        }

        /// <summary>
        /// What a file for the central database carries: the same certificates as a post.
        /// </summary>
        public IList<Certificate> GetListForUploadInFile(Arm arm)
        {
            return GetListForPost(arm);
        }

        public Certificate GetByBlankNr(Arm arm, int blankNr)
        {
            // SetMaxResults(1) lets UniqueResult return a single row even when several
            // certificates of the Arm share the blank, where it would otherwise throw.
            return Read(s => WithItems(ByArm(s, arm).Add(Restrictions.Eq("BlankNo", blankNr)).SetMaxResults(1).UniqueResult<Certificate>()));
        }

        public Certificate GetCertificateByBlankNr(Arm arm, int blankNr)
        {
            return GetByBlankNr(arm, blankNr);
        }

        public IList<Certificate> GetListByIdList(IList<int> list)
        {
            return Read(s => WithItems(s.CreateCriteria<Certificate>().Add(Restrictions.In("Id", list.ToArray())).AddOrder(Order.Asc("Id")).List<Certificate>()));
        }

        public Certificate GetCertificateByRefNo(string refNo)
        {
            // The search spans all Arms; among equal reference numbers the lowest Id wins.
            return Read(s => WithItems(s.CreateCriteria<Certificate>().Add(Restrictions.Eq("ReferenceNo", refNo)).AddOrder(Order.Asc("Id")).SetMaxResults(1).UniqueResult<Certificate>()));
        }

        public Certificate GetCertificateForChanges(Arm arm, int blankNr, string refNr, int status)
        {
            return Read(s => WithItems(ByArm(s, arm).Add(Restrictions.Eq("BlankNo", blankNr))
                .Add(Restrictions.Eq("ReferenceNo", refNr)).Add(Restrictions.Eq("Status", status))
                .SetMaxResults(1).UniqueResult<Certificate>()));
        }

        /// <summary>
        /// The certificates linked to this one as its duplicate, original, replacement or
        /// replaced one, either way.
        /// </summary>
        public IList<Certificate> GetRelatedCertificates(Certificate certificate)
        {
            // Outward links: the reference numbers this certificate stores in its four link
            // fields, empty ones dropped.
            string[] links = new[] { certificate.DuplicateFor, certificate.HasDuplicate, certificate.ReplacedBy, certificate.ReplacementFor }
                .Where(l => !string.IsNullOrEmpty(l)).ToArray();
            Disjunction related = Restrictions.Disjunction();
            if (links.Length > 0)
            {
                related.Add(Restrictions.In("ReferenceNo", links));
            }
            // Inward links: any certificate whose link fields hold this certificate's reference
            // number, e.g. a duplicate whose DuplicateFor equals it.
            if (!string.IsNullOrEmpty(certificate.ReferenceNo))
            {
                foreach (string link in new[] { "DuplicateFor", "HasDuplicate", "ReplacedBy", "ReplacementFor" })
                {
                    related.Add(Restrictions.Eq(link, certificate.ReferenceNo));
                }
            }
            // The certificate itself is excluded by Id, since it can match its own reference
            // number.
            return Read(s => s.CreateCriteria<Certificate>().Add(related)
                .Add(Restrictions.Not(Restrictions.Eq("Id", certificate.Id))).AddOrder(Order.Asc("Id")).List<Certificate>());
        }

        public int GetCountCertificatesByStatus(Arm arm, CertificateStatus status)
        {
            return Read(s => ByArm(s, arm).Add(Restrictions.Eq("Status", (int)status)).SetProjection(Projections.RowCount()).UniqueResult<int>());
        }

        /// <summary>
        /// Rows of {status, count}, both Int32.
        /// </summary>
        public IList<object[]> GetCertificatesStatusCount(Arm arm)
        {
            // GroupProperty plus RowCount gives one row per status present for the Arm; statuses
            // with no certificates do not appear.
            return Read(s => ByArm(s, arm).SetProjection(Projections.ProjectionList()
                    .Add(Projections.GroupProperty("Status")).Add(Projections.RowCount()))
                .List<object[]>());
        }

        /// <summary>
        /// The issued certificates of the period, of the given senders when any are named, whose
        /// goods titles hold all (goodsCriteriaAnd) or any of the given texts.
        /// </summary>
        public CertificateStat GetCertificateStat(Arm arm, bool goodsCriteriaAnd, IList<string> goodsList, IList<string> exporterList, DateTime dateFrom, DateTime dateTo)
        {
            // Only the date and status filters run in the database; the sender and goods filters
            // below run in memory on the loaded goods.
            IList<Certificate> issued = Read(s => WithItems(ByArm(s, arm).Add(Restrictions.Eq("Status", (int)CertificateStatus.ISSUED))
                .Add(Restrictions.Between("Issued", DateUtil.BeginOfDay(dateFrom), DateUtil.EndOfDay(dateTo))).List<Certificate>()));
            CertificateStat stat = new CertificateStat();
            foreach (Certificate c in issued)
            {
                // The sender must contain at least one of the given texts, ignoring case; an empty
                // or null list disables this filter.
                if (exporterList != null && exporterList.Count > 0 && !exporterList.Any(x => Contains(c.Sender, x)))
                {
                    continue;
                }
                if (goodsList != null && goodsList.Count > 0)
                {
                    Func<string, bool> found = g => c.Items.Any(i => Contains(i.Title, g));
                    // With goodsCriteriaAnd each text must occur in some goods title; otherwise
                    // one match suffices. E.g. texts {"wheat","barley"} with only wheat goods
                    // passes with OR and fails with AND.
                    if (goodsCriteriaAnd ? !goodsList.All(found) : !goodsList.Any(found))
                    {
                        continue;
                    }
                }
                stat.CertificateCount++;
                // ItemCount adds every goods row of a matching certificate, not only the rows that
                // matched the texts.
                stat.ItemCount += c.Items.Count;
            }
            return stat;
        }

        private static bool Contains(string text, string part)
        {
            // A null text never matches; the comparison ignores case using the current culture.
            return text != null && text.IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        #endregion

        #region Search

        /// <summary>
        /// A page of certificates matching the set expressions: the generic ones, the parts of the
        /// reference number and the goods titles.
        /// </summary>
        public Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller, IDictionary<string, Expression> expressions, ICollection<SortField> sorts)
        {
            return Read(s =>
            {
                ICriteria criteria = s.CreateCriteria<Certificate>();
                foreach (Expression e in expressions.Values)
                {
                    // Custom expressions are resolved by name below; a null criterion (unset or
                    // unknown) simply adds no restriction.
                    ICriterion criterion = e.Condition == Condition.Custom ? CreateCustomCriterion(e, expressions) : CreateCriterion(e);
                    if (criterion != null)
                    {
                        criteria.Add(criterion);
                    }
                }
                return GetPage(criteria, scroller, sorts);
            });
        }

        private static ICriterion CreateCustomCriterion(Expression e, IDictionary<string, Expression> expressions)
        {
            // Unset expressions add nothing, so the search widens rather than failing.
            if (!e.IsSet)
            {
                return null;
            }
            string value = e.ExpValue.ToString().Trim();
            switch (e.Name)
            {
                case "RefYear":
                    // The year digit is the first character of the reference number, so a prefix
                    // match selects the year.
                    return Restrictions.Like("ReferenceNo", value, MatchMode.Start);
                case "RefNoBelmevelNr":
                    // The underscore skips the year digit; e.g. value "123" gives "_123%", which
                    // matches "6123000045".
                    return Restrictions.Like("ReferenceNo", "_" + value + "%");
                case "RefNoNr":
                    // Four underscores skip the year digit and the three-digit chamber part that
                    // GenerateReferenceNr writes, so the value is matched against the running
                    // number.
                    return Restrictions.Like("ReferenceNo", "____" + value + "%");
                case "CertificateItem.Title":
                    ICriterion goods = GoodsLike(value);
                    Expression or;
                    // The companion ".Or" entry widens the goods match to either text; when that
                    // entry itself reaches this switch, the default case ignores it.
                    if (expressions.TryGetValue("CertificateItem.Title.Or", out or) && or.IsSet)
                    {
                        goods = Restrictions.Or(goods, GoodsLike(or.ExpValue.ToString().Trim()));
                    }
                    return goods;
                default:
                    return null;
            }
        }

        private static ICriterion GoodsLike(string text)
        {
            // Matches through the CertificateSearch rows, which share their Id with the
            // certificate, so one text test covers all goods titles at once.
            return Subqueries.PropertyIn("Id", DetachedCriteria.For<CertificateSearch>()
                .Add(Restrictions.InsensitiveLike("Goods", text, MatchMode.Anywhere))
                .SetProjection(Projections.Property("Id")));
        }

        /// <summary>
        /// Stores the search projection (the goods titles) of each certificate.
        /// </summary>
        public void FillSearchCertificate(IList<Certificate> certificates)
        {
            // The lookup uses the session of the transaction below, so reads and writes of the
            // projection happen together.
            ICertificateSearchManager searchManager = new CertificateSearchManager();
            InTransaction(session =>
            {
                foreach (Certificate c in certificates)
                {
                    CertificateSearch search = searchManager.FindModelByIdInSession(session, c.Id) ?? new CertificateSearch { Id = c.Id };
                    // Titles are joined with newlines into one text; a certificate with no goods
                    // gets an empty text.
                    search.Goods = string.Join("\n", c.Items.Select(i => i.Title));
                    session.SaveOrUpdate(search);
                }
            });
        }

        #endregion

        #region Saving

        /// <summary>
        /// Saves a new or edited certificate with its goods in their order; goods no longer in the
        /// list are deleted. Returns the stored certificate.
        /// </summary>
        public Certificate SaveCertificate(Certificate certificate)
        {
            // Item numbers and back-references must be set before the merge so the goods are
            // stored in list order under this certificate.
            Reparent(certificate);
            Certificate saved = null;
            InTransaction(session =>
            {
                // Merge returns the persistent copy; the passed object stays detached, which is
                // why the Id is copied back to it.
                saved = WithItems((Certificate)session.Merge(certificate));
                session.Flush();
                // Callers such as SetUploadFile rely on the passed certificate knowing its new Id
                // after the first save.
                certificate.Id = saved.Id;
            });
            // The search projection is refreshed in its own transaction after the certificate is
            // stored, using the saved goods.
            FillSearchCertificate(new List<Certificate> { saved });
            return saved;
        }

        /// <summary>
        /// Numbers the goods 1..n in their order and points each at the certificate.
        /// </summary>
        public static void Reparent(Certificate certificate)
        {
            // Idx is 1-based: three goods get 1, 2 and 3, whatever they held before.
            for (int i = 0; i < certificate.Items.Count; i++)
            {
                certificate.Items[i].Idx = i + 1;
                certificate.Items[i].Certificate = certificate;
            }
        }

        private Certificate ChangeStatus(Certificate certificate, CertificateStatus[] from, CertificateStatus to, string errorKey)
        {
            // A move not allowed from the current status throws before anything is changed or
            // saved, e.g. DoCancel on a DOCUMENT.
            if (!from.Contains(certificate.CertificateStatus))
            {
                throw new AppException(errorKey);
            }
            certificate.Status = (int)to;
            // Sync 0 puts the certificate back into the set that GetListForPost sends.
            certificate.Sync = 0;
            return SaveCertificate(certificate);
        }

        private static void Modify(Certificate certificate, string expert)
        {
            certificate.Modified = DateTime.Now;
            certificate.ModifierExpert = expert;
        }

        public Certificate DoIssue(Certificate certificate, string expert, Arm arm)
        {
            // Validation runs first, so a certificate that fails it keeps its Arm, Issued and
            // IssueExpert.
            ValidateBeforeIssue(certificate);
            certificate.Arm = arm;
            // DateTime.MinValue marks an issue date never set; an existing date, e.g. one entered
            // by hand, is kept.
            if (certificate.Issued == DateTime.MinValue)
            {
                certificate.Issued = DateTime.Now;
            }
            certificate.IssueExpert = expert;
            return ChangeStatus(certificate, new[] { CertificateStatus.DOCUMENT }, CertificateStatus.ISSUED, "error_certificate_issue_status");
        }

        public Certificate DoCancel(Certificate certificate, string expert, Arm arm)
        {
            // Modify runs before the status check, so on a rejected move the in-memory certificate
            // still carries the new Modified and ModifierExpert, though nothing is saved.
            Modify(certificate, expert);
            return ChangeStatus(certificate, new[] { CertificateStatus.ISSUED }, CertificateStatus.CANCELED, "error_certificate_cancel_status");
        }

        public Certificate DoCorrupt(Certificate certificate, string expert, Arm arm)
        {
            Modify(certificate, expert);
            return ChangeStatus(certificate, new[] { CertificateStatus.DOCUMENT, CertificateStatus.ISSUED }, CertificateStatus.CORRUPTED, "error_certificate_corrupt_status");
        }

        public Certificate DoIssueReturn(Certificate certificate, string expert, Arm arm)
        {
            Modify(certificate, expert);
            return ChangeStatus(certificate, new[] { CertificateStatus.ISSUED }, CertificateStatus.DOCUMENT, "error_certificate_issuereturn_status");
        }

        /// <summary>
        /// An unsaved duplicate of an issued certificate, under a new blank and a new reference
        /// number from the current workstation's range.
        /// </summary>
        public Certificate GetDuplicateCertificate(int id)
        {
            // The original is reloaded by Id, so its stored status decides whether a duplicate is
            // allowed.
            Certificate original = getModelById(id);
            if (original == null || original.CertificateStatus != CertificateStatus.ISSUED)
            {
                throw new AppException("error_certificate_duplicate_status");
            }
            Certificate duplicate = original.Clone();
            duplicate.DuplicateFor = original.ReferenceNo;
            // Both numbers are computed from stored rows of the original's Arm and are not
            // reserved; two unsaved duplicates built in a row get the same ones.
            duplicate.BlankNo = GenerateBlankNr(original.Arm);
            duplicate.ReferenceNo = GenerateReferenceNr(original.Arm, original.IssuedIn, ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd);
            return duplicate;
        }

        /// <summary>
        /// Saves the duplicate and marks its original as duplicated.
        /// </summary>
        public Certificate CreateDuplicateCertificate(Certificate certificate)
        {
            // The original is found again through DuplicateFor and must still be ISSUED at save
            // time.
            Certificate original = GetCertificateByRefNo(certificate.DuplicateFor);
            if (original == null || original.CertificateStatus != CertificateStatus.ISSUED)
            {
                throw new AppException("error_certificate_duplicate_status");
            }
            certificate.Created = DateTime.Now;
            certificate.Sync = 0;
            Certificate saved = SaveCertificate(certificate);
            // The duplicate is saved first because the original's HasDuplicate needs the saved
            // reference number.
            original.HasDuplicate = saved.ReferenceNo;
            ChangeStatus(original, new[] { CertificateStatus.ISSUED }, CertificateStatus.DUPLICATE, "error_certificate_duplicate_status");
            return saved;
        }

        /// <summary>
        /// An unsaved replacement of an issued certificate, with a new reference number from the
        /// current workstation's range and the label naming the replaced one in its remarks.
        /// </summary>
        public Certificate GetReplaceByCertificate(int id, string countryIssued, string supportinfoLabel)
        {
            Certificate original = getModelById(id);
            if (original == null)
            {
                throw new AppException("error_certificate_replace_status");
            }
            // Throws for any original that is not ISSUED or already has ReplacedBy set.
            CheckForReplace(original);
            Certificate replacement = original.Clone();
            replacement.ReplacementFor = original.ReferenceNo;
            replacement.IssuedIn = countryIssued;
            replacement.BlankNo = GenerateBlankNr(original.Arm);
            replacement.ReferenceNo = GenerateReferenceNr(original.Arm, countryIssued, ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd);
            // E.g. a label L and original "6123000045" give "L 6123000045".
            replacement.SupportInfo = supportinfoLabel + " " + original.ReferenceNo;
            return replacement;
        }

        /// <summary>
        /// Saves the replacement and marks its original as replaced by it.
        /// </summary>
        public Certificate CreateReplaceBy(Certificate certificate, Arm arm)
        {
            Certificate original = GetCertificateByRefNo(certificate.ReplacementFor);
            if (original == null)
            {
                throw new AppException("error_certificate_replace_status");
            }
            // The check is repeated because the original is reread at save time, and it may have
            // been replaced or changed since the replacement was built.
            CheckForReplace(original);
            certificate.Arm = arm;
            certificate.Created = DateTime.Now;
            Certificate saved = SaveCertificate(certificate);
            original.ReplacedBy = saved.ReferenceNo;
            ChangeStatus(original, new[] { CertificateStatus.ISSUED }, CertificateStatus.REPLACED, "error_certificate_replace_status");
            return saved;
        }

        /// <summary>
        /// Only an issued certificate not yet replaced can be replaced.
        /// </summary>
        public void CheckForReplace(Certificate certificate)
        {
            if (certificate.CertificateStatus != CertificateStatus.ISSUED || !string.IsNullOrEmpty(certificate.ReplacedBy))
            {
                throw new AppException("error_certificate_replace_status");
            }
        }

        /// <summary>
        /// Deletes a draft with its goods and attached file.
        /// </summary>
        public void DeleteCertificate(Certificate certificate)
        {
            // Only drafts can be deleted one by one; DeleteCertificates removes any status.
            if (certificate.CertificateStatus != CertificateStatus.DOCUMENT)
            {
                throw new AppException("error_certificate_delete_status");
            }
            Delete(new List<int> { certificate.Id });
        }

        /// <summary>
        /// Deletes the workstation's certificates created before the date.
        /// </summary>
        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            // Only Ids are fetched, and Delete loads each certificate again inside its own
            // transaction.
            Delete(Read(s => ByArm(s, arm).Add(Restrictions.Lt("Created", cleanDate)).SetProjection(Projections.Id()).List<int>()));
        }

        private void Delete(IList<int> ids)
        {
            // Each certificate and its CertificateSearch row are deleted together; a missing
            // search row is skipped.
            InTransaction(session =>
            {
                foreach (int id in ids)
                {
                    session.Delete(session.Get<Certificate>(id));
                    CertificateSearch search = session.Get<CertificateSearch>(id);
                    if (search != null)
                    {
                        session.Delete(search);
                    }
                }
            });
            // Files are removed only after InTransaction returns, so the stored rows are gone
            // before their documents are.
            foreach (int id in ids)
            {
                DeleteDocument(new Certificate { Id = id });
            }
        }

        private static void DeleteDocument(Certificate certificate)
        {
            if (File.Exists(GetDocumentPath(certificate)))
            {
                File.Delete(GetDocumentPath(certificate));
            }
        }

        /// <summary>
        /// Brings stored certificates up to the mapping: a missing print setup gets the default.
        /// </summary>
        public void FixFieldInDb()
        {
            // A bulk HQL update that writes only rows with a null RenderingSetup, taking the value
            // a new Certificate starts with.
            InTransaction(session => session.CreateQuery("update Certificate c set c.RenderingSetup = :setup where c.RenderingSetup is null")
                .SetParameter("setup", new Certificate().RenderingSetup).ExecuteUpdate());
        }

        /// <summary>
        /// Copies the file to the certificate's document path and saves its name and comment. A
        /// certificate not yet stored is stored first, as its Id names the path.
        /// </summary>
        public void SetUploadFile(string fileName, string filePath, string comment, Certificate certificate)
        {
            // Id 0 means not yet stored, and the document path is named by Id, so the certificate
            // is saved first to get one.
            if (certificate.Id == 0)
            {
                certificate.Created = DateTime.Now;
                SaveCertificate(certificate);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(GetDocumentPath(certificate)));
            // An existing file under that Id is overwritten.
            File.Copy(filePath, GetDocumentPath(certificate), true);
            certificate.FileName = fileName;
            certificate.FileComment = comment;
            certificate.Sync = 0;
            SaveCertificate(certificate);
        }

        /// <summary>
        /// Removes the attached file and its name and comment.
        /// </summary>
        public void DetachFile(Certificate certificate)
        {
            DeleteDocument(certificate);
            // Empty strings, not null, mark that no file is attached.
            certificate.FileName = string.Empty;
            certificate.FileComment = string.Empty;
            certificate.Sync = 0;
            SaveCertificate(certificate);
        }

        #endregion

        #region Numbers

        /// <summary>
        /// The blank after the highest one the workstation used.
        /// </summary>
        public int GenerateBlankNr(Arm arm)
        {
            // No certificate for the Arm gives null, then 0, so the first blank is 1; a highest
            // blank of 117 gives 118.
            return Read(s => ByArm(s, arm).SetProjection(Projections.Max("BlankNo")).UniqueResult<int?>() ?? 0) + 1;
        }

        /// <summary>
        /// The number after the highest one used this year within the range; AppException when the
        /// range is used up.
        /// </summary>
        public int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd)
        {
            // E.g. in 2026 with Belmevel.Idx 123 the prefix is "6123".
            string prefix = YearDigit() + arm.Belmevel.Idx.ToString("000");
            // Numbers after the prefix that do not parse count as 0, and numbers outside the range
            // are ignored. With start 1 and stored "6123000044" and "6123000045", the maximum 45
            // gives 46; with none stored, start - 1 gives start.
            int next = Read(s => ByArm(s, arm).Add(Restrictions.Like("ReferenceNo", prefix, MatchMode.Start))
                    .SetProjection(Projections.Property("ReferenceNo")).List<string>())
                .Select(r => { int n; return int.TryParse(r.Substring(prefix.Length), out n) ? n : 0; })
                .Where(n => n >= refNrStart && n <= refNrEnd)
                .DefaultIfEmpty(refNrStart - 1).Max() + 1;
            // A start of 0 or less, or a range whose last number is already used, is refused.
            if (refNrStart <= 0 || next > refNrEnd)
            {
                throw new AppException("error_referencenr_range_exhausted");
            }
            return next;
        }

        /// <summary>
        /// Year digit, chamber number and the next number of the range, e.g. "6123000045".
        /// </summary>
        public string GenerateReferenceNr(Arm arm, string countryIssued, int refNrStart, int refNrEnd)
        {
            // The running number is zero-padded to six digits, e.g. 46 becomes "000046".
            return YearDigit() + arm.Belmevel.Idx.ToString("000") + GenerateNextReferenceNr(arm, refNrStart, refNrEnd).ToString("000000");
        }

        private static string YearDigit()
        {
            // Only the last digit of the year is used, e.g. 2026 gives "6".
            return (DateTime.Now.Year % 10).ToString();
        }

        /// <summary>
        /// True when no other certificate has the blank; an edited one is not counted against
        /// itself.
        /// </summary>
        public bool CheckUniqueBlankNo(int blankNo, bool isNew)
        {
            int count = Read(s => s.CreateCriteria<Certificate>().Add(Restrictions.Eq("BlankNo", blankNo)).SetProjection(Projections.RowCount()).UniqueResult<int>());
            // A new certificate needs zero matches; an edited one is already stored, so one match
            // (itself) is allowed. E.g. editing with a count of 2 returns false.
            return count < (isNew ? 1 : 2);
        }

        /// <summary>
        /// True when no other certificate of the chamber has the number (the part after the year
        /// digit and chamber number).
        /// </summary>
        public bool CheckUniqueReferenceNo(string referenceNo, string belmevelNr, bool isNew)
        {
            // The pattern has no wildcard at the end: one character for the year digit, then the
            // chamber number and the given number exactly.
            int count = Read(s => s.CreateCriteria<Certificate>().Add(Restrictions.Like("ReferenceNo", "_" + belmevelNr + referenceNo))
                .SetProjection(Projections.RowCount()).UniqueResult<int>());
            return count < (isNew ? 1 : 2);
        }

        #endregion

        #region Synchronisation marks

        public Certificate UpdateSyncCertificate(Certificate model)
        {
            // Sync 1 takes the certificate out of the unsynced set until its next change.
            model.Sync = 1;
            return SaveCertificate(model);
        }

        public void ResetCertSyncStatus()
        {
            // Clears the mark on every certificate of every Arm, so all non-draft certificates are
            // sent again.
            InTransaction(session => session.CreateQuery("update Certificate c set c.Sync = :sync").SetParameter("sync", 0u).ExecuteUpdate());
        }

        public bool IsExistsUnsync(Arm arm)
        {
            return GetUnsyncCount(arm) > 0;
        }

        public int? GetUnsyncCount(Arm arm)
        {
            // Counts with the same filter that GetListForPost lists, so the two agree.
            return Read(s => Unsynced(s, arm).SetProjection(Projections.RowCount()).UniqueResult<int>());
        }

        public IList<Certificate> GetUnsyncCertificates(Arm arm)
        {
            return GetListForPost(arm);
        }

        /// <summary>
        /// One line per unsynced certificate: blank and reference number.
        /// </summary>
        public StringBuilder GetUnsyncCertificatesToString(Arm arm)
        {
            StringBuilder text = new StringBuilder();
            // The goods are not loaded here, as only blank and reference numbers are printed.
            foreach (Certificate c in Read(s => Unsynced(s, arm).AddOrder(Order.Asc("Id")).List<Certificate>()))
            {
                text.AppendLine(c.GetBlankNo() + " " + c.ReferenceNo);
            }
            return text;
        }

        #endregion

        #region Validation and online workflow

        /// <summary>
        /// The rules a certificate must meet to be issued; AppValidateException with the first
        /// error.
        /// </summary>
        public void ValidateBeforeIssue(Certificate certificate)
        {
            List<string> columns = new List<string> { "ReferenceNo", "Sender", "Recipient", "Expert", "SupportInfo", "BelmevelCity", "BelmevelInfo" };
            // The act number and date are required only when ActPresent is non-zero.
            if (certificate.ActPresent != 0)
            {
                columns.Add("ActNumber");
                columns.Add("ActDate");
            }
            // The indexer gives a non-empty text for a column in error; the first such text in
            // list order is reported.
            string error = columns.Select(c => certificate[c]).FirstOrDefault(e => !string.IsNullOrEmpty(e));
            // At least one goods row must be non-empty; a certificate with only empty rows fails.
            if (error == null && !certificate.Items.Any(i => !i.IsEmpty()))
            {
                error = "error_certificate_items_empty";
            }
            if (error != null)
            {
                throw new AppValidateException(error);
            }
        }

        /// <summary>
        /// Has the central database validate the certificate, then stores it there with its
        /// document and marks it synced; on a failure the certificate goes back to oldStatus.
        /// </summary>
        public Certificate SendOnline(Certificate certificate, Arm arm, CertificateStatus oldStatus)
        {
            // The steps run in order: central validation, then upload with the document, then the
            // local Sync mark; a failure at any step skips the rest.
            try
            {
                SynchronizationManager sync = new SynchronizationManager(arm);
                sync.DoSyncValidate(new List<Certificate> { certificate });
                sync.DoSyncCertificateWithDocument(certificate);
                return UpdateSyncCertificate(certificate);
            }
            catch (Exception)
            {
                // The local status is restored and saved, and the original exception is rethrown;
                // Sync stays 0, so the certificate remains among those still to send.
                certificate.Status = (int)oldStatus;
                SaveCertificate(certificate);
                throw;
            }
        }

        public Certificate DoIssueOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus)
        {
            // DoIssue runs before SendOnline is entered, so its own failures are thrown directly
            // and trigger no status rollback.
            return SendOnline(DoIssue(certificate, expert, arm), arm, oldStatus);
        }

        public Certificate DoIssueReturnOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus)
        {
            return SendOnline(DoIssueReturn(certificate, expert, arm), arm, oldStatus);
        }

        public Certificate DoCancelOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus)
        {
            return SendOnline(DoCancel(certificate, expert, arm), arm, oldStatus);
        }

        public Certificate DoCorruptOnline(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus)
        {
            return SendOnline(DoCorrupt(certificate, expert, arm), arm, oldStatus);
        }

        public Certificate CreateDuplicateCertificateOnline(Certificate certificate, Arm arm)
        {
            certificate.Arm = arm;
            Certificate saved = CreateDuplicateCertificate(certificate);
            // oldStatus is the duplicate's own saved status, so a failed send leaves it as saved;
            // the original keeps its DUPLICATE status either way.
            return SendOnline(saved, arm, saved.CertificateStatus);
        }

        #endregion
    }

    /// <summary>
    /// The CertificateSearch projection.
    /// </summary>
    public class CertificateSearchManager : OrmModelManager<CertificateSearch>, ICertificateSearchManager
    {
        public override Type getModelClass()
        {
            return typeof(CertificateSearch);
        }

        /// <summary>
        /// Reads through the caller's session so the row joins that session's transaction, as
        /// FillSearchCertificate needs.
        /// </summary>
        public CertificateSearch FindModelByIdInSession(ISession session, object id)
        {
            return session.Get<CertificateSearch>(Convert.ToInt32(id));
        }
    }
}
