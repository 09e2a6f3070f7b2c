/*
 * Reads the workstation stored in the local database, together with its newest identity file, and
 * loads and saves its settings. It also seeds missing reference file versions. SettingStore is
 * shared with UserProfileManager and keeps settings as Setting rows keyed by workstation id and an
 * optional user id. A null user id marks the workstation's own settings. Loading uses the thread's
 * session from NHibernateSessionManager and closes it afterwards; saving merges the given values
 * into the stored rows within one transaction.
 */
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.manager
{
    public interface IArmManager : IModelManager<Arm>
    {
        /// <summary>The workstation stored in this database, or null.</summary>
        Arm GetArm();
        void LoadArmSettings(Arm arm);
        void SaveArmSettings(Arm arm);
    }

    public class ArmManager : OrmModelManager<Arm>, IArmManager
    {
        private static readonly ArmManager instance = new ArmManager();

        public static ArmManager Instance
        {
            get { return instance; }
        }

        public override System.Type getModelClass()
        {
            return typeof(Arm);
        }

        /// <summary>
        /// The stored workstation with its latest identity file and what that holds.
        /// </summary>
        public Arm GetArm()
        {
            return Read(session =>
            {
                // The row with the lowest Id is taken as the workstation, so if the database holds
                // several, the others are ignored.
                Arm arm = session.QueryOver<Arm>().OrderBy(a => a.Id).Asc.Take(1).SingleOrDefault();
                if (arm != null)
                {
                    // The newest identity file is the one with the highest Id; a workstation
                    // without one keeps ArmIcod null.
                    arm.ArmIcod = session.QueryOver<ArmIcod>().Where(i => i.Arm == arm).OrderBy(i => i.Id).Desc.Take(1).SingleOrDefault();
                    if (arm.ArmIcod != null)
                    {
                        // IcodInfo carries no mapping attribute, so on every read it is rebuilt
                        // from the stored bytes through ArmIcodManager.ValidateNewIcod.
                        arm.ArmIcod.IcodInfo = ArmIcodManager.Instance.ValidateNewIcod(arm.ArmIcod.Icod);
                    }
                }
                return arm;
            });
        }

        public void LoadArmSettings(Arm arm)
        {
            // A fresh ArmSettings replaces the old one, so values from an earlier load do not
            // linger when their rows are gone.
            arm.ArmSettings = new ArmSettings();
            foreach (Setting s in SettingStore.Load(arm.Id, null))
            {
                arm.ArmSettings.SetString(s.Name, s.Value);
            }
        }

        public void SaveArmSettings(Arm arm)
        {
            // Only names present in Values are written; stored rows with other names stay as they
            // are and are not deleted.
            SettingStore.Save(arm.Id, null, arm.ArmSettings.Values);
        }

        /// <summary>
        /// Adds a version 0 row for each reference file (acod.xml, ecod.xml, fcod.xml) the
        /// workstation has none for, so that synchronisation fetches it.
        /// </summary>
        public void FixArmFileVersion(Arm arm)
        {
            string[,] files = { { "acod.xml", "Acod" }, { "ecod.xml", "Ecod" }, { "fcod.xml", "Fcod" } };
            ArmFileVersionManager versions = ArmFileVersionManager.Instance;
            for (int i = 0; i < files.GetLength(0); i++)
            {
                // Existing rows keep their version, so calling this again neither duplicates rows
                // nor resets a version to 0.
                if (versions.GetArmFileVersion(arm, files[i, 0]) == null)
                {
                    versions.createModel(new ArmFileVersion { Arm = arm, FileName = files[i, 0], Clazz = files[i, 1], Version = 0 });
                }
            }
        }
    }

    /// <summary>
    /// Reads and writes the SETTING rows of a workstation or of one of its users.
    /// </summary>
    internal static class SettingStore
    {
        private static NHibernateSessionManager SessionManager
        {
            get { return NHibernateSessionManager.Instance; }
        }

        public static IList<Setting> Load(int armId, int? userId)
        {
            try
            {
                // The session is closed even when the query throws; List() has already read the
                // rows, so the list remains usable after closing.
                return Query(SessionManager.GetSession(), armId, userId).List();
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        public static void Save(int armId, int? userId, IDictionary<string, string> values)
        {
            SessionManager.InTransaction(session =>
            {
                // ToDictionary throws if two stored rows share a name, and InTransaction then
                // rolls the whole save back.
                Dictionary<string, Setting> stored = Query(session, armId, userId).List().ToDictionary(st => st.Name);
                foreach (KeyValuePair<string, string> pair in values)
                {
                    Setting setting;
                    if (!stored.TryGetValue(pair.Key, out setting))
                    {
                        // A name with no stored row gets a new row for this workstation and user.
                        setting = new Setting { ArmId = armId, UserId = userId, Name = pair.Key };
                    }
                    setting.Value = pair.Value;
                    session.SaveOrUpdate(setting);
                }
            });
        }

        private static IQueryOver<Setting, Setting> Query(ISession session, int armId, int? userId)
        {
            IQueryOver<Setting, Setting> query = session.QueryOver<Setting>().Where(s => s.ArmId == armId);
            // A null userId selects only rows whose UserId is null, the workstation's own
            // settings, so they never mix with any user's rows.
            return userId.HasValue ? query.Where(s => s.UserId == userId) : query.Where(s => s.UserId == null);
        }
    }
}
