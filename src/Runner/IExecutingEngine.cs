/*
 * Defines a disposable test engine whose InitRunner returns reader and writer access to variables
 * addressed by name, with hooks before and after test execution and after each cycle.
 */
using System;
using System.Collections.Generic;

namespace AxUnit.Runner.Core.Runner
{
  public interface IExecutingEngine : IDisposable
  {
    IValueAccess InitRunner();

    void BeforeTestExecution();
    void AfterTestExcecution();

    void AfterEachCycle();
  }

  public interface IValueAccess
  {
    IValueReader Reader { get; }
    IValueWriter Writer { get; }
  }

  public interface IValueReader
  {
    bool ReadBool(string name);
    byte ReadUInt8(string name);
    ushort ReadUInt16(string name);
    short ReadInt16(string name);
    /// <summary>
    /// The caller supplies the number of elements to read.
    /// </summary>
    T[] ReadArray<T>(string name, int length);

    (string name, T value)[] ReadBunch<T>(IEnumerable<string> names);
  }
  public interface IValueWriter
  {
    void WriteUInt8(string name, byte value);
  }


}
