// Stand-in for the controller that runs the test program: it holds the controller's variables by name,
// and one cycle of the test program writes the outcome read from a plain text file into them
// (one variable a line, "name=value", or "name=v1 v2 ..." for an array).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxUnit.Runner.Core;
using AxUnit.Runner.Core.Runner;

namespace Controller
{
    public class SimulatedController : IExecutingEngine, IValueAccess, IValueReader, IValueWriter
    {
        private readonly Dictionary<string, long[]> outcome;
        private readonly Dictionary<string, long[]> variables = new Dictionary<string, long[]>();

        public SimulatedController(string outcomeFile)
        {
            outcome = File.ReadLines(outcomeFile)
                .Where(line => line.Contains('='))
                .Select(line => line.Split('=', 2))
                .ToDictionary(v => v[0].Trim(), v => v[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray());
        }

        public IValueReader Reader => this;
        public IValueWriter Writer => this;

        public IValueAccess InitRunner() => this;

        public void BeforeTestExecution() { }
        public void AfterTestExcecution() { }
        public void Dispose() { }

        public void AfterEachCycle()
        {
            foreach (var variable in outcome)
                variables[variable.Key] = variable.Value;
        }

        public void WriteUInt8(string name, byte value) => variables[name] = new long[] { value };

        public bool ReadBool(string name) => Read<bool>(name);
        public byte ReadUInt8(string name) => Read<byte>(name);
        public ushort ReadUInt16(string name) => Read<ushort>(name);
        public short ReadInt16(string name) => Read<short>(name);

        public T[] ReadArray<T>(string name, int length)
            => Get(name).Concat(Enumerable.Repeat(0L, length)).Take(length).Select(To<T>).ToArray();

        public (string name, T value)[] ReadBunch<T>(IEnumerable<string> names)
            => names.Select(name => (name, Read<T>(name))).ToArray();

        private T Read<T>(string name) => To<T>(Get(name)[0]);

        private long[] Get(string name)
        {
            if (!variables.TryGetValue(name, out var value))
                throw new ExpectedException($"The controller holds no variable {name}", ErrorCodes.InvalidVariableAccess);
            return value;
        }

        private static T To<T>(long value) => (T)Convert.ChangeType(value, typeof(T));
    }
}
