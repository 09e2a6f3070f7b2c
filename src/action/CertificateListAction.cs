using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Grain.util.exception;
using JalvaTor.Grain.util.npoi;

namespace JalvaTor.Grain.action
{
    // --------------------------------------- //
    // CertificateList
    // Контроллер журнала сертификатов
    // --------------------------------------- //
    public class CertificateListAction : AbstractModelListAction<Certificate>
    {
        public override Certificate getNewModel()
        {
            return new Certificate();
        }

        protected override IModelManager<Certificate> getModelManager()
        {
            return CertificateManager.Instance;
        }

        /// <summary>
        /// The journal's rows: the search over every Certificate expression, Custom ones too.
        /// </summary>
        protected override Scroller<Certificate> Query(Scroller<Certificate> page, ICollection<SortField> sorts)
        {
            return CertificateManager.Instance.GetListForSearch(page, Expressions, sorts);
        }

        /// <summary>
        /// The editor's save goes on to the central database (the online edit).
        /// </summary>
        public bool SaveOnline { get; set; }

        /// <summary>
        /// Saves the editor's certificate for the current workstation: its goods in their order
        /// without empty rows, its blank and reference number checked for uniqueness (a number
        /// changed by editing as a new one's), then, when SaveOnline, validated and saved in the
        /// central database. getModel gives the saved certificate.
        /// </summary>
        public void SaveCertificateFromEditor(Certificate certificate)
        {
            CertificateManager manager = CertificateManager.Instance;
            bool isNew = certificate.Id == 0;
            Certificate stored = isNew ? null : manager.getModelById(certificate.Id);
            certificate.Arm = GlobalContextService.GetCurrentArm();
            if (isNew)
            {
                certificate.Created = DateTime.Now;
            }
            else
            {
                certificate.Modified = DateTime.Now;
                UserProfile user = GlobalContextService.GetCurrentUser();
                certificate.ModifierExpert = user == null ? certificate.ModifierExpert : user.Login;
            }
            foreach (CertificateItem empty in certificate.Items.Where(i => i.IsEmpty()).ToList())
            {
                certificate.Items.Remove(empty);
            }
            if (!manager.CheckUniqueBlankNo(certificate.BlankNo, stored == null || stored.BlankNo != certificate.BlankNo))
            {
                throw new AppValidateException("error_certificate_blankno_notunique");
            }
            if (!manager.CheckUniqueReferenceNo(certificate.GetRefNoNr(), certificate.GetRefNoBelmevelNr(),
                stored == null || stored.GetRefNoBelmevelNr() + stored.GetRefNoNr() != certificate.GetRefNoBelmevelNr() + certificate.GetRefNoNr()))
            {
                throw new AppValidateException("error_certificate_referenceno_notunique");
            }
            certificate.Sync = 0;
            model = manager.SaveCertificate(certificate);
            if (SaveOnline)
            {
                model = manager.SendOnline(model, certificate.Arm, model.CertificateStatus);
            }
        }

        /// <summary>
        /// Saves, then attaches the file at filePath under fileName, or removes the attached file
        /// when fileName is empty.
        /// </summary>
        public void SaveCertificateFromEditor(Certificate certificate, string fileName, string filePath)
        {
            SaveCertificateFromEditor(certificate);
            if (string.IsNullOrEmpty(fileName))
            {
                CertificateManager.Instance.DetachFile(model);
            }
            else
            {
                CertificateManager.Instance.SetUploadFile(fileName, filePath, model.FileComment, model);
            }
        }

        /// <summary>
        /// A copy of the certificate with the parties, remarks and goods of the Excel file; the
        /// rows that break a rule are in its ExcelImportResult.
        /// </summary>
        public Certificate ImportCertificateFromExcel(string filePath, Certificate current)
        {
            AbstractReader reader = AbstractReader.Create(new FileInfo(filePath));
            if (reader == null)
            {
                throw new AppException("error_import_document_format");
            }
            Certificate imported = (Certificate)((AbstractModel)current).Clone();
            imported.Items = new List<CertificateItem>();
            imported.ExcelImportResult = new ExcelProjectParser(reader).PreformParse(imported);
            CertificateManager.Reparent(imported);
            return imported;
        }

        /// <summary>
        /// The SIM project as a new certificate of this workstation under the editor's blank and
        /// reference number.
        /// </summary>
        public Certificate SimDocumentPrepare(Certificate document, int blankNo, string referenceNo, CertificateType appType)
        {
            if (document == null)
            {
                throw new AppException("error_parsing_simproject");
            }
            document.BlankNo = blankNo;
            document.ReferenceNo = referenceNo;
            document.Arm = GlobalContextService.GetCurrentArm();
            document.Status = (int)CertificateStatus.DOCUMENT;
            document.CertificateType = appType;
            CertificateManager.Reparent(document);
            return document;
        }
    }
}
