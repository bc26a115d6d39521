using Microsoft.Win32;

namespace ixderia
{
    class RegisterTool
    {       
    
        /// <summary>
        /// Returns null when the key SOFTWARE\foldername does not exist under the current user.
        /// </summary>
        public string RegReadUsera(string foldername,string keyName)
        {
            string fullPath = $@"SOFTWARE\{foldername}";
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(fullPath);
            return regKey == null ? null : regKey.GetValue(keyName).ToString();
        }

        /// <summary>
        /// Returns an empty string when the key or the value is missing. A value that is not a
        /// string throws InvalidCastException.
        /// </summary>
        public string RegReadUser(string foldername, string keyName)
        {
            string value = "";
            string strKey;
            string fullPath = $@"SOFTWARE\{foldername}";
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(fullPath);
            if (regKey == null) 
                return value;
            if (regKey != null)
            {

                strKey = (string)(regKey.GetValue(keyName));
                if (strKey != null)
                    value = strKey;
                else
                    value = "";

            }
            return value;
        }

        /// <summary>
        /// Removes the key SOFTWARE\foldername itself. Returns false on any failure, such as the
        /// key being missing or having subkeys.
        /// </summary>
        public bool RegDeleteUser(string foldername, string keyName)
        {
            bool success = false;
            string fullPath = $@"SOFTWARE\{foldername}";
            try
            {
                Registry.CurrentUser.DeleteSubKey(fullPath);
                success = true;
            }
            catch (System.Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Reads the default value of foldername under HKLM in the 64-bit view. The path is used as
        /// given, with no SOFTWARE prefix. Returns an empty string when the key is missing.
        /// </summary>
        public string RegReadLocal(string foldername,string keyName)
        {
            string value = "";
            using (var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (var regKey = localKey.OpenSubKey(foldername))
                {
                    if (regKey != null)
                    {
                        value = (string)regKey.GetValue("");
                      
                    }
                }
            }

            return value;
        }


        /// <summary>
        /// Creates SOFTWARE\foldername under the current user if absent, then writes keyvalue as a
        /// string value.
        /// </summary>
        public void WriteUserReg(string foldername, string keyName, string keyvalue)
        {
            // Callers write both "ixderia" and "ixderia\\": one key, which Mono's registry only
            // sees without the trailing separator.
            string fullPath = $@"SOFTWARE\{foldername}".TrimEnd('\\');
            
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey($@"{fullPath}");
            if (regKey != null)
            {
                regKey.SetValue(keyName, keyvalue);
            }
        }

    }
}
