/*
 * Maps one USER_PROFILE row: a login bound to a workstation, with a password, a role number and
 * settings kept only in memory. Authenticator looks users up by workstation and login.
 */
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// A user of a workstation.
    /// </summary>
    [Class(Table = "USER_PROFILE", NameType = typeof(UserProfile), Lazy = false)]
    public class UserProfile : AbstractModel
    {
        /// <summary>
        /// Carries no mapping attribute, so it is not stored. It starts with the UserSettings
        /// defaults (50 items per page, font size 8) whenever the object is created.
        /// </summary>
        private UserSettings userSettings = new UserSettings();

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), NotNull = true)]
        public virtual Arm Arm { get; set; }

        /// <summary>
        /// Authenticator compares this with ==, so a login must match exactly, including letter
        /// case.
        /// </summary>
        [Property(0, Column = "LOGIN", Length = 100)]
        public virtual string Login { get; set; }

        [Property(0, Column = "PASSWORD", Length = 100)]
        public virtual string Password { get; set; }

        /// <summary>A UserRoleTitle.</summary>
        [Property(0, Column = "ROLE")]
        public virtual int Role { get; set; }

        public virtual UserSettings UserSettings { get => userSettings; set => userSettings = value; }

        public override string getDescription()
        {
            return Login;
        }
    }
}
