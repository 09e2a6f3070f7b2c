/*
 * Carries out the start-up work on the local database. The identity file is parsed through the
 * program's XmlParser. The workstation and its chamber are then created or updated from what the
 * file holds, and the file's bytes are stored as a new ArmIcod row. Each write runs in its own
 * InTransaction, so a failure rolls back only that step.
 */
using System;
using System.IO;
using System.Xml;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    public interface IStarterManager
    {
        /// <summary>The identity file's content; the program's XmlParser must be set.</summary>
        IcodInfo LoadIcodFromDisk(string fullPath);
        Arm AddNewArm(IcodInfo info, string version);
        Arm UpdateArm(Arm arm, IcodInfo info, string version);
        /// <summary>Stores the identity file for the stored workstation; null when there is none.</summary>
        ArmIcod AddNewIcod(IcodInfo info, string filePath);
    }

    /// <summary>
    /// The start's work on the workstation: its identity file read and stored, the workstation
    /// and its chamber added or brought up to date.
    /// </summary>
    public class StarterManager : IStarterManager
    {
        public IcodInfo LoadIcodFromDisk(string fullPath)
        {
            // A null document becomes an AppParseException carrying the resource key
            // error_parse_icod.
            XmlDocument doc = XmlParser.Instance.LoadXml(File.ReadAllText(fullPath));
            if (doc == null)
            {
                throw new AppParseException("error_parse_icod");
            }
            return XmlParser.Instance.GetXmlParser().GetIcodInfo(doc);
        }

        public Arm AddNewArm(IcodInfo info, string version)
        {
            Arm arm = new Arm { Idx = info.armNr, Version = version };
            NHibernateSessionManager.Instance.InTransaction(session =>
            {
                // An existing chamber with the same number is reused, so several workstations can
                // point to one row; otherwise a new chamber is made.
                arm.Belmevel = session.QueryOver<Belmevel>().Where(b => b.Idx == info.belmevelNr).Take(1).SingleOrDefault()
                    ?? new Belmevel { Idx = info.belmevelNr };
                SetBelmevel(arm.Belmevel, info);
                // The chamber is saved before the workstation, whose BELMEVEL column may not be
                // null.
                session.SaveOrUpdate(arm.Belmevel);
                session.Save(arm);
            });
            return arm;
        }

        public Arm UpdateArm(Arm arm, IcodInfo info, string version)
        {
            arm.Version = version;
            // The workstation and its chamber are changed in memory before the transaction, so
            // after a failed update they hold values the database lacks.
            SetBelmevel(arm.Belmevel, info);
            NHibernateSessionManager.Instance.InTransaction(session =>
            {
                // Update, not SaveOrUpdate, so both objects must already have rows.
                session.Update(arm.Belmevel);
                session.Update(arm);
            });
            return arm;
        }

        private static void SetBelmevel(Belmevel belmevel, IcodInfo info)
        {
            belmevel.Title = info.belmevelName;
            belmevel.City = info.belmevelCity;
        }

        public ArmIcod AddNewIcod(IcodInfo info, string filePath)
        {
            Arm arm = ArmManager.Instance.GetArm();
            if (arm == null)
            {
                return null;
            }
            // The raw bytes are read again from filePath, and the parsed info is attached so
            // callers need not parse the file again.
            ArmIcod icod = new ArmIcod { Arm = arm, Icod = File.ReadAllBytes(filePath), Created = DateTime.Now, IcodInfo = info };
            NHibernateSessionManager.Instance.InTransaction(session => session.Save(icod));
            // Only this freshly read workstation object gets the new identity file.
            arm.ArmIcod = icod;
            return icod;
        }
    }
}
