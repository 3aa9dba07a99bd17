/*
 * Abstracts a set of named resources that callers can list, check for, and parse through a
 * supplied stream function.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AxUnit.Runner.Core.FileReader
{
  public interface IResourceProvider
  {
    IEnumerable<string> EnumerateResources();
    RType ReadResource<RType>(string name, Func<Stream, RType> readFn);

    bool ContainsResource(string name);
  }
}
