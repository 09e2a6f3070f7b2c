using System;
using System.Linq;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.security
{
    /// <summary>
    /// Logs a user in to the workstation, while its identity file has not expired.
    /// </summary>
    public class Authenticator
    {
        public delegate void IcodBeforeExpiredEventHandler(object sender, AuthenticatorEventArgs e);
        public delegate void IcodExpiredFullEventHandler(object sender, EventArgs e);

        /// <summary>How many days before the expiry date the warning starts.</summary>
        public const int DaysBeforeExpiredWarning = 10;

        private static readonly Authenticator instance = new Authenticator();

        public static Authenticator Instance
        {
            get { return instance; }
        }

        public event IcodBeforeExpiredEventHandler IcodBeforeExpired;
        public event IcodExpiredFullEventHandler IcodExpiredFull;

        /// <summary>
        /// Makes the user the current one. The first login of a workstation with no users creates
        /// its administrator; later ones must match a stored user. An expired identity file
        /// refuses every login; one that expires within a few days warns with the days left.
        /// </summary>
        public void Authenticate(string login, string password, Arm arm, bool createFirstUser)
        {
            if (arm == null || arm.ArmIcod == null || arm.ArmIcod.IcodInfo == null)
            {
                throw new AppLoginException("error_current_armundefined");
            }
            int daysLeft = (arm.ArmIcod.IcodInfo.keyExpiration.Date - DateTime.Today).Days;
            if (daysLeft < 0)
            {
                if (IcodExpiredFull != null)
                {
                    IcodExpiredFull(this, EventArgs.Empty);
                }
                throw new AppLoginException("error_login_icod_expired");
            }
            if (string.IsNullOrEmpty(login))
            {
                throw new AppLoginException("error_login_isempty");
            }
            UserProfileManager manager = new UserProfileManager();
            UserProfile user;
            if (createFirstUser && manager.GetUserListByArm(arm).Count == 0)
            {
                user = new UserProfile { Arm = arm, Login = login, Password = password, Role = (int)UserRoleTitle.Administrator };
                manager.createModel(user);
            }
            else
            {
                user = manager.GetUserListByArm(arm).FirstOrDefault(u => u.Login == login);
                if (user == null || user.Password != password)
                {
                    throw new AppLoginException("error_login_incorrect");
                }
            }
            GlobalContextService.SetCurrentUser(user);
            if (daysLeft <= DaysBeforeExpiredWarning && IcodBeforeExpired != null)
            {
                IcodBeforeExpired(this, new AuthenticatorEventArgs(daysLeft));
            }
        }
    }
}

namespace JalvaTor.Framework.events
{
    /// <summary>
    /// The days left before the identity file expires.
    /// </summary>
    public class AuthenticatorEventArgs : EventArgs
    {
        public AuthenticatorEventArgs(int days)
        {
            Days = days;
        }

        public int Days { get; private set; }
    }
}
