using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Grain.util.xml;

namespace JalvaTor.Grain.manager
{
    /// <summary>
    /// Files that carry a workstation's certificates to and from the central database by hand.
    /// </summary>
    public class RecoveryManager
    {
        /// <summary>
        /// Writes the certificates still to be sent as a package in a zip, encrypted with the
        /// workstation's key (read back by XmlParser.ParseCertificatePackage), into the folder.
        /// Returns the file's path.
        /// </summary>
        public string SaveSynchronizationFile(Arm arm, string folderPath)
        {
            if (arm == null || arm.ArmIcod == null || arm.ArmIcod.IcodInfo == null)
            {
                throw new AppException("error_current_armundefined");
            }
            string xml = XmlBuilder.BuildCertificatePackageForLocalFile(new CertificateManager().GetListForUploadInFile(arm), arm);
            byte[] zip;
            using (ZipFile archive = new ZipFile(Encoding.UTF8))
            using (MemoryStream stream = new MemoryStream())
            {
                archive.AddEntry("data.xml", Encoding.UTF8.GetBytes(xml));
                archive.Save(stream);
                zip = stream.ToArray();
            }
            string path = Path.Combine(folderPath, "sync_" + arm.getDescription() + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".cod");
            File.WriteAllBytes(path, AESDecryptor.Encrypt(zip, arm.ArmIcod.IcodInfo.armKey));
            return path;
        }
    }
}
