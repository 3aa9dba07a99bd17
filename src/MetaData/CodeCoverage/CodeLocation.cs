using System.IO;

namespace AxUnit.Runner.Core.MetaData.CodeCoverage
{
    /// <summary>
    /// Describes a source location of a symbol in a file.
    /// </summary>
    public class CodeLocation
    {
        public string SourceName { get; }

        public int StartLine { get; }

        public int EndLine { get; }

        public int StartColumn { get; }

        public int EndColumn { get; }

        /// <summary>
        /// Ctor for <see cref="CodeLocation"/>.
        /// </summary>
        /// <param name="filename">Filename of the symbol.</param>
        /// <param name="startLineIndex">Starting line in the file.</param>
        /// <param name="endLineIndex">End line in the file.</param>
        /// <param name="startColumnIndex">Column in which the symbol begins at startLine.</param>
        /// <param name="endColumnIndex">Column in which the symbol ends at endLine.</param>
        public CodeLocation(
            string filename,
            int startLineIndex,
            int endLineIndex,
            int startColumnIndex = 0,
            int endColumnIndex = 0)
        {
            SourceName  = filename;
            StartLine   = startLineIndex;
            EndLine     = endLineIndex;
            StartColumn = startColumnIndex;
            EndColumn    = endColumnIndex;           
        }

        /// <summary>
        /// Files are compared by file name only, so "a/x.st" and "b/x.st" count as equal when their
        /// ranges match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is CodeLocation location))
                return false;

            if (StartLine != location.StartLine)
                return false;

            if (EndLine != location.EndLine)
                return false;

            if (StartColumn != location.StartColumn)
                return false;

            if (EndColumn != location.EndColumn)
                return false;

            // File name comparison is case-sensitive.
            var own = Path.GetFileName(SourceName);
            var other = Path.GetFileName(location.SourceName);

            if (own != other)
                return false;

            return true;
        }

        /// <summary>
        /// The hash is taken from the file name alone, to match how Equals compares files.
        /// </summary>
        public override int GetHashCode()
        {
            return Path.GetFileName(SourceName).GetHashCode();
        }
    }
}
