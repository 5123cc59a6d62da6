/*
 * Builds full paths to two helper executables expected beside the running application, in its
 * AppDomain base directory.
 */
using System;
using System.IO;

namespace Braletor.Goujianwu.Core.Folders
{
    public class ProgramFolder
    {
        public static ProgramFolder Default { get; } = new ProgramFolder();

        public string Upgrade
        {
            get
            {
                // The path is rebuilt on each get and the file is not checked; with a base
                // directory of C:\App\ this gives C:\App\GoujianwuUpgrade.exe.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GoujianwuUpgrade.exe");
            }
        }

        public string RegisterKeySetter
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterKeySetter.exe");
            }
        }
    }
}
