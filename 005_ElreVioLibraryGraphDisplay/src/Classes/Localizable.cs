/*
 * Lets attribute text come from the resource table: each attribute takes a resource key and passes
 * the string looked up for it to its base display-name or description attribute.
 */
using System.Resources;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Classes
{
    internal sealed class LocalizableDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        #region Fields

        private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

        #endregion

        #region Constructors

        /// <summary>
        /// The key is resolved under the current UI culture when the attribute is built, and a key
        /// with no resource entry gives null text.
        /// </summary>
        public LocalizableDisplayNameAttribute(string key)
            : base(rm.GetString(key))
        {
        }
        #endregion
    }

    internal sealed class LocalizableDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        #region Fields

        private static readonly ResourceManager rm = new ResourceManager(typeof(Resources));

        #endregion
        
        #region Constructors

        public LocalizableDescriptionAttribute(string key)
            : base(rm.GetString(key))
        {
        }
        #endregion
    }
}
