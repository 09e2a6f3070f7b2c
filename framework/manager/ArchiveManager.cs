using System.IO;
using System.IO.Compression;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Archive copies of the local database.
    /// </summary>
    public class ArchiveManager
    {
        private static readonly ArchiveManager instance = new ArchiveManager();

        public static ArchiveManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The archive's file name for the workstation, e.g. GRAIN_007_03.zip.
        /// </summary>
        public static string GetArchiveName(CertificateType type, Arm arm)
        {
            return type + "_" + arm.Belmevel.Idx.ToString("000") + "_" + arm.Idx.ToString("00") + ".zip";
        }

        /// <summary>
        /// Writes the current workstation's database file into the folder as a zip, replacing the
        /// earlier archive.
        /// </summary>
        public string CreateArchive(string folder, CertificateType type)
        {
            string database = GlobalContextService.GetAliasLdb();
            string path = Path.Combine(folder, GetArchiveName(type, GlobalContextService.GetCurrentArm()));
            using (ZipArchive zip = new ZipArchive(new FileStream(path, FileMode.Create), ZipArchiveMode.Create))
            using (Stream source = new FileStream(database, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Stream entry = zip.CreateEntry(Path.GetFileName(database.Replace('\\', '/'))).Open())
            {
                source.CopyTo(entry);
            }
            return path;
        }
    }
}
