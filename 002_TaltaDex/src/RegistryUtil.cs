using Microsoft.Win32;

namespace TaltaDex
{
    public class RegistryUtil
    {
        /// <summary>
        /// Moves a subkey with its values and subkeys to a new name under the same parent, in place
        /// of any subkey already under that name. A missing old subkey, or the same name, changes
        /// nothing.
        /// </summary>
        public static void RenameSubKey(RegistryKey parent, string oldName, string newName)
        {
            if (oldName == newName)
                return;
            using (RegistryKey source = parent.OpenSubKey(oldName, false))
            {
                if (source == null)
                    return;
                parent.DeleteSubKeyTree(newName, false);
                using (RegistryKey target = parent.CreateSubKey(newName))
                    copyKey(source, target);
            }
            parent.DeleteSubKeyTree(oldName);
        }

        private static void copyKey(RegistryKey source, RegistryKey target)
        {
            foreach (string name in source.GetValueNames())
                target.SetValue(name, source.GetValue(name), source.GetValueKind(name));
            foreach (string name in source.GetSubKeyNames())
                using (RegistryKey from = source.OpenSubKey(name, false))
                using (RegistryKey to = target.CreateSubKey(name))
                    copyKey(from, to);
        }
    }
}
