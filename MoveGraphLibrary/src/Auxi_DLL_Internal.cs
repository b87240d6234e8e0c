using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Helpers the library uses internally.
    /// </summary>
    public static class Auxi_DLL_Internal
    {
        /// <summary>
        /// Registry sub-key under HKEY_CURRENT_USER for the running executable, ending with a
        /// backslash ("Software\" + executable name without extension + "\"), so a form's key
        /// name can be appended directly.
        /// </summary>
        public static string PathDefinedByExecutable()
        {
            return "Software\\" + ExecutableName() + "\\";
        }

        private static string ExecutableName()
        {
            // Under Mono the process is mono itself, so the entry assembly names the program.
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                return entry.GetName().Name;
            }
            try
            {
                string name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
            catch (Exception)
            {
            }
            return typeof(Auxi_DLL_Internal).Assembly.GetName().Name;
        }
    }
}
