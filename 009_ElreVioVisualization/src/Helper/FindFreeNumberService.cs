/*
 * Finds a free number for a visualization name. Tree node names that read as the pattern, one
 * whitespace character and a number are collected, and their numbers are passed to GetFreeIndex to
 * get an unused one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ElreVio.Visualization.Domain;
using Owen.General;

namespace ElreVio.Visualization.Helper {
  /// <summary>
  /// Сервис ищет свободный номер имени визуализации
  /// </summary>
  public sealed class FindFreeNumberService {
    public uint FindByPattern(string pattern,IEnumerable<ITreeNodeDescription> treeNodeDescriptions) {
      // The substring after the pattern keeps the leading whitespace, which Convert.ToUInt32
      // accepts; for example, "Screen 3" with pattern "Screen" gives " 3", which parses as 3.
      var isntBusy = (treeNodeDescriptions.Where(item => IsMatch(item.Text, pattern)).Select(item => Convert.ToUInt32(item.Text.Substring(pattern.Length))))
        .GetFreeIndex(out uint number, uint.MaxValue, 1u);
      if (!isntBusy)
        throw new InvalidOperationException();
      return number;
    }

    private static bool IsMatch(string text, string visualizationItemName) {
      // The pattern is inserted as regex text, and the number part may contain only digits and
      // plus signs.
      return Regex.IsMatch(text, "^" + visualizationItemName + "\\s[\\d+]+$", RegexOptions.Compiled);
    }
  }
}
