/*
 * Content is written by name, through a callback that is handed the output stream to fill.
 */
using System.IO;

namespace AxUnit.Runner.Core.Writer
{
  public delegate void WriteContentCallback(Stream outputStream);
  public delegate void WriteContent(string contentName, WriteContentCallback writeCallback);
}
