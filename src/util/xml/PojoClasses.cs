/*
 * Holds data classes for certificate exchange and workstation reporting. ArmInfo fills itself from
 * the sync-info and certificate managers, then reads machine details from WMI, VisualBasic
 * ComputerInfo and the registry: processor, memory, OS, disk space, installed .NET keys, program
 * path and default browser. The machine details are collected in a single try block. An exception
 * there silently abandons the remaining fields and keeps those already set. ValidateCertificate
 * reuses the framework's CertificateError shape under a "certificate" XML root.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.VisualBasic.Devices;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Grain.util.xml
{
    public class PojoClasses
    {
        #region Certificate Package
        /// <summary>
        /// Carries one certificate exchange together with the program, version and belmevelNr/armNr
        /// numbers attached to it.
        /// </summary>
        public class CertificatePackage
        {
            public string program;
            public string programVersion;
            public string programFullVersion;
            public int belmevelNr;
            public int armNr;
            public DateTime? dateOfCreate;
            public int lastKnownChange;
            /// <summary>
            /// The list is created with the object, so a new package starts with an empty
            /// collection rather than null.
            /// </summary>
            public IList<JalvaTor.Grain.models.Certificate> certificates = new List<JalvaTor.Grain.models.Certificate>();
        }
        #endregion

        #region Arm info
        /// <summary>
        /// Serialized as an &lt;arm&gt; element, with every field written as an XML attribute.
        /// </summary>
        [XmlRoot("arm")]
        public class ArmInfo
        {
            [XmlAttribute]
            public int lastKnownChange;
            /// <summary>
            /// stat7 to stat11 hold certificate counts per status, mapped in SetArmInfo; a status
            /// with no row stays 0.
            /// </summary>
            [XmlAttribute]
            public long stat7;
            [XmlAttribute]
            public long stat8;
            [XmlAttribute]
            public long stat9;
            [XmlAttribute]
            public long stat10;
            [XmlAttribute]
            public long stat11;
            [XmlAttribute]
            public string cpu;
            [XmlAttribute]
            public string memory;
            [XmlAttribute]
            public string driveCapacity;
            [XmlAttribute]
            public string freeSpace;
            [XmlAttribute]
            public string osVersion;
            [XmlAttribute]
            public string netVersion;
            [XmlAttribute]
            public string programPath;
            [XmlAttribute]
            public string defaultBrowser;

            /// <summary>
            /// XmlSerializer needs this parameterless constructor to rebuild instances when
            /// deserializing.
            /// </summary>
            public ArmInfo() { }

            public ArmInfo(JalvaTor.Framework.model.Arm arm)
                : this() {
                SetArmInfo(arm);
            }

            public void SetArmInfo(JalvaTor.Framework.model.Arm arm) {
                JalvaTor.Grain.manager.ICertificateManager certManager = new JalvaTor.Grain.manager.CertificateManager();
                JalvaTor.Framework.manager.IArmSyncInfoManager syncInfoManager = new JalvaTor.Framework.manager.ArmSyncInfoManager();

                JalvaTor.Framework.model.ArmSyncInfo info = syncInfoManager.GetLastArmSyncInfo(arm);
                // With no sync record, lastKnownChange keeps its current value, which is 0 on a
                // fresh instance.
                if (info != null) {
                    this.lastKnownChange = info.LastChangeId;
                }

                IList<object[]> statusCounts = certManager.GetCertificatesStatusCount(arm);
                ComputerInfo compInfo = new ComputerInfo();

                // Each row is read as [status code, count], both unboxed as int. Null rows and
                // unlisted statuses are ignored, and a repeated status keeps the last count.
                foreach (object[] row in statusCounts) {
                    if (row != null) {
                        switch ((int)row[0]) {
                            case (int)CertificateStatus.ISSUED:
                                this.stat7 = (int)row[1];
                                break;
                            case (int)CertificateStatus.CANCELED:
                                this.stat8 = (int)row[1];
                                break;
                            case (int)CertificateStatus.CORRUPTED:
                                this.stat9 = (int)row[1];
                                break;
                            case (int)CertificateStatus.DUPLICATE:
                                this.stat10 = (int)row[1];
                                break;
                            case (int)CertificateStatus.REPLACED:
                                this.stat11 = (int)row[1];
                                break;
                            default:
                                break;
                        }
                    }
                }
                
                // Every step from here on can throw, for example on a missing registry key or WMI
                // failure; the catch then leaves the later fields null.
                try {
                    WqlObjectQuery query = new WqlObjectQuery("Select * from Win32_Processor");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                    foreach (ManagementObject mo in searcher.Get()) { 
                        // cpu starts as null, which string concatenation treats as empty, so two
                        // processors give "NameA NameB " before trimming.
                        this.cpu += mo["Name"] + " ";
                    }

                    this.cpu = this.cpu.Trim();
                    if (this.cpu.Length > 128) {
                        this.cpu = this.cpu.Substring(0, 128);
                    }

                    this.osVersion = compInfo.OSFullName  + " " + compInfo.OSPlatform + " " + compInfo.OSVersion;
                    if (this.osVersion.Length > 256) {
                        this.osVersion = this.osVersion.Trim().Substring(0, 256);
                    }

                    // Converts bytes to MiB through two divisions by 1024, for example 8589934592
                    // becomes "8192".
                    this.memory = (compInfo.TotalPhysicalMemory / 1024 / 1024).ToString();

                    string fileUriPrefix = "file:\\";
                    string codeBaseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    // The directory string is expected to begin with "file:\", whose six
                    // characters are cut off, so "file:\C:\App" becomes "C:\App".
                    this.programPath = codeBaseDir.Substring(fileUriPrefix.Length);
                    if (this.programPath.Length > 1024) {
                        this.programPath = this.programPath.Trim().Substring(0, 1024);
                    }

                    // Takes the two characters after the prefix, the drive letter and colon such
                    // as "C:", to address that Win32_LogicalDisk instance in WMI.
                    string diskPath = "\\root\\cimv2:Win32_LogicalDisk.DeviceID='" + codeBaseDir.Substring(codeBaseDir.IndexOf(fileUriPrefix) + fileUriPrefix.Length, 2) + "'";
                    ManagementObject disk = new ManagementObject(diskPath);
                    // Size and FreeSpace are unboxed as ulong and divided by 1048576 (1024*1024),
                    // giving MiB.
                    this.driveCapacity = ((ulong)disk["Size"] / 1048576).ToString();
                    this.freeSpace = ((ulong)disk["FreeSpace"] / 1048576).ToString();

                    using (RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP", false)) {
                        // Each subkey name under NDP is appended with a trailing space. Like cpu,
                        // netVersion starts as null.
                        foreach (string subKey in parentKey.GetSubKeyNames()) {
                            this.netVersion += subKey + " ";
                        }
                    }
                    this.netVersion = this.netVersion.Trim();
                    if (this.netVersion.Length > 128) {
                        this.netVersion = this.netVersion.Substring(0, 128);
                    }

                    // Reads the default command registered for opening http URLs, trimmed and
                    // capped at 1024 characters.
                    this.defaultBrowser = Registry.GetValue(@"HKEY_CLASSES_ROOT\http\shell\open\command", null, null).ToString().Trim();
                    if (this.defaultBrowser.Length > 1024) {
                        this.defaultBrowser = this.defaultBrowser.Substring(0, 1024);
                    }
                } catch (System.Exception) { }
            }
        }
        #endregion

        #region Validate Certificate Packages
        /// <summary>
        /// Adds no members of its own and only gives the inherited CertificateError fields a
        /// "certificate" root element.
        /// </summary>
        [XmlRoot("certificate")]
        public class ValidateCertificate : JalvaTor.Framework.util.xml.PojoClasses.CertificateError
        {

        }
        #endregion
    }
}
