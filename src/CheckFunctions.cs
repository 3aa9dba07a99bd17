/*
 * Answers simple checks: whether an IP address replies to one ping, whether a directory exists,
 * and whether that directory directly holds a file with a given name.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace AxUnit.Runner.Core
{
   internal class CheckFunctions : ICheckFunctions
   {
      public bool PingIp(IPAddress ip)
      {
         using var ping = new Ping();
         var pingresult = ping.Send(ip);
        
         if (pingresult.Status != IPStatus.Success)
         {
            return false;
         }

         return true;
      }

      public bool DirectoryExists(DirectoryInfo di)
      {
         return di.Exists;
      }

      public bool FileInDirectoryExists(DirectoryInfo di, string filename)
      {
         // Matches names ordinally and case-sensitively, among top-level files only.
         return di.GetFiles().Any(f => f.Name.Equals(filename));
      }
   }
}
