/*
 * Runs the client side of certificate synchronization with a central server over HTTP(S), on top
 * of AbstractSynchronizationManager. Each public flow (DoSyncCertificate, DoSyncValidate,
 * CheckVersion, DoSyncCertificateWithDocument) first runs the hello step to fill the inherited
 * helloResponse. It then tries each server configuration in helloResponse.cdbCfg in turn, moving
 * to the next one on a WebException and failing only when the last one fails. Step objects send
 * the requests and raise events whose handlers parse the responses into shared fields
 * (saveCertificate, validateCertificate, simProject, versionResponse), which the flow reads right
 * after Execute returns. The overrides handle the base class's other step responses: applying
 * certificate changes, saving the restore archive and program update, and validating and storing a
 * new Icod.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.util;
using System.IO;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.exception;
using System.Net;
using JalvaTor.Framework.events;
using System.Web;
using log4net;
using Ionic.Zip;
using System.Diagnostics;
using JalvaTor.Grain.models;
using System.Security.Cryptography.X509Certificates;
using JalvaTor.Grain.util.xml;
using System.Windows.Forms;
using JalvaTor.Grain.util.exception;
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using System.Reflection;

namespace JalvaTor.Grain.manager
{
	/// <summary>
	/// Синхронизация ИС-ГРЭЙЛ
	/// </summary>	
	public class SynchronizationManager : AbstractSynchronizationManager
	{
		/// <summary>
		/// Static logger shared by all instances; it records request timings and the raw simProject
		/// response text.
		/// </summary>
		public static readonly ILog log = LogManager.GetLogger(typeof(SynchronizationManager));

		/// <summary>
		/// Passed to the base constructor and also used by every public flow to look up the client
		/// X509 certificate sent on https requests.
		/// </summary>
		protected static string _certificateSecurityName = "GRAIN";
		protected static string _simCertificateSecurityName = "GRAIN";
		/// <summary>
		/// Filled by OnAfterSimProjectStepExecute and set back to null at its start, so a failed
		/// parse leaves it null instead of holding the previous result.
		/// </summary>
		public Certificate simProject = null;
		/// <summary>
		/// Result of the last validate request; DoSyncValidate clears it before sending and reads
		/// it right after ValidateStep.Execute returns.
		/// </summary>
		public PojoClasses.ValidateCertificate validateCertificate = null;
		
		/// <summary>
		/// Созданиие объектов публикации и синхронизации
		/// </summary>
		/// <param name="arm">Текущая АРМ</param>
		public SynchronizationManager(Arm arm) :
			base(arm, _certificateSecurityName, _simCertificateSecurityName, CertificateType.GRAIN)
		{
		}

		/// <summary>
		/// Reads the whole response as UTF-8 and checks it for a server error message via
		/// ErrorSimHandler. Only if there is none does it parse the text against simProject.xsd
		/// into simProject. Every failure leaves the method as an AppSyncException.
		/// </summary>
		protected override void OnAfterSimProjectStepExecute(object sender, ContentEventArgs e)
		{
			simProject = null;

			String content;

			// The empty-response AppSyncException thrown inside this try is caught by the catch
			// below, so the caller sees the system-error key with the empty-response exception as
			// its inner exception.
			try
			{
				StreamReader sr = new StreamReader(e.Content, Encoding.UTF8);
				content = sr.ReadToEnd();

				if (String.IsNullOrEmpty(content))
				{
					throw new AppSyncException("error_sync_##_simprojectresponseisempty");
				}

			}
			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_00_systemerror", ex);
			}

			// Logs the full response body at Info level before any checks on its content.
			log.Info("simproject content: " + content);

			try
			{
				// A non-null message means the server answered with an error document, so the
				// content is not parsed as a project.
				ErrorMsgSim msg = this.ErrorSimHandler(content);

				if (msg != null)
				{
					throw new AppSyncException("info_sim_response_error", msg);
				}
			}
			catch (AppSyncException ex)
			{
				throw ex;
			}

			try
			{
				simProject = XmlParser.ParseSimProject(content, "simProject.xsd");

				if (simProject == null)
				{
					throw new AppSyncException("error_sync_##_simprojectresponseisempty");
				}
			}
			catch (AppParseException e1)
			{
				throw new AppSyncException("error_sync_##_simprojectresponseparsing", e1);
			}
			catch (AppException e1)
			{
				throw new AppSyncException(e1.Message, e1);
			}
			catch (Exception e1)
			{
				throw new AppSyncException("error_sync_00_systemerror", e1);
			}
		}

		/// <summary>
		/// Deletes certificates first, then applies the changes in two passes. The first pass looks
		/// up every certificate by its old blank number, reference number and status. Only when all
		/// are found does the second pass write the new values, so a single unmatched change stops
		/// all updates, though the deletion has already run.
		/// </summary>
		protected override void MakeCertificateChanges(CertificateChanges changes)
		{
			ICertificateManager cm = new CertificateManager();

			try
			{
				// The cut-off passed to DeleteCertificates is changes.date after
				// DateUtil.BeginOfDay; this runs even when certificateList is empty.
				cm.DeleteCertificates(_currentArm, DateUtil.BeginOfDay(changes.date));
			}
			catch (AppException e) 
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new AppException("error_sync_##_deletecertificates", e);
			}

			try
			{
				IDictionary<int, Certificate> certificatesByChangeId = new Dictionary<int, Certificate>();
				IList<CertificateChange> notExist = new List<CertificateChange>();

				foreach (CertificateChange change in changes.certificateList)
				{
					Certificate certificate = cm.GetCertificateForChanges(_currentArm, change.oldBlankNo, change.oldReferenceNo, change.oldStatus);

					if (certificate == null)
					{
						notExist.Add(change);
					}

					// Keyed by change id: two changes sharing an id make Add throw, which the
					// outer catch wraps as the cantupdatecert error. Entries for certificates that
					// were not found are added as null but never reached, because of the throw
					// below.
					certificatesByChangeId.Add(change.id, certificate);
				}

				if (notExist.Count != 0)
				{
					// The exception carries every unmatched change, not just the first, so all of
					// them can be reported at once.
					throw new AppSyncCertificateChangeException("error_sync_##_cantupdatecert_certificate_null", notExist);
				}

				foreach (KeyValuePair<int, Certificate> foundCertificate in certificatesByChangeId)
				{
					// Single needs exactly one change with this id; the dictionary pass above
					// already rejected duplicates, so it finds one.
					CertificateChange change = changes.certificateList.Single(p => p.id == foundCertificate.Key);
					foundCertificate.Value.BlankNo = change.newBlankNo;
					foundCertificate.Value.ReferenceNo = change.newReferenceNo;
					foundCertificate.Value.Status = change.newStatus;
					cm.UpdateSyncCertificate(foundCertificate.Value);
				}

				SaveNewArmSyncInfo(certificateChanges);
			}
			catch (AppException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new AppException("error_sync_##_cantupdatecert", e);
			}
		}
		
		
		/// <summary>
		/// Builds the XML package of certificates waiting to be posted for the workstation. A null
		/// or empty result from GetListForPost becomes an empty list, so a package with no
		/// certificates is still produced.
		/// </summary>
		protected override string GetCertBody(Arm arm)
		{
			ICertificateManager cm = new CertificateManager();
			IList<Certificate> certificates = cm.GetListForPost(arm);

			if (certificates == null || certificates.Count == 0)
			{
				certificates = new List<Certificate>();
			}

			return XmlBuilder.BuildCertificatePackage(arm, certificates);
		}
			
		/// <summary>
		/// An overall status above 1 rejects the whole response with the server's error text.
		/// Otherwise each errorList entry with status 0 or 1 counts as accepted and its certificate
		/// is marked synced. Example: entries {blankNr "15", status 1} and {"16", status 2} update
		/// only blank 15.
		/// </summary>
		protected override void MakeSyncPostedCertificate(SaveCertificate saveCertificate)
		{
			if (saveCertificate.status > 1)
			{
				throw new AppSyncException(saveCertificate.GetErrorString);
			}

			ICertificateManager cm = new CertificateManager();

			foreach (CertificateError error in saveCertificate.errorList)
			{
				if (error.status <= 1)
				{
					// blankNr is parsed with int.Parse, so a non-numeric value throws
					// FormatException unwrapped from here.
					Certificate certificate = cm.GetByBlankNr(_currentArm, int.Parse(error.blankNr));

					if (certificate == null)
					{
						throw new AppSyncException("error_sync_cantfind_certificate");
					}

					cm.UpdateSyncCertificate(certificate);
				}
			}
		}

		/// <summary>
		/// Same as the override, except that on an overall failure the error text is narrowed to
		/// one blank number; used by DoSyncCertificateWithDocument.
		/// </summary>
		protected void MakeSyncPostedCertificate(SaveCertificate saveCertificate, string blankNo)
		{
			if (saveCertificate.status > 1)
			{
				throw new AppSyncException(saveCertificate.GetErrorStringByBlankNo(blankNo));
			}

			ICertificateManager cm = new CertificateManager();

			foreach (CertificateError error in saveCertificate.errorList)
			{
				if (error.status <= 1)
				{
					Certificate certificate = cm.GetByBlankNr(_currentArm, int.Parse(error.blankNr));

					if (certificate == null)
					{
						throw new AppSyncException("error_sync_cantfind_certificate");
					}

					cm.UpdateSyncCertificate(certificate);
				}
			}
		}

		/// <summary>
		/// The restore response body is written to disk as the sync archive.
		/// </summary>
		protected override void OnAfterRestoreStepExecute(object sender, ContentEventArgs e)
		{
			SaveSyncZipFile(e.Content);
		}

		/// <summary>
		/// Buffers the whole stream in memory in 4096-byte chunks, passes the bytes through
		/// AESDecryptor.Encrypt with the workstation's armKey, and writes the result to
		/// syncZipFilePath. FileMode.Create replaces any existing file. Read errors happen before
		/// the try and so propagate unwrapped.
		/// </summary>
		private void SaveSyncZipFile(Stream stream)
		{
			byte[] received;
			using (var memoryStream = new MemoryStream())
			{
				int readCout;
				byte[] buffer = new byte[4096];
				while ((readCout = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					memoryStream.Write(buffer, 0, readCout);
				}
				received = memoryStream.ToArray();
			}
			byte[] encrypted = AESDecryptor.Encrypt(received, _currentArm.ArmIcod.IcodInfo.armKey);

			FileStream fs = null;
			BinaryWriter bw = null;
			try
			{
				fs = new FileStream(syncZipFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);
				bw = new BinaryWriter(fs);
				bw.Write(encrypted);
			}
			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_##_cantsaveinfile", ex);
			}
			finally
			{
				if (fs != null) fs.Close();
				if (bw != null) bw.Close();
				stream.Close();	
			}
		}

		/// <summary>
		/// Resolves the updater type for a server file version in four steps: the workstation's
		/// ArmFileVersion record for the file name, its Clazz as a type in this assembly, that
		/// type's ManagerClassAttribute, and the attribute's manager type. Each failed step returns
		/// null.
		/// </summary>
		protected override Type GetReferenceUpdater(FileVersion fileVersion)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
			ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(_currentArm, fileVersion.name);

			if (armFileVersion == null)
			{
				return null;
			}

			// Only types in this assembly under JalvaTor.Grain.models are looked up. A null from
			// here means there is no updater for the file, which is not an error.
			Type type = assembly.GetType("JalvaTor.Grain.models." + armFileVersion.Clazz);

			if (type == null)
			{
				return null;
			}

			// With inherit set to false, the attribute must sit on the type itself; a base class's
			// attribute is not seen. Only the first attribute found is used.
			object[] attr = type.GetCustomAttributes(typeof(Framework.util.attribute.ManagerClassAttribute), false);

			if (attr.Length == 0)
			{
				return null;
			}

			Framework.util.attribute.ManagerClassAttribute managerAttribute = (Framework.util.attribute.ManagerClassAttribute)attr[0];

			if (managerAttribute == null)
			{
				return null;
			}

			return managerAttribute.manager;
		}

		/// <summary>
		/// The workstation type sent to the server is the application name.
		/// </summary>
		protected override string GetArmTypeStr()
		{
			return Program.GetApplicationName();
		}

		/// <summary>
		/// Buffers the downloaded update in memory, then writes it into the system temp folder
		/// under the server-supplied FileName. It records the path in programUpdateFilePath and
		/// always closes the response stream.
		/// </summary>
		protected override void OnAfterProgramFileStepExecute(object sender, ProgramUpdateFileRecieveEventArgs e)
		{
			byte[] content;

			using (var memoryStream = new MemoryStream())
			{
				int readCout;
				byte[] buffer = new byte[4096];
				while ((readCout = e.Content.Read(buffer, 0, buffer.Length)) > 0)
				{
					memoryStream.Write(buffer, 0, readCout);
				}
				content = memoryStream.ToArray();
			}

			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				// Both paths are normalized with GetFullPath, so a FileName such as "..\\x.exe"
				// resolves above the temp folder and fails the StartsWith test. That throw is
				// caught below and rethrown under the same key with itself as the inner exception.
				string tempPath = Path.GetFullPath(Path.GetTempPath());
				programUpdateFilePath = Path.GetFullPath(tempPath + e.FileName);

				if (!programUpdateFilePath.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase))
				{
					throw new AppSyncException("error_sync_##_cantsaveprogramfile");
				}

				fs = new FileStream(programUpdateFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);
				bw = new BinaryWriter(fs);
				bw.Write(content);

			}
			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_##_cantsaveprogramfile", ex);
			}
			finally
			{
				if (fs != null) fs.Close();
				if (bw != null) bw.Close();
				e.Content.Close();
			}
		}


		/// <summary>
		/// Reads the whole Icod response, rejects an empty body, checks it with ValidateNewIcod,
		/// then stores the bytes and the parsed info through SaveNewArmIcod. newIcodInfo is set
		/// only when validation passes.
		/// </summary>
		protected override void OnAfterIcodStepExecute(object sender, ContentEventArgs e)
		{
			byte[] data;

			try
			{
				byte[] buffer = new byte[4096];
				Stream stream = e.Content;
				MemoryStream memory = new MemoryStream();
				int load;

				// The loop stops when Read returns 0; the final zero-length Write adds nothing.
				do
				{
					load = stream.Read(buffer, 0, buffer.Length);
					memory.Write(buffer, 0, load);
				}
				while (load != 0);
				data = memory.ToArray();
				// This throw is caught by the catch below, so an empty body surfaces as the
				// system-error key with this exception inside.
				if (data.Length == 0)
				{
					throw new AppSyncException("error_sync_##_icodnoresponse");
				}
			}

			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_00_systemerror", ex);
			}
			newIcodInfo = ValidateNewIcod(data);

			SaveNewArmIcod(data, newIcodInfo);
		}

		/// <summary>
		/// ArmIcodManager parses and checks the raw bytes; a null result means they failed its
		/// checks.
		/// </summary>
		public override IcodInfo ValidateNewIcod(byte[] data)
		{
			ArmIcodManager armIcodManager = ArmIcodManager.Instance;

			IcodInfo icodInfo = armIcodManager.ValidateNewIcod(data);

			if (icodInfo == null)
			{
				throw new AppSyncException("error_sync_##_icodvalidationfailed");
			}

			// The new key must belong to the same belmevelNr, armNr and certificate type as the key now
			// in use, so a key issued for another workstation is refused.
			if (icodInfo.belmevelNr != _currentArm.ArmIcod.IcodInfo.belmevelNr)
			{
				throw new AppSyncException("error_sync_##_icod_tppnr");
			}

			if (icodInfo.armNr != _currentArm.ArmIcod.IcodInfo.armNr)
			{
				throw new AppSyncException("error_sync_##_icod_armnr");
			}

			// _type is the certificate type given to the base constructor (CertificateType.GRAIN
			// here), mapped through GetType4Sync before the comparison.
			if (!icodInfo.sertType.Equals(ExtentionCertificateType.GetType4Sync(_type)))
			{
				throw new AppSyncException("error_sync_##_icod_certificatetype");
			}

			return icodInfo;
		}

		/// <summary>
		/// Posts a certificate package to the "validate" endpoint as one url-encoded form field,
		/// certBody, with twice the base timeOut. It raises its own before and after events around
		/// the request.
		/// </summary>
		public class ValidateStep : Step
		{
			private const string stepSuffix = "validate";

			public ValidateStep(Arm arm, X509Certificate2 x509) : base(arm, x509)
			{
			}			

			public void Execute(UrlConstructor urlConstructor, string postData)
			{
				string url = urlConstructor.Construct(stepSuffix);

				if (String.IsNullOrEmpty(url))
				{
					throw new AppSyncException("error_sync_##_badvalidateurl");
				}

				// Subscribers get the URL before the request object is created.
				OnBeforeValidateStepRequest(url);

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				// Setting Proxy to null makes the request bypass any system proxy.
				request.Proxy = null;
				request.Method = "POST";
				request.Timeout = timeOut * 2;

				// The client certificate is attached only when Cdbproto is exactly "https"; the
				// comparison is case-sensitive.
				if (urlConstructor.Cdbproto.Equals("https"))
				{
					request.ClientCertificates.Add(x509);
				}

				// UrlEncode keeps characters such as &, + and = in the XML from breaking the form
				// field.
				string certBody = HttpUtility.UrlEncode(postData);

				byte[] byteArray = Encoding.UTF8.GetBytes("certBody=" + certBody);

				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = byteArray.Length;
				Stream dataStream = request.GetRequestStream();
				dataStream.Write(byteArray, 0, byteArray.Length);
				dataStream.Close();

				// Error HTTP statuses make GetResponse throw WebException, which the calling loop
				// treats as a reason to try the next server. The StatusCode check catches other
				// non-200 answers.
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				if (response == null)
				{
					throw new AppSyncException("error_sync_##_validatecertnoresponse");
				}

				if (response.StatusCode != HttpStatusCode.OK)
				{
					throw new AppSyncException("error_sync_##_validatecertbadresponse");
				}

				// The handler must read the stream before it returns, because the response is
				// closed right after.
				OnAfterValidateStepRequest(response.GetResponseStream());
				response.Close();
			}

			/// <summary>
			/// This event hides the base Step event. Handlers must subscribe through a
			/// ValidateStep-typed reference, since OnBeforeValidateStepRequest and
			/// OnAfterValidateStepRequest raise only these.
			/// </summary>
			public new event BeforeStepExecuteEventHandler BeforeStepExecute;

			public virtual void OnBeforeValidateStepRequest(string url)
			{
				if (BeforeStepExecute != null)
				{
					BeforeStepExecute(this, new ConnectionEventArgs(url));
				}
			}

			public new event AfterStepExecuteEventHandler AfterStepExecute;

			public virtual void OnAfterValidateStepRequest(Stream content)
			{
				if (AfterStepExecute != null)
				{
					AfterStepExecute(this, new ContentEventArgs(content));
				}
			}
		}

		/// <summary>
		/// Posts one certificate to the "save" endpoint as multipart/form-data, with five times the
		/// base timeOut. The form holds the XML package and, for a DOCUMENT certificate, its stored
		/// document.
		/// </summary>
		public class SaveWithDocumentStep : Step
		{
			private const string stepSuffix = "save";

			public SaveWithDocumentStep(Arm arm, X509Certificate2 x509)
				: base(arm, x509)
			{
			}

			public void Execute(UrlConstructor urlConstructor, Certificate certificate, Arm arm)
			{
				string url = urlConstructor.Construct(stepSuffix);

				if (String.IsNullOrEmpty(url))
				{
					throw new AppSyncException("error_sync_##_badsaveurl");
				}

				OnBeforeSaveWithDocumentStepRequest(url);

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Proxy = null;
				request.Method = "POST";
				request.Timeout = timeOut * 5;

				if (urlConstructor.Cdbproto.Equals("https"))
				{
					request.ClientCertificates.Add(x509);
				}

				Dictionary<string, object> parameters = new Dictionary<string, object>();

				string certBody = XmlBuilder.BuildCertificatePackage(arm, new List<Certificate>() { certificate });
				// The document is attached only when the status is DOCUMENT, FileName is not
				// empty, and a non-empty file named by the certificate Id exists in the documents
				// folder beside the executable. Otherwise only certBody is sent.
				byte[] file = new byte[]{};

				if (certificate.CertificateStatus.Equals(CertificateStatus.DOCUMENT) && !string.IsNullOrEmpty(certificate.FileName)) 
				{
					FileInfo document = new FileInfo(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" + certificate.Id);
					if (document.Exists)
					{
						file = File.ReadAllBytes(document.FullName);
						if (file.Length > 0)
						{
							parameters.Add("file", new FileParameter(file));
						}
					}
				}

				parameters.Add("certBody", certBody);

				// The boundary is ten dashes plus the Guid in N format (32 hex digits), which
				// makes a clash with the body content unlikely.
				string boundary = "----------" + string.Format("{0:N}", Guid.NewGuid());
				byte[] formData = GetMultipartFormData(parameters, boundary);

				request.ContentType = "multipart/form-data; boundary=" + boundary;
				request.ContentLength = formData.Length;
				Stream dataStream = request.GetRequestStream();
				dataStream.Write(formData, 0, formData.Length);
				dataStream.Close();

				HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				if (response == null)
				{
					throw new AppSyncException("error_sync_##_postcertnoresponse");
				}

				if (response.StatusCode != HttpStatusCode.OK)
				{
					throw new AppSyncException("error_sync_##_postcertbadresponse");
				}

				OnAfterSaveWithDocumentStepRequest(response.GetResponseStream());
				response.Close();
			}

			/// <summary>
			/// Joins the parameters into one multipart body: each part has a boundary line,
			/// Content-Disposition, a blank line and the value, with a CRLF between parts and a
			/// closing "--boundary--". Example with only certBody: "--B\r\nContent-Disposition:
			/// form-data; name=\"certBody\"\r\n\r\n&lt;xml&gt;\r\n--B--\r\n".
			/// </summary>
			private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
			{
				Stream formDataStream = new System.IO.MemoryStream();
				bool needsCRLF = false;

				foreach (var param in postParameters)
				{
					// Add a CRLF to allow multiple parameters to be added.
					// Skip it on the first parameter, add it to subsequent parameters.
					if (needsCRLF)
						formDataStream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, Encoding.UTF8.GetByteCount("\r\n"));

					needsCRLF = true;

					if (param.Value is FileParameter)
					{
						FileParameter fileToUpload = (FileParameter)param.Value;

						// Add just the first part of this param, since we will write the file data directly to the Stream
						string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
							boundary,
							param.Key,
							fileToUpload.FileName ?? param.Key,
							fileToUpload.ContentType ?? "application/octet-stream");

						formDataStream.Write(Encoding.UTF8.GetBytes(header), 0, Encoding.UTF8.GetByteCount(header));

						// Write the file data directly to the Stream, rather than serializing it to a string.
						formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
					}
					else
					{
						// Non-file values are written through string.Format, so they go in as
						// their ToString text, UTF-8 encoded and not escaped.
						string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
							boundary,
							param.Key,
							param.Value);
						formDataStream.Write(Encoding.UTF8.GetBytes(postData), 0, Encoding.UTF8.GetByteCount(postData));
					}
				}

				// Add the end of the request.  Start with a newline
				string footer = "\r\n--" + boundary + "--\r\n";
				formDataStream.Write(Encoding.UTF8.GetBytes(footer), 0, Encoding.UTF8.GetByteCount(footer));

				// Dump the Stream into a byte[]
				formDataStream.Position = 0;
				// After rewinding, the buffer is sized to the stream's full length; a MemoryStream
				// returns all of it in one Read.
				byte[] formData = new byte[formDataStream.Length];
				formDataStream.Read(formData, 0, formData.Length);
				formDataStream.Close();

				return formData;
			}

			/// <summary>
			/// Holds the upload bytes plus an optional file name and content type. When these are
			/// null, GetMultipartFormData falls back to the parameter key and
			/// application/octet-stream.
			/// </summary>
			public class FileParameter
			{
				public byte[] File { get; set; }
				public string FileName { get; set; }
				public string ContentType { get; set; }
				public FileParameter(byte[] file) : this(file, null)
				{
				}
				public FileParameter(byte[] file, string filename) : this(file, filename, null)
				{
				}
				public FileParameter(byte[] file, string filename, string contenttype)
				{
					File = file;
					FileName = filename;
					ContentType = contenttype;
				}
			}

			/// <summary>
			/// Hides the base event just as in ValidateStep; subscribe through a
			/// SaveWithDocumentStep-typed reference.
			/// </summary>
			public new event BeforeStepExecuteEventHandler BeforeStepExecute;

			public virtual void OnBeforeSaveWithDocumentStepRequest(string url)
			{
				if (BeforeStepExecute != null)
				{
					BeforeStepExecute(this, new ConnectionEventArgs(url));
				}
			}

			public new event AfterStepExecuteEventHandler AfterStepExecute;

			public virtual void OnAfterSaveWithDocumentStepRequest(Stream content)
			{
				if (AfterStepExecute != null)
				{
					AfterStepExecute(this, new ContentEventArgs(content));
				}
			}
		}

		/// <summary>
		/// Sends all given certificates in one package to the first reachable server configuration.
		/// It then marks the accepted ones as synced from the inherited saveCertificate field,
		/// which is read right after the save step.
		/// </summary>
		public void DoSyncCertificate(IList<Certificate> certificates)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			// установка сертификата
			X509Certificate2 x509Certificate = GetSecurityCertificate(_certificateSecurityName);

			UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

			// These ServicePointManager settings are static: no 100-continue wait, one connection
			// per host, Nagle off and no revocation-list check. They stay in effect for every
			// later HttpWebRequest in the process.
			ServicePointManager.Expect100Continue = false;
			ServicePointManager.DefaultConnectionLimit = 1;
			ServicePointManager.UseNagleAlgorithm = false;

			ServicePointManager.CheckCertificateRevocationList = false; 

			try
			{
				Stopwatch helloTimer = new Stopwatch();
				helloTimer.Start();

				// The hello step fills helloResponse, and the loop below depends on it, so it must
				// run first.
				base.HelloStepHandler(urlConstructor, x509Certificate);

				helloTimer.Stop();
				log.Info(string.Format("Hello request: {0}", helloTimer.Elapsed));
			}

			catch (System.Net.WebException e)
			{
				throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
			}
			// step counts the configurations tried. Example with three: if the first two throw
			// WebException and the third succeeds, the method returns; if the third also fails,
			// step equals Count and a connection exception is thrown. Exceptions other than
			// WebException leave at once without trying further servers.
			int step = 0;
			foreach (ProtoCfgInfo cdbConfig in helloResponse.cdbCfg)
			{
				try
				{
					step++;
					urlConstructor.Update(cdbConfig);

					Stopwatch buildTimer = new Stopwatch();
					buildTimer.Start();

					// The package is built again for every configuration attempted.
					string postData = XmlBuilder.BuildCertificatePackage(_currentArm, certificates);

					buildTimer.Stop();
					log.Info(string.Format("certBuild: {0}", buildTimer.Elapsed));

					SaveStep saveStep = new SaveStep(_currentArm, x509Certificate);
					saveStep.AfterStepExecute += new AfterStepExecuteEventHandler(base.OnAfterSaveStepExecute);

					Stopwatch saveTimer = new Stopwatch();
					saveTimer.Start();

					saveStep.Execute(urlConstructor, postData);

					saveTimer.Stop();
					log.Info(string.Format("Save request: {0}", saveTimer.Elapsed));

					MakeSyncPostedCertificate(saveCertificate);
					return;
				}
				catch (WebException e)
				{
					if (step == helloResponse.cdbCfg.Count)
					{
						throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
					}
				}
			}

			stopwatch.Stop();
			log.Info(string.Format("DoSyncCertificate total: {0}", stopwatch.Elapsed));
		}

		protected override string GetVersionSuffix()
		{
			return "version";
		}

		/// <summary>
		/// Builds the package for the given certificates and posts it to the validate endpoint,
		/// trying configurations in order as DoSyncCertificate does. A parsed result with status
		/// above 0 becomes an AppSyncValidateException carrying that result.
		/// </summary>
		public void DoSyncValidate(IList<Certificate> certificates)
		{
			// Cleared first, so a result left over from an earlier call is never checked against
			// this request.
			validateCertificate = null;

			// установка сертификата
			X509Certificate2 x509Certificate = GetSecurityCertificate(_certificateSecurityName);

			UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);
			
			ServicePointManager.Expect100Continue = false;
			ServicePointManager.DefaultConnectionLimit = 1;
			ServicePointManager.UseNagleAlgorithm = false;

			ServicePointManager.CheckCertificateRevocationList = false;

			try
			{
				base.HelloStepHandler(urlConstructor, x509Certificate);
			}
			catch (WebException e)
			{
				throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
			}
			int step = 0;
			foreach (ProtoCfgInfo cdbConfig in helloResponse.cdbCfg) 
			{
				try
				{
					step++;
					urlConstructor.Update(cdbConfig);

					string postData = XmlBuilder.BuildCertificatePackage(_currentArm, certificates);
					

					ValidateStep validateStep = new ValidateStep(_currentArm, x509Certificate);
					validateStep.AfterStepExecute += new AfterStepExecuteEventHandler(OnAfterValidateStepExecute);
					validateStep.Execute(urlConstructor, postData);
					// OnAfterValidateStepExecute runs inside Execute, so the field already holds
					// this request's result here. A status of 0 passes.
					if (validateCertificate != null && validateCertificate.status > 0)
					{
						throw new AppSyncValidateException("Заключение не прошло валидацию в ЦБД.", validateCertificate);
					}
					return;
				}
				catch (WebException e)
				{
					if (step == helloResponse.cdbCfg.Count)
					{
						throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
					}
				}
			}
		}

		/// <summary>
		/// Reads the validate response as UTF-8 and parses it against validateCertificate.xsd into
		/// validateCertificate. A null parse result and any other failure become AppSyncException.
		/// </summary>
		private void OnAfterValidateStepExecute(object sender, ContentEventArgs e)
		{
			string content;

			try
			{
				StreamReader sr = new StreamReader(e.Content, Encoding.UTF8);
				content = sr.ReadToEnd();
			}
			catch (AppException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_00_systemerror", ex);
			}

			try
			{
				validateCertificate = XmlParser.ParseValidateCertificate(content, "validateCertificate.xsd");
				if (validateCertificate == null)
				{
					throw new AppSyncException("error_sync_##_validateresponseisempty");
				}
			}
			catch (AppParseException e1)
			{
				throw new AppSyncException("error_sync_##_validateresponseparsing", e1);
			}
			catch (AppException e1)
			{
				throw new AppSyncException(e1.Message, e1);
			}
			catch (Exception ex)
			{
				throw new AppSyncException("error_sync_00_systemerror", ex);
			}
		}

		/// <summary>
		/// Asks the first reachable server for the current program version and compares it with the
		/// workstation's via CheckVersion4Update. It returns quietly when no update is needed and
		/// throws AppSyncNewVersion with the server version when one is. Any other failure,
		/// including the connection exception, is wrapped as AppException "check_version_falied".
		/// </summary>
		public void CheckVersion()
		{
			try
			{
				// Unlike the sync flows, this one leaves the ServicePointManager settings as they
				// already are.
				X509Certificate2 x509Certificate = GetSecurityCertificate(_certificateSecurityName);

				UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

				HelloStepHandler(urlConstructor, x509Certificate);

				int step = 0;
				foreach (ProtoCfgInfo cdbConfig in helloResponse.cdbCfg)
				{
					try
					{
						step++;	

						urlConstructor.Update(cdbConfig);

						VersionStepHandler(urlConstructor, x509Certificate);

						// versionResponse is filled by VersionStepHandler on the line above.
						FileVersion serverFileVersion = versionResponse.GetArmFileVersion();

						bool needUpdate = CheckVersion4Update(_currentArm.Version, serverFileVersion.version);
						
						if (!needUpdate)
						{
							return;
						}

						throw new AppSyncNewVersion("new_version_avaliable", serverFileVersion.version);
					}
					catch (WebException e)
					{
						if (step == helloResponse.cdbCfg.Count)
						{
							throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
						}
					}
				}
			}
			catch (AppSyncNewVersion ex)
			{
				throw ex;
			}
			catch (System.Exception e)
			{
				throw new AppException("check_version_falied", e);
			}
		}

		/// <summary>
		/// Sends a single certificate, together with its stored document where one applies, trying
		/// configurations in order. The blank-number overload of MakeSyncPostedCertificate then
		/// limits any error text to this certificate.
		/// </summary>
		public void DoSyncCertificateWithDocument(Certificate certificate)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			// установка сертификата
			X509Certificate2 x509Certificate = GetSecurityCertificate(_certificateSecurityName);

			UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

			ServicePointManager.Expect100Continue = false;
			ServicePointManager.DefaultConnectionLimit = 1;
			ServicePointManager.UseNagleAlgorithm = false;

			ServicePointManager.CheckCertificateRevocationList = false;

			try
			{
				Stopwatch helloTimer = new Stopwatch();
				helloTimer.Start();

				HelloStepHandler(urlConstructor, x509Certificate);

				helloTimer.Stop();
				log.Info(string.Format("Hello request: {0}", helloTimer.Elapsed));
			}

			catch (System.Net.WebException e)
			{
				throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
			}
			int step = 0;
			foreach (ProtoCfgInfo cdbConfig in helloResponse.cdbCfg)
			{
				try
				{
					step++;
					urlConstructor.Update(cdbConfig);

					SaveWithDocumentStep saveStep = new SaveWithDocumentStep(_currentArm, x509Certificate);
					saveStep.AfterStepExecute += new AfterStepExecuteEventHandler(base.OnAfterSaveStepExecute);
										
					Stopwatch saveTimer = new Stopwatch();
					saveTimer.Start();

					// The certificate's package is built inside SaveWithDocumentStep for each
					// attempt, not once up front.
					saveStep.Execute(urlConstructor, certificate, _currentArm);

					saveTimer.Stop();
					log.Info(string.Format("Save request: {0}", saveTimer.Elapsed));

					MakeSyncPostedCertificate(saveCertificate, certificate.GetBlankNo());
					return;
				}
				catch (WebException e)
				{
					if (step == helloResponse.cdbCfg.Count)
					{
						throw new AppSyncConnectionException("error_sync_##_connectionerror", e);
					}
				}
			}

			stopwatch.Stop();
			log.Info(string.Format("DoSyncCertificate total: {0}", stopwatch.Elapsed));
		}
	}
}
