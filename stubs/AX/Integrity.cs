// Stand-in for the app-package library's AX.Integrity namespace, which no registry serves.
using System.IO;
using System.Security.Cryptography;

namespace AX.Integrity
{
    public static class IntegrityCheck
    {
        public static byte[] CalculateChecksumAsByteArray(Stream content)
        {
            return SHA256.HashData(content);
        }
    }
}
