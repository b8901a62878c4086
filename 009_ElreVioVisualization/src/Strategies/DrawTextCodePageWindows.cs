/*
 * Checks whether text can be encoded in a fixed Windows code page, ignoring characters listed as
 * special symbols.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElreVio.Visualization.Strategies {
  internal sealed class DrawTextCodePageWindows : IDrawTextStrategy {
    private readonly int _codePage;

    public DrawTextCodePageWindows(int codePage) {
      _codePage = codePage;
    }

    public bool CanDrawText(string text, IDictionary<char, int> specSymbols) {
      // Exception fallbacks make an unencodable character throw instead of being replaced.
      var encoding = Encoding.GetEncoding(_codePage, new EncoderExceptionFallback(), new DecoderExceptionFallback());
      try {
        // Special symbols are skipped because they are not required to exist in the code page.
        var chars = specSymbols != null ? text.Where(ch => !specSymbols.ContainsKey(ch)).ToArray() : text.ToCharArray();
        encoding.GetBytes(chars); // если код не преобразован - тогда метод выбросит исключение
      }
      catch (EncoderFallbackException) {
        return false;
      }
      catch (ArgumentNullException) {
        // A null text with non-null specSymbols makes Where throw ArgumentNullException, which is
        // reported as false.
        return false;
      }
      return true;
    }
  }
}
