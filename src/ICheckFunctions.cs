/*
 * Wraps host checks: pinging an IP address, whether a directory exists, and whether a file exists
 * in a directory.
 */
using System.IO;
using System.Net;

namespace AxUnit.Runner.Core
{
  public interface ICheckFunctions
  {
    bool PingIp(IPAddress ip);

    bool DirectoryExists(DirectoryInfo di);

    bool FileInDirectoryExists(DirectoryInfo di, string filename);
  }
}
