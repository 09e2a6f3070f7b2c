/*
 * Drives the login, settings and user forms of a workstation against the shared database fixture.
 * Current builds an Arm for chamber 7, number 3, whose identity record expires a chosen number of
 * days from today. It points that Arm's archive path at a per-test temp folder and makes it
 * current with no user. Admin stores an administrator and makes it current. Form helpers fill
 * controls by name and click through Ui.Run, which returns dialog texts. A successful login leaves
 * main windows open, so CloseMainWindows disposes and counts them, and Dispose restores the
 * fixture's Arm, clears the user, resets culture and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.Forms;
using JalvaTor.Grain.Forms.admin;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>
    /// Each test has a workstation of its own (chamber 7, number 3) with its identity file.
    /// </summary>
    [Collection("db")]
    public class LoginTests : IDisposable
    {
        private readonly Database db;
        /// <summary>
        /// Dispose restores both CurrentCulture and CurrentUICulture from this one captured value.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        /// <summary>
        /// A fresh Guid gives each test instance its own folder, so one test never sees another's
        /// archive files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "grain-archive-" + Guid.NewGuid().ToString("N"));

        public LoginTests(Database db)
        {
            this.db = db;
            Ui.Init();
            Directory.CreateDirectory(dir);
        }

        private Arm Current(int daysLeft)
        {
            // The expiry is daysLeft from today: -1 gives an expired record, 5 a near-expiry
            // warning, and 100 a login with no dialogs at all.
            Arm arm = db.NewArm(7, 3);
            arm.ArmIcod = new ArmIcod { Arm = arm, Icod = new byte[1], Created = DateTime.Now,
                IcodInfo = new IcodInfo { belmevelNr = 7, armNr = 3, keyExpiration = DateTime.Today.AddDays(daysLeft) } };
            db.Execute(session => session.Save(arm.ArmIcod));
            arm.ArmSettings.SetString("ArchiveFilePath", dir);
            ArmManager.Instance.SaveArmSettings(arm);
            GlobalContextService.SetCurrentArm(arm);
            // No user is current, which is the state before anyone logs in.
            GlobalContextService.SetCurrentUser(null);
            return arm;
        }

        private static UserProfile Admin(Arm arm)
        {
            UserProfile admin = new UserProfile { Arm = arm, Login = "admin", Password = "secret", Role = (int)UserRoleTitle.Administrator };
            new UserProfileManager().createModel(admin);
            GlobalContextService.SetCurrentUser(admin);
            return admin;
        }

        /// <summary>
        /// Taking [0] from an empty result throws IndexOutOfRangeException, so a wrong control name
        /// fails the test here.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static IList<UserProfile> Users(Arm arm) => new UserProfileManager().GetUserListByArm(arm);

        private static string Rm(string key) => GlobalContextService.GetGlobalResourseManager().GetString(key);

        /// <summary>
        /// isHaveUsers goes straight to the form. With false, the first login creates the
        /// administrator from the typed login and password, as the first test shows.
        /// </summary>
        private static List<string> LogIn(bool isHaveUsers, string login, string password)
        {
            using (FrmLogin form = new FrmLogin(isHaveUsers))
            {
                form.Show();
                Find<ComboBox>(form, "cbLogin").Text = login;
                Find<MaskedTextBox>(form, "tbPassword").Text = password;
                // The form is disposed on return, after Ui.Run has collected the texts of the
                // dialogs the click raised.
                return Ui.Run(() => Find<Button>(form, "btnLogin").PerformClick());
            }
        }

        // Disposed, not closed: closing runs Application.Exit.
        private static int CloseMainWindows()
        {
            // ToList copies the windows first, because disposing a form removes it from
            // Application.OpenForms while that collection would still be enumerated.
            List<FrmMainForm> windows = Application.OpenForms.OfType<FrmMainForm>().ToList();
            windows.ForEach(w => w.Dispose());
            return windows.Count;
        }

        [Fact]
        public void FirstLoginCreatesTheAdministratorAndOpensTheMainWindow()
        {
            Arm arm = Current(100);
            Assert.Empty(LogIn(false, "admin", "secret"));
            Assert.Equal(1, CloseMainWindows());
            UserProfile admin = Assert.Single(Users(arm));
            // One composite string checks login, password and role name in a single assertion.
            Assert.Equal("admin/secret/Administrator", admin.Login + "/" + admin.Password + "/" + (UserRoleTitle)admin.Role);
            Assert.Equal(admin.Id, GlobalContextService.GetCurrentUser().Id);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Admin(Current(100));
            // Assert.Single also proves the wrong password raised exactly one dialog.
            Assert.Contains(Rm("error_login_incorrect"), Assert.Single(LogIn(true, "admin", "wrong")));
            Assert.Equal(0, CloseMainWindows());
            // the list holds the workstation's users, so the right password lets one in
            Assert.Empty(LogIn(true, "admin", "secret"));
            Assert.Equal(1, CloseMainWindows());
        }

        [Fact]
        public void ExpiredIcodRefusesTheLogin()
        {
            Arm arm = Current(-1);
            List<string> texts = LogIn(false, "admin", "secret");
            // An expired record gives both the expiry warning and the refusal; no main window
            // opens and no user is created.
            Assert.Contains(texts, t => t.Contains(Rm("warning_icod_expired_contactadmin")));
            Assert.Contains(texts, t => t.Contains(Rm("error_login_icod_expired")));
            Assert.Equal(0, CloseMainWindows());
            Assert.Empty(Users(arm));
        }

        [Fact]
        public void NearExpiryWarnsWithTheDaysLeft()
        {
            Current(5);
            // The warning resource is a format string, and filling it with the 5 days left must
            // match the shown text.
            Assert.Contains(LogIn(false, "admin", "secret"), t => t.Contains(string.Format(Rm("warning_icod_will_expire_fewdays"), 5)));
            Assert.Equal(1, CloseMainWindows());
        }

        private static List<string> SaveSettings(string start, string end)
        {
            using (FrmSettings form = new FrmSettings())
            {
                form.Show();
                Find<TextBox>(form, "tbExpert").Text = "Иванов И. И.";
                Find<MaskedTextBox>(form, "tbReferenceStart").Text = start;
                Find<MaskedTextBox>(form, "tbReferenceEnds").Text = end;
                Find<CheckBox>(form, "cbCreateArchWhenStart").Checked = true;
                Find<ComboBox>(form, "cbItemCount").SelectedItem = 100;
                return Ui.Run(() => Find<Button>(form, "btnSave").PerformClick());
            }
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            Admin(Current(100));
            // No dialogs means the save was accepted. A fresh form then reads all five values back
            // from storage.
            Assert.Empty(SaveSettings("000010", "000020"));
            using (FrmSettings form = new FrmSettings())
            {
                form.Show();
                Assert.Equal("Иванов И. И./000010/000020/True/100", Find<TextBox>(form, "tbExpert").Text + "/" +
                    Find<MaskedTextBox>(form, "tbReferenceStart").Text + "/" + Find<MaskedTextBox>(form, "tbReferenceEnds").Text + "/" +
                    Find<CheckBox>(form, "cbCreateArchWhenStart").Checked + "/" + Find<ComboBox>(form, "cbItemCount").SelectedItem);
            }
        }

        [Fact]
        public void PlainUserCannotPickTheArchiveFolder()
        {
            // The role is lowered on the object made current, not in storage, and the form then
            // disables the folder button.
            Admin(Current(100)).Role = (int)UserRoleTitle.User;
            using (FrmSettings form = new FrmSettings())
            {
                form.Show();
                Assert.False(Find<Button>(form, "btnChoosePath").Enabled);
            }
        }

        [Fact]
        public void ReferenceRangeWithStartAboveEndIsRefused()
        {
            Arm arm = Admin(Current(100)).Arm;
            Assert.Contains(Rm("error_wrong_referencenr_range"), Assert.Single(SaveSettings("000020", "000010")));
            // A new Arm with only the Id reloads stored settings; GetInt reading 0 shows the
            // refused end 000010 was not written.
            ArmManager.Instance.LoadArmSettings(arm = new Arm { Id = arm.Id });
            Assert.Equal(0, arm.ArmSettings.GetInt("ReferenceNrEnd"));
        }

        /// <summary>
        /// mode goes to FrmUser unchanged. Here 0 is used for a new profile and for the last edit,
        /// and 1 for the current user's own password change.
        /// </summary>
        private static List<string> EditUser(UserProfile user, uint mode, string login, string password, string repeat)
        {
            using (FrmUser form = new FrmUser(user, mode))
            {
                form.Show();
                Find<TextBox>(form, "tbLogin").Text = login;
                Find<MaskedTextBox>(form, "tbPassword1").Text = password;
                Find<MaskedTextBox>(form, "tbPassword2").Text = repeat;
                return Ui.Run(() => Find<Button>(form, "btnOk").PerformClick());
            }
        }

        [Fact]
        public void UserIsCreatedThenChangesThePassword()
        {
            Arm arm = Admin(Current(100)).Arm;
            Assert.Contains(Rm("error_password_incorrect"), Assert.Single(EditUser(new UserProfile { Arm = arm }, 0, "ivanov", "one", "two")));
            Assert.Empty(EditUser(new UserProfile { Arm = arm }, 0, "ivanov", "one", "one"));
            UserProfile user = Users(arm).Single(u => u.Login == "ivanov");
            // The created user is stored with the typed password and the User role.
            Assert.Equal("one/User", user.Password + "/" + (UserRoleTitle)user.Role);

            GlobalContextService.SetCurrentUser(user);
            Assert.Empty(EditUser(user, 1, "ivanov", "two", "two"));
            Assert.Equal("two", Users(arm).Single(u => u.Login == "ivanov").Password);

            // with no current user the form says so on opening, and an edit is still saved
            GlobalContextService.SetCurrentUser(null);
            List<string> edit = null;
            // The outer Ui.Run collects the dialog raised when the form opens. The inner run,
            // around the OK click, gets none, and the password is still saved.
            Assert.Contains(Rm("error_current_userundefined"), Assert.Single(Ui.Run(() => edit = EditUser(user, 0, "ivanov", "three", "three"))));
            Assert.Empty(edit);
            Assert.Equal("three", Users(arm).Single(u => u.Login == "ivanov").Password);
        }

        [Fact]
        public void ArchiveIsWrittenAtLoginUnderTypeChamberAndArmNumbers()
        {
            // With CreateArchWhenStart on, login writes a zip named from chamber 7 in three digits
            // and number 3 in two. The zip holds only the database file given by SetAliasLdb.
            Current(100).ArmSettings.SetBool("CreateArchWhenStart", true);
            GlobalContextService.SetAliasLdb(db.FilePath);
            Assert.Empty(LogIn(false, "admin", "secret"));
            CloseMainWindows();
            string archive = Path.Combine(dir, "GRAIN_007_03.zip");
            Assert.Equal(archive, Assert.Single(Directory.GetFiles(dir)));
            using (ZipFile zip = ZipFile.Read(archive))
            {
                Assert.Equal(Path.GetFileName(db.FilePath), Assert.Single(zip.Entries).FileName);
            }
        }

        public void Dispose()
        {
            CloseMainWindows();
            // Puts back the fixture's own workstation, which other test classes in the collection
            // rely on.
            GlobalContextService.SetCurrentArm(db.Arm);
            GlobalContextService.SetCurrentUser(null);
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
            Directory.Delete(dir, true);
        }
    }
}
