using System;
using System.Security.Cryptography;
using System.Text;

namespace Zalnetor.Upgrader.Common
{
    /// <summary>A stable code of this computer: a hash of what the framework tells of it.</summary>
    public static class ZalnetorMachineCode
    {
        public static readonly string MachineCode = Compute();

        private static string Compute()
        {
            string info = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.VersionString
                + "|" + Environment.Is64BitOperatingSystem + "|" + Environment.SystemDirectory;
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(info))).Replace("-", "");
        }
    }
}
