using Microsoft.Win32;

namespace Bingrounder
{
    /// <summary>
    /// Reads and writes the values stored under HKEY_CURRENT_USER\Software\&lt;name&gt;.
    /// </summary>
    public class RegistryHelper
    {
        private RegistryKey _key;

        public RegistryHelper(string name)
        {
            // The key is created on first use, so a first run reads empty values instead of failing.
            this._key = Registry.CurrentUser.CreateSubKey(@"Software\" + name);
        }

        /// <summary>
        /// Gets the stored value, or an empty string where none is stored, since every caller calls
        /// ToString on it.
        /// </summary>
        public object this[string valueName]
        {
            get
            {
                return this._key.GetValue(valueName, string.Empty);
            }
            set
            {
                this._key.SetValue(valueName, value);
            }
        }
    }
}
