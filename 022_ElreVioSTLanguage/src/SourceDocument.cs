/*
 * Pairs a program's source text with its file name as an immutable value that has value equality,
 * deconstruction, and implicit conversions to and from a (code, name) tuple.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage
{
    public struct SourceDocument
    {
        /// <summary>
        /// code of the source program
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// name of source file
        /// </summary>
        public string File { get; }

        public SourceDocument(string sourceCode, string fileName)
        {
            Code = sourceCode;
            File = fileName;
        }

        public override bool Equals(object obj)
        {
            // Two documents are equal only when both the code and the file name match, using
            // ordinal string equality.
            return obj is SourceDocument document &&
                   Code == document.Code &&
                   File == document.File;
        }

        public override int GetHashCode()
        {
            int hashCode = -1741839486;
            // Both strings feed the hash, matching Equals, so equal documents always hash alike;
            // the default comparer also handles null strings.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Code);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(File);
            return hashCode;
        }

        public void Deconstruct(out string document, out string sourceFile)
        {
            document = Code;
            sourceFile = File;
        }

        /// <summary>
        /// The tuple order is code first, then file name, which is the same as the constructor and
        /// Deconstruct.
        /// </summary>
        public static implicit operator (string, string)(SourceDocument value)
        {
            return (value.Code, value.File);
        }

        public static implicit operator SourceDocument((string document, string name) value)
        {
            return new SourceDocument(value.document, value.name);
        }
    }
}
