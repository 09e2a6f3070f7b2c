/*
 * Fills in default values for an arm's named settings and exposes the current arm's settings as
 * static typed properties. InitDefaultArmSettings and ResetRange follow the same order: load the
 * arm's settings through the ArmManager singleton, change entries by key, save, then make the arm
 * current in GlobalContextService. Every static property reads or writes the arm that
 * GlobalContextService currently holds, so these properties act on whichever arm one of these
 * methods or other code last made current. The property setters here do not call SaveArmSettings.
 */
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;

namespace JalvaTor.Grain.util.helper
{
    public static class ArmSettingsHelper
    {
        /// <summary>
        /// Each check reads a key and writes to it only when the getter returns the empty, zero or
        /// false form, or true for ReferBlankNr. The methods work on arm.ArmSettings, not on the
        /// armSettings extension target.
        /// </summary>
        public static void InitDefaultArmSettings(this JalvaTor.Framework.settings.ArmSettings armSettings, Arm arm)
        {
            IArmManager armManager = ArmManager.Instance;
            // Loading comes first so the checks below see the stored values, not whatever the arm
            // object held before.
            armManager.LoadArmSettings(arm);
            if(string.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo")))
            {
                arm.ArmSettings.SetString("BelmevelInfo", string.Empty); 
            }
            if(string.IsNullOrEmpty(arm.ArmSettings.GetString("Expert")))
            {
                arm.ArmSettings.SetString("Expert", string.Empty); 
            }
            // Both reference number bounds are checked on their own, so a stored start of 0 and an
            // end of 500 leaves the end at 500.
            if(0 == arm.ArmSettings.GetInt("ReferenceNrStart"))
            {
                arm.ArmSettings.SetInt("ReferenceNrStart", 0); 
            }
            if(0 == arm.ArmSettings.GetInt("ReferenceNrEnd"))
            {
                arm.ArmSettings.SetInt("ReferenceNrEnd", 0); 
            }
            if(string.IsNullOrEmpty(arm.ArmSettings.GetString("ArchiveFilePath")))
            {
                arm.ArmSettings.SetString("ArchiveFilePath",string.Empty);
            }
            if(false == arm.ArmSettings.GetBool("CreateArchWhenStart"))
            {
                arm.ArmSettings.SetBool("CreateArchWhenStart",false);
            }
            if(false == arm.ArmSettings.GetBool("CreateArchWhenFinished"))
            {
                arm.ArmSettings.SetBool("CreateArchWhenFinished",false);
            }
            // Unlike the other boolean keys, this branch runs when the value is true and writes
            // true back.
            if( true == arm.ArmSettings.GetBool("ReferBlankNr"))
            {
                arm.ArmSettings.SetBool("ReferBlankNr",true);
            }
            if( 0 == arm.ArmSettings.GetInt("LastBlankNr"))
            {
                arm.ArmSettings.SetInt("LastBlankNr",0);
            }
            // This is the only check here that writes a value other than the one it tested: a
            // stored 0 becomes 10, while a stored 12 stays 12.
            if (0 == arm.ArmSettings.GetInt("Grafa12FontSize"))
            {
                arm.ArmSettings.SetInt("Grafa12FontSize", 10);
            }

            // Saving happens before the arm becomes current, so the arm handed to
            // GlobalContextService already has its defaults stored.
            armManager.SaveArmSettings(arm);
            // The static properties below read this arm from now on, until another arm is made
            // current.
            GlobalContextService.SetCurrentArm(arm);
        }

        #region BelmevelInfo
        /// <summary>
        /// Each property calls GlobalContextService.GetCurrentArm on every get and set, so a value
        /// read before switching arms can differ from one read after.
        /// </summary>
        public static string BelmevelInfo
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetString("BelmevelInfo"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetString("BelmevelInfo", value); }
        }
        #endregion BelmevelInfo

        #region Expert
        public static string Expert
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetString("Expert"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetString("Expert",value); }
        }
        #endregion Expert

        #region ReferenceNrStart
        public static int ReferenceNrStart
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrStart"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetInt("ReferenceNrStart",value); }
        }
        #endregion ReferenceNrStart

        #region ReferenceNrEnd
        public static int ReferenceNrEnd
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrEnd"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetInt("ReferenceNrEnd",value); }
        }
        #endregion ReferenceNrEnd

        #region CreateArchWhenStart
        public static bool CreateArchWhenStart
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("CreateArchWhenStart"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetBool("CreateArchWhenStart",value); }
        }
        #endregion CreateArchWhenStart
        
        #region CreateArchWhenFinished
        public static bool CreateArchWhenFinished
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("CreateArchWhenFinished"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetBool("CreateArchWhenFinished",value); }
        }
        #endregion CreateArchWhenFinished

        #region ReferBlankNr
        public static bool ReferBlankNr
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetBool("ReferBlankNr"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetBool("ReferBlankNr",value); }
        }
        #endregion ReferBlankNr

        #region ArchiveFilePath
        public static string ArchiveFilePath
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetString("ArchiveFilePath"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetString("ArchiveFilePath",value); }
        }
        #endregion ArchiveFilePath

        #region RangeModifyYear
        /// <summary>
        /// InitDefaultArmSettings and ResetRange set no value for this key, and the same holds for
        /// BelmevelCity and DeclaratorCity below.
        /// </summary>
        public static int RangeModifyYear
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("RangeModifyYear"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetInt("RangeModifyYear",value); }
        }
        #endregion RangeModifyYear

        /// <summary>
        /// Uses the same load, change, save and make-current order as InitDefaultArmSettings, but
        /// sets both reference bounds to 0 whatever they held.
        /// </summary>
        public static void ResetRange(this JalvaTor.Framework.settings.ArmSettings armSettings, Arm arm)
        {
            IArmManager armManager = ArmManager.Instance;
            armManager.LoadArmSettings(arm);
            // Both bounds are reset together, so a range stored as 100 to 200 ends up as 0 to 0
            // after this save.
            arm.ArmSettings.SetInt("ReferenceNrStart", 0);
            arm.ArmSettings.SetInt("ReferenceNrEnd", 0);
            armManager.SaveArmSettings(arm);
            GlobalContextService.SetCurrentArm(arm);
        }

        #region Grafa12FontSize
        /// <summary>
        /// Only this integer property has a non-zero default written by InitDefaultArmSettings: 10
        /// in place of a stored 0.
        /// </summary>
        public static int Grafa12FontSize
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetInt("Grafa12FontSize"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetInt("Grafa12FontSize",value); }
        }
        #endregion Grafa12FontSize

		#region BelmevelCity
        /// <summary>
        /// Strings set through this property and DeclaratorCity go into the current arm's settings
        /// object.
        /// </summary>
        public static string BelmevelCity
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetString("BelmevelCity"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetString("BelmevelCity",value); }
        }
        #endregion BelmevelCity		
		
		#region DeclaratorCity
        public static string DeclaratorCity
        {
            get {return GlobalContextService.GetCurrentArm().ArmSettings.GetString("DeclaratorCity"); }
            set {GlobalContextService.GetCurrentArm().ArmSettings.SetString("DeclaratorCity",value); }
        }
        #endregion DeclaratorCity
    }
}
