/*
 * Lists a workstation's users ordered by login and checks a user's role. It also loads and saves
 * each user's two personal settings through SettingStore, keyed by workstation and user id. Values
 * are stored as invariant-culture text, so they parse the same under any locale.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.manager
{
    public interface IUserProfileManager : IModelManager<UserProfile>
    {
        IList<UserProfile> GetUserListByArm(Arm arm);
        void LoadUserSettings(UserProfile user);
        void SaveUserSettings(UserProfile user);
        bool IsHasRole(UserProfile user, UserRoleTitle role);
    }

    /// <summary>
    /// The users of a workstation and their own settings.
    /// </summary>
    public class UserProfileManager : OrmModelManager<UserProfile>, IUserProfileManager
    {
        public override System.Type getModelClass()
        {
            return typeof(UserProfile);
        }

        public IList<UserProfile> GetUserListByArm(Arm arm)
        {
            return Read(session => session.QueryOver<UserProfile>().Where(u => u.Arm == arm).OrderBy(u => u.Login).Asc.List());
        }

        public void LoadUserSettings(UserProfile user)
        {
            user.UserSettings = new UserSettings();
            // user.Arm must be set, since its Id is part of the key of the settings rows.
            foreach (Setting s in SettingStore.Load(user.Arm.Id, user.Id))
            {
                // Only ItemCountOnPage and GridFontSize are read; other names are ignored, and a
                // missing one leaves the UserSettings default.
                if (s.Name == "ItemCountOnPage")
                {
                    // For example "25" gives 25 rows per page; a stored text that is not an
                    // integer makes int.Parse throw.
                    user.UserSettings.ItemCountOnPage = int.Parse(s.Value, CultureInfo.InvariantCulture);
                }
                else if (s.Name == "GridFontSize")
                {
                    user.UserSettings.GridFontSize = float.Parse(s.Value, CultureInfo.InvariantCulture);
                }
            }
        }

        public void SaveUserSettings(UserProfile user)
        {
            // Both settings are written on every save, each updated in place when a row of that
            // name exists.
            SettingStore.Save(user.Arm.Id, user.Id, new Dictionary<string, string>
            {
                { "ItemCountOnPage", user.UserSettings.ItemCountOnPage.ToString(CultureInfo.InvariantCulture) },
                { "GridFontSize", user.UserSettings.GridFontSize.ToString(CultureInfo.InvariantCulture) }
            });
        }

        public bool IsHasRole(UserProfile user, UserRoleTitle role)
        {
            // Role holds the enum's integer value; a null user has no role.
            return user != null && user.Role == (int)role;
        }
    }
}
