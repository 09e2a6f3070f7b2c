/*
 * Synchronisation with the central database (CDB), framework side. PROTOCOL.md says the same at
 * more length.
 *
 * Addresses: proto://host:port[/path]/<step>?belmevelNr=<n>&armNr=<n>&type=<i.cod ARM>[&more]
 * (UrlConstructor). hello goes to the i.cod's host:port, over https when the client certificate
 * is installed, else http. Every later step goes to the <cdb> entries of the hello answer, tried
 * in order (from the one that answered the step before) while they fail with an HTTP error or no
 * connection; with no entry, to hello's address. Success is HTTP 200 and nothing else. Bodies of
 * XML answers are UTF-8; an empty body means "nothing" where said.
 *
 *   GET  hello?..&program=<p>&version=<v>   <hello><msg>text</msg>* <cdb proto host port path/>*</hello>
 *   POST save   certBody=<package>          <saveResponse status="0"><error>text</error>*
 *                                             <certificate blankNr="42" status="0"><error field="f">text</error>*</certificate>*
 *                                           </saveResponse>   (status > 1: refused)
 *   GET  changes?..&lastKnownChange=<id>    <changes date="dd.MM.yyyy" lastChangeId="<id>">
 *                                             <change id oldBlankNo oldReferenceNo oldStatus newBlankNo newReferenceNo newStatus/>*
 *                                           </changes>   (empty: no changes; no date: nothing deleted)
 *   GET  version?..&program=<p>&version=<v> <versions><program name="<file>" version="1.2.3.4"/>? <file name="acod.xml" version="3"/>*</versions>
 *   GET  file?..&name=<file>                the reference file, asked when its version is above the stored one
 *   GET  icod                               the new i.cod's bytes; empty: no new key
 *   GET  program?..&name=<file>             the installer, asked when program's version is above Arm.Version
 *   GET  restore                            a zip holding the workstation's certificate package
 *   GET  simproject?..&id=<id>              the project XML, or <error code="c">text</error>
 * DoSync: hello, save, changes, version, file (each newer one), icod, program.
 * The program itself sends POST validate (form certBody) and POST save (multipart file + certBody).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using JalvaTor.Framework.events;
using JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Runs the synchronisation steps with the central database; the program handles their answers
    /// in the hooks.
    /// </summary>
    public abstract class AbstractSynchronizationManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AbstractSynchronizationManager));

        public delegate void HelloResponseEventHandler(object sender, HelloResponseEventArgs e);
        public delegate void SaveNewIcodEventHandler(object sender, EventArgs e);

        public event HelloResponseEventHandler HelloResponse;
        public event SaveNewIcodEventHandler SaveNewIcod;

        protected Arm _currentArm;
        protected CertificateType _type;
        protected string certificateSecurityName;
        protected string simCertificateSecurityName;
        /// <summary>Where DoRestore writes the archive.</summary>
        protected string syncZipFilePath;
        /// <summary>Where the hook saved a new version of the program.</summary>
        protected string programUpdateFilePath;
        protected IcodInfo newIcodInfo;
        protected CertificateChanges certificateChanges;
        protected SaveCertificate saveCertificate;
        protected HelloResponseInfo helloResponse;
        protected VersionResponse versionResponse;
        /// <summary>The cdbCfg entry that answered the last step.</summary>
        private int cdbIndex;

        protected AbstractSynchronizationManager(Arm arm, string certificateSecurityName, string simCertificateSecurityName, CertificateType type)
        {
            _currentArm = arm;
            this.certificateSecurityName = certificateSecurityName;
            this.simCertificateSecurityName = simCertificateSecurityName;
            _type = type;
        }

        public string ProgramUpdateFilePath
        {
            get { return programUpdateFilePath; }
        }

        #region hooks

        protected abstract void OnAfterSimProjectStepExecute(object sender, ContentEventArgs e);
        protected abstract void MakeCertificateChanges(CertificateChanges changes);
        /// <summary>The package of the certificates still to be posted.</summary>
        protected abstract string GetCertBody(Arm arm);
        protected abstract void MakeSyncPostedCertificate(SaveCertificate saveCertificate);
        protected abstract void OnAfterRestoreStepExecute(object sender, ContentEventArgs e);
        /// <summary>The manager class that updates that reference file, or null.</summary>
        protected abstract Type GetReferenceUpdater(FileVersion fileVersion);
        /// <summary>The program's name, sent to the central database.</summary>
        protected abstract string GetArmTypeStr();
        protected abstract void OnAfterProgramFileStepExecute(object sender, ProgramUpdateFileRecieveEventArgs e);
        protected abstract void OnAfterIcodStepExecute(object sender, ContentEventArgs e);

        protected virtual string GetVersionSuffix()
        {
            return "version";
        }

        /// <summary>
        /// What the received i.cod holds; the program adds its own checks.
        /// </summary>
        public virtual IcodInfo ValidateNewIcod(byte[] data)
        {
            return ArmIcodManager.Instance.ValidateNewIcod(data);
        }

        #endregion

        #region public steps

        /// <summary>
        /// Full synchronisation: hello, posting the certificates, the changes of the central
        /// database, the reference files, a new i.cod and a new version of the program.
        /// </summary>
        public void DoSync()
        {
            programUpdateFilePath = null;
            X509Certificate2 x509 = GetSecurityCertificate(certificateSecurityName);
            UrlConstructor urlConstructor = StartSync(x509);

            string certBody = GetCertBody(_currentArm);
            saveCertificate = null;
            RunOnCdb(urlConstructor, () =>
            {
                SaveStep saveStep = new SaveStep(_currentArm, x509);
                saveStep.AfterStepExecute += OnAfterSaveStepExecute;
                saveStep.Execute(urlConstructor, certBody);
            });
            MakeSyncPostedCertificate(saveCertificate);

            Stream changes = Download(urlConstructor, x509, "changes", "lastKnownChange=" + GetLastChangeId());
            certificateChanges = ReadXml<CertificateChanges>(changes, "error_sync_##_changesresponseparsing");
            if (certificateChanges != null)
            {
                MakeCertificateChanges(certificateChanges);
            }

            RunOnCdb(urlConstructor, () => VersionStepHandler(urlConstructor, x509));
            UpdateReferenceFiles(urlConstructor, x509);

            Stream icod = Download(urlConstructor, x509, "icod", null);
            if (icod.Length > 0)
            {
                OnAfterIcodStepExecute(this, new ContentEventArgs(icod));
            }

            FileVersion program = versionResponse.GetArmFileVersion();
            if (CheckVersion4Update(_currentArm.Version, program.version))
            {
                Stream file = Download(urlConstructor, x509, "program", "name=" + Uri.EscapeDataString(program.name ?? ""));
                if (file.Length > 0)
                {
                    OnAfterProgramFileStepExecute(this, new ProgramUpdateFileRecieveEventArgs(program.name, file));
                }
            }
            log.Info("Synchronisation done");
        }

        /// <summary>
        /// Downloads the workstation's archive of certificates; the hook writes it to filePath.
        /// </summary>
        public void DoRestore(string filePath)
        {
            syncZipFilePath = filePath;
            X509Certificate2 x509 = GetSecurityCertificate(certificateSecurityName);
            UrlConstructor urlConstructor = StartSync(x509);
            Stream content = Download(urlConstructor, x509, "restore", null);
            OnAfterRestoreStepExecute(this, new ContentEventArgs(content));
        }

        /// <summary>
        /// Downloads the SIM project of that id; the hook reads it.
        /// </summary>
        public void DoSimProject(string projectId)
        {
            X509Certificate2 x509 = GetSecurityCertificate(simCertificateSecurityName);
            UrlConstructor urlConstructor = StartSync(x509);
            Stream content = Download(urlConstructor, x509, "simproject", "id=" + Uri.EscapeDataString(projectId ?? ""));
            OnAfterSimProjectStepExecute(this, new ContentEventArgs(content));
        }

        #endregion

        #region protected helpers

        /// <summary>
        /// The client certificate of that subject name from the personal store, or null when none
        /// is installed (then the steps go over plain http).
        /// </summary>
        protected X509Certificate2 GetSecurityCertificate(string name)
        {
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                X509Store store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectName, name, false);
                    if (found.Count > 0)
                    {
                        return found[0];
                    }
                }
                catch (Exception)
                {
                    // no such store
                }
                finally
                {
                    store.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// hello at the i.cod's address: fills helloResponse and raises HelloResponse. No
        /// connection or an HTTP error throws WebException.
        /// </summary>
        protected void HelloStepHandler(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            IcodInfo info = _currentArm.ArmIcod.IcodInfo;
            urlConstructor.Update(new ProtoCfgInfo { proto = x509 == null ? "http" : "https", host = info.serverAddr, port = info.serverPort });
            Stream content = Get(urlConstructor, x509, "hello", ArmQuery());
            helloResponse = ReadXml<HelloResponseInfo>(content, "error_sync_##_helloresponseparsing");
            if (helloResponse == null)
            {
                throw new AppSyncException("error_sync_##_helloresponseparsing");
            }
            cdbIndex = 0;
            if (HelloResponse != null)
            {
                HelloResponse(this, new HelloResponseEventArgs(helloResponse));
            }
        }

        /// <summary>
        /// version at the current address: fills versionResponse. No connection or an HTTP error
        /// throws WebException.
        /// </summary>
        protected void VersionStepHandler(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            Stream content = Get(urlConstructor, x509, GetVersionSuffix(), ArmQuery());
            versionResponse = ReadXml<VersionResponse>(content, "error_sync_##_versionresponseparsing") ?? new VersionResponse();
        }

        /// <summary>
        /// True when the server's version (a.b.c.d) is above the workstation's.
        /// </summary>
        protected bool CheckVersion4Update(string armVersion, string serverVersion)
        {
            System.Version local, server;
            return System.Version.TryParse(serverVersion ?? "", out server)
                && System.Version.TryParse(armVersion ?? "", out local)
                && server > local;
        }

        /// <summary>
        /// The error document in the content, or null when it is not one.
        /// </summary>
        protected ErrorMsgSim ErrorSimHandler(string content)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(content);
                if (doc.DocumentElement.Name != "error")
                {
                    return null;
                }
                return (ErrorMsgSim)new XmlSerializer(typeof(ErrorMsgSim)).Deserialize(new XmlNodeReader(doc));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the answer to save into saveCertificate, with each certificate's errors.
        /// </summary>
        protected void OnAfterSaveStepExecute(object sender, ContentEventArgs e)
        {
            XmlDocument doc;
            try
            {
                doc = ReadDocument(e.Content);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_##_postcertbadresponse", ex);
            }
            if (doc == null)
            {
                throw new AppSyncException("error_sync_##_postcertnoresponse");
            }
            try
            {
                SaveCertificate result = (SaveCertificate)new XmlSerializer(typeof(SaveCertificate)).Deserialize(new XmlNodeReader(doc));
                XmlNodeList certificates = doc.DocumentElement.SelectNodes("certificate");
                for (int i = 0; i < certificates.Count; i++)
                {
                    foreach (XmlElement error in certificates[i].SelectNodes("error"))
                    {
                        result.errorList[i].errorMaps.Add(new ErrorMap { field = error.GetAttribute("field"), errorMsg = error.InnerText });
                    }
                }
                saveCertificate = result;
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_##_postcertbadresponse", ex);
            }
        }

        /// <summary>
        /// Stores the new i.cod as the workstation's current one and raises SaveNewIcod.
        /// </summary>
        protected void SaveNewArmIcod(byte[] data, IcodInfo info)
        {
            ArmIcod icod = new ArmIcod { Arm = _currentArm, Icod = data, Created = DateTime.Now, IcodInfo = info };
            ArmIcodManager.Instance.createModel(icod);
            _currentArm.ArmIcod = icod;
            Arm current = GlobalContextService.GetCurrentArm();
            if (current != null && current.Id == _currentArm.Id)
            {
                current.ArmIcod = icod;
            }
            if (SaveNewIcod != null)
            {
                SaveNewIcod(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Records this synchronisation with the id of the last change received.
        /// </summary>
        protected void SaveNewArmSyncInfo(CertificateChanges changes)
        {
            ArmSyncInfo info = new ArmSyncInfo { Arm = _currentArm, SyncDate = DateTime.Now, LastChangeId = changes.lastChangeId };
            new ArmSyncInfoManager().createModel(info);
            _currentArm.ArmSyncInfos.Add(info);
        }

        #endregion

        #region private

        private UrlConstructor StartSync(X509Certificate2 x509)
        {
            if (_currentArm == null || _currentArm.ArmIcod == null || _currentArm.ArmIcod.IcodInfo == null)
            {
                throw new AppSyncException("error_current_armundefined");
            }
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);
            try
            {
                HelloStepHandler(urlConstructor, x509);
            }
            catch (WebException e)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
            }
            return urlConstructor;
        }

        /// <summary>
        /// Runs the step at the cdbCfg entries in turn, from the one that answered last, until one
        /// answers; with no entries, at hello's address.
        /// </summary>
        private void RunOnCdb(UrlConstructor urlConstructor, Action step)
        {
            List<ProtoCfgInfo> cfgs = helloResponse.cdbCfg;
            for (int i = cdbIndex; ; i++)
            {
                try
                {
                    if (i < cfgs.Count)
                    {
                        urlConstructor.Update(cfgs[i]);
                    }
                    step();
                    cdbIndex = i;
                    return;
                }
                catch (WebException e)
                {
                    log.Warn("CDB address " + i + " failed", e);
                    if (i >= cfgs.Count - 1)
                    {
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
                    }
                }
            }
        }

        /// <summary>GET at the current address; the body.</summary>
        private Stream Get(UrlConstructor urlConstructor, X509Certificate2 x509, string stepSuffix, string query)
        {
            Stream content = null;
            GetStep step = new GetStep(_currentArm, x509);
            step.AfterStepExecute += (sender, e) => content = e.Content;
            step.Execute(urlConstructor, stepSuffix, query);
            return content;
        }

        /// <summary>GET with fallback over the cdbCfg entries; the body.</summary>
        private Stream Download(UrlConstructor urlConstructor, X509Certificate2 x509, string stepSuffix, string query)
        {
            Stream content = null;
            RunOnCdb(urlConstructor, () => content = Get(urlConstructor, x509, stepSuffix, query));
            return content;
        }

        private string ArmQuery()
        {
            return "program=" + Uri.EscapeDataString(GetArmTypeStr() ?? "") + "&version=" + Uri.EscapeDataString(_currentArm.Version ?? "");
        }

        private int GetLastChangeId()
        {
            ArmSyncInfo last = new ArmSyncInfoManager().GetLastArmSyncInfo(_currentArm);
            return last == null ? 0 : last.LastChangeId;
        }

        /// <summary>
        /// Fetches each reference file whose version is above the stored one and hands it to its
        /// manager's UpdateReference(Arm, ReferenceFileRecieveEventArgs).
        /// </summary>
        private void UpdateReferenceFiles(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            foreach (FileVersion fileVersion in versionResponse.fileList)
            {
                ArmFileVersion stored = ArmFileVersionManager.Instance.GetArmFileVersion(_currentArm, fileVersion.name);
                int version;
                if (stored == null || !int.TryParse(fileVersion.version, out version) || version <= stored.Version)
                {
                    continue;
                }
                Type updater = GetReferenceUpdater(fileVersion);
                if (updater == null)
                {
                    continue;
                }
                Stream content = Download(urlConstructor, x509, "file", "name=" + Uri.EscapeDataString(fileVersion.name));
                log.Info("Updating reference file " + fileVersion.name + " to version " + version);
                InvokeUpdater(updater, new ReferenceFileRecieveEventArgs(fileVersion, content));
            }
        }

        /// <summary>
        /// Calls UpdateReference on the manager's static Instance, or on a new one.
        /// </summary>
        private void InvokeUpdater(Type updater, ReferenceFileRecieveEventArgs e)
        {
            MethodInfo method = updater.GetMethod("UpdateReference", new[] { typeof(Arm), typeof(ReferenceFileRecieveEventArgs) });
            if (method == null)
            {
                throw new AppSyncException("error_sync_00_systemerror");
            }
            PropertyInfo instance = updater.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            object manager = instance != null ? instance.GetValue(null, null) : Activator.CreateInstance(updater);
            try
            {
                method.Invoke(manager, new object[] { _currentArm, e });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>
        /// The body as UTF-8 XML in T; null when it is empty.
        /// </summary>
        private static T ReadXml<T>(Stream content, string errorKey) where T : class
        {
            try
            {
                XmlDocument doc = ReadDocument(content);
                return doc == null ? null : (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(doc));
            }
            catch (Exception ex)
            {
                throw new AppSyncException(errorKey, ex);
            }
        }

        private static XmlDocument ReadDocument(Stream content)
        {
            string text = new StreamReader(content, Encoding.UTF8).ReadToEnd();
            if (text.Trim().Length == 0)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        #endregion
    }
}
