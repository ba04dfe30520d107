using System;
using System.Linq;
using System.Security.Cryptography;

namespace ElleZa
{
  /// <summary>
  /// Builds the parser for the layout that GetType detects. Returns null when no layout matches, so
  /// callers must check the result.
  /// </summary>
  public class MRZFactory
  {
    public static MRZBase Create(string[] data)
    {
      var type = GetType(data);

      switch (type)
      {
        case MRZType.TD1:
          return new TD1(data);
        case MRZType.TD2:
          return new TD2(data);
        case MRZType.TD3:
          return new TD3(data);
        case MRZType.MRVA:
          return new MRVA(data);
        case MRZType.MRVB:
          return new MRVB(data);
      }

      return null;
    }

    public static MRZType GetType(string[] data)
    {
      int lines = data.Count();

      // Reads the first character before checking the line count. An empty array or an empty first
      // line gives '\0', which the checks below turn into None.
      char docType = (lines > 0 && data[0].Length > 0) ? data[0][0] : '\0';

      // Only exactly three lines of 30 count as TD1. A third line of any other length falls
      // through to the two-line checks.
      if (lines == 3 && data[0].Length == 30 && data[1].Length == 30 && data[2].Length == 30)
        return MRZType.TD1; // 3 lines of 30 characters - TD1 ID
      else if (lines < 2)
        return MRZType.None; // none MRZ line
      else if (data[0].Length == 36 && data[1].Length == 36)
      {
        // A leading 'V' is the only thing that separates a visa from the ID layout of the same
        // width.
        if (docType == 'V')
          return MRZType.MRVB; // 2 lines of 36 characters - Visa Type B (TD2-like)
        else
          return MRZType.TD2;  // 2 lines of 36 characters - TD2
      }
      else if (data[0].Length == 44 && data[1].Length == 44)
      {
        if (docType == 'V')
          return MRZType.MRVA; // 2 lines of 44 characters - Visa Type A (TD3-like)
        else
          return MRZType.TD3; // 2 lines of 44 characters - TD3
      }

      return MRZType.None;
    }
  }

  public class MRZInfo : MRZBase
  {
    /// <summary>
    /// Maps the first two characters, with '&lt;' removed and OCR symbols fixed, to the expected
    /// line width. An unknown prefix returns 0.
    /// </summary>
    public int GetDocTypeLineWidth(string text)
    {
      string docType = text.Substring(0, 2).Replace("<", string.Empty);
      docType = FixSymbols(docType, DocumentTypeMap, 1).ToUpper();

      if (docType.StartsWith("P"))
      {
        return 44; // TD3
      }
      else if (docType.StartsWith("I") || docType.StartsWith("A") || docType.StartsWith("C"))
      {
        return 30; // TD1
      }
      else if (docType.StartsWith("V"))
      {
        return 36; // TD2
      }

      return 0;
    }
  }
}
