/*
 * Reads a value under a fixed per-user registry key through one shared instance, opening the
 * registry afresh on every property access.
 */
using Microsoft.Win32;

namespace Braletor.Goujianwu.Core.Config
{
    public class RegistryManager
    {
        public const string KeyName = @"Software\Braletor\Goujianwu";

        public static RegistryManager Manager { get; } = new RegistryManager();

        /// <summary>
        /// 安装路径，未注册时为 null
        /// </summary>
        public string Path
        {
            get
            {
                // OpenSubKey opens read-only and gives null for a missing key, so the
                // null-conditional call returns null instead of throwing; "as string" also gives
                // null for a non-string value.
                using (var key = Registry.CurrentUser.OpenSubKey(KeyName))
                {
                    return key?.GetValue("Path") as string;
                }
            }
        }
    }
}
