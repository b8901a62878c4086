using System;
using System.Collections.Generic;
using System.Linq;

namespace MasterModbus.Application
{
    /// <summary>
    /// Makes a "Base N" name that is not in use, with the lowest N from the start index on.
    /// </summary>
    internal sealed class GetIndexedNameService
    {
        public string GetWithStartIndex(int startIndex, IEnumerable<string> names, string baseName)
        {
            var used = new HashSet<string>(names, StringComparer.CurrentCulture);

            return Enumerable.Range(startIndex, int.MaxValue - startIndex).Select(index => $"{baseName} {index}")
                .First(name => !used.Contains(name));
        }
    }
}
