/*
 * Resolves localized strings by alias from two embedded resource sets, the framework assembly's
 * and this assembly's, in the culture fixed at construction. The constructor builds both managers,
 * and GetString tries the framework set first, then this one, and falls back to the alias itself.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace JalvaTor.Grain.util
{
    /// <summary>
    /// Класс для работы с многоязычными ресурсами
    /// </summary>
    public class GlobalResourceManager : Framework.util.IGlobalResourceManager
    {
        private ResourceManager _currentResourseManager;
        private ResourceManager _frmwrkResourseManager;
        /// <summary>
        /// This initializer is always replaced, since the only constructor assigns _culture from
        /// its argument.
        /// </summary>
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        public GlobalResourceManager(CultureInfo culture)
        {
            _culture = culture;
            InitManager();
        }

        private void InitManager()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            _currentResourseManager = new ResourceManager("JalvaTor.Grain.Properties.Resources", assembly);
            _currentResourseManager.IgnoreCase = true;
            // The framework assembly is located through a type it defines.
            assembly = System.Reflection.Assembly.GetAssembly(typeof(JalvaTor.Framework.util.DateUtil));
            _frmwrkResourseManager = new ResourceManager("JalvaTor.Framework.Properties.Resources", assembly);
            _frmwrkResourseManager.IgnoreCase = true;
        }

        public String GetString(String alias)
        {
            string s;
            try
            {
                // Framework resources win when both sets define the same alias; an exception here
                // returns the alias without trying the second set.
                s = _frmwrkResourseManager.GetString(alias, _culture);
                if (String.IsNullOrEmpty(s))
                {
                    s = _currentResourseManager.GetString(alias, _culture);
                    if (String.IsNullOrEmpty(s))
                    {
                        return alias;
                    }
                    
                }
            }
            catch (Exception)
            {
                return alias;
            }

            return s;
        }

        private String BeforeGetString(String alias)
        {
            return alias.Replace(".", "_");
        }

    }
}
