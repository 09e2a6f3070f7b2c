/*
 * AppSettings reads AppType and Culture from App.config when Program is first used, and Main
 * builds on them: logging, the UI thread's cultures, the global resource manager, and the starter
 * form. The starter's SetCurrentArm event gives the chosen workstation its default settings. An
 * unhandled UI-thread exception is shown and logged instead of ending the program.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net.Config;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.Forms;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.messages;
using JalvaTor.Grain.util;
using JalvaTor.Grain.util.helper;

namespace JalvaTor.Grain
{
    /// <summary>
    /// The program's settings, read from App.config once at start.
    /// </summary>
    public class AppSettings
    {
        public AppSettings()
        {
            // If AppType is missing or names no CertificateType member, Enum.Parse throws. Because
            // this runs from Program's static field, the failure surfaces as a
            // TypeInitializationException.
            AppType = (CertificateType)Enum.Parse(typeof(CertificateType), ConfigurationManager.AppSettings["AppType"]);
            Culture = ConfigurationManager.AppSettings["Culture"];
        }

        public CertificateType AppType { get; private set; }

        public string Culture { get; private set; }
    }

    public static class Program
    {
        public static readonly AppSettings appSettings = new AppSettings();

        /// <summary>
        /// Runs the starter's checks in the configured language; the program ends when its last
        /// window closes.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Logging is configured first so the errors handled below can already be written to
            // the log.
            XmlConfigurator.Configure();
            CultureInfo culture = new CultureInfo(appSettings.Culture);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            GlobalContextService.SetGlobalResourseManager(new GlobalResourceManager(culture));
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why the starter is built only
            // after it.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) => ErrorMessage.ShowAndLog("error_system", e.Exception);
            Application.Idle += (sender, e) =>
            {
                // Hiding a form keeps the program alive only while another form stays visible; a
                // hidden starter with nothing else shown ends it.
                if (!Application.OpenForms.Cast<Form>().Any(f => f.Visible))
                {
                    Application.Exit();
                }
            };
            FrmStarter starter = new FrmStarter();
            starter.SetCurrentArm += OnSetCurrentArm;
            Application.Run(starter);
        }

        /// <summary>
        /// The starter's workstation gets its default settings and becomes the current one.
        /// </summary>
        private static void OnSetCurrentArm(object sender, ChooseEventArgs<Arm> e)
        {
            e.ChoosenModel.ArmSettings.InitDefaultArmSettings(e.ChoosenModel);
        }

        public static string GetArmVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static string GetApplicationName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }
    }
}
