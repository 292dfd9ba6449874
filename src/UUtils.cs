/*
 * Helpers for a contact-book app: string tests and tokenizing, Windows registry lookups for
 * autostart, browser, Skype and Outlook, launching URLs and Skype calls, pixel-accurate text
 * measuring, drawing highlighted spans, quoted and CSV splitting, phone-number formatting, and
 * conversion of database values. The phone helpers form one chain: NumbersOnly reduces text to
 * digits, GetPhoneFormat picks the local or long-distance format from Settings.Default by digit
 * count, and FormatPhoneNo and GetSearchStringParams walk that format from the right, treating
 * each '0' as a digit slot. The tag helpers share the <h> and </h> constants, so positions found
 * in tagged text line up with the text GetCleanText returns. The class keeps no state of its own.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using EZContactBook.Properties;

using SKYPE4COMLib;
using VCLClasses;


namespace EZContactBook
{
  /// <summary>
  /// Has no fields, so instance methods behave the same on any instance.
  /// </summary>
  public class UUtils
  {
    const string MsgLF = "\r\n";
    /// <summary>
    /// Marks the start of a highlighted span in text passed to DrawTaggedString; GetCharacterRanges
    /// and GetCleanText both depend on these exact spellings.
    /// </summary>
    const string startTag = "<h>";
    const string endTag = "</h>";
    /// <summary>
    /// Per-user Run key; Windows starts each program named by a value here at logon.
    /// </summary>
    const string RUN_LOCATION = @"Software\Microsoft\Windows\CurrentVersion\Run";

    public static bool NotEmpty(string aStr)
    {
      return !Empty(aStr);
    }

    public static bool Empty(string aStr)
    {
      // Only null and "" count as empty; a string of spaces is not empty.
      if (String.IsNullOrEmpty((aStr)))
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Opens the key read-only; a missing key or value yields false, and the path match is a
    /// case-sensitive substring test, so a stored value with quotes or extra arguments still
    /// matches.
    /// </summary>
    public static bool IsAutoStartEnabled(string keyName, string assemblyLocation)
    {
      RegistryKey rk = Registry.CurrentUser.OpenSubKey(RUN_LOCATION);
      if (rk == null)
        return false;
      string path = (string)rk.GetValue(keyName);
      rk.Close();
      if (path == null)
        return false;
      return (path.IndexOf(assemblyLocation) > -1);
    }

    /// <summary>
    /// Set Application auto start
    /// </summary>
    public static void SetAutoStart(string keyName, string assemblyLocation)
    {
      // CreateSubKey opens the key writable, creating it if absent; SetValue replaces any existing
      // value of the same name.
      RegistryKey rk = Registry.CurrentUser.CreateSubKey(RUN_LOCATION);
      rk.SetValue(keyName, assemblyLocation);
      rk.Close();
    }

    /// <summary>
    /// UnSet Application not auto start
    /// </summary>
    public static void UnSetAutoStart(string keyName)
    {
      RegistryKey rk = Registry.CurrentUser.CreateSubKey(RUN_LOCATION);
      // RegistryKey.DeleteValue(string) throws ArgumentException when no value of that name
      // exists.
      rk.DeleteValue(keyName);
      rk.Close();
    }

    /// <summary>
    /// Finds the delimiter case-insensitively, returns the text before it, puts the matched
    /// delimiter (in the source's casing) into aFoundString and leaves the rest in aVarString.
    /// Example: "a,b,c" with "," returns "a", leaves "b,c". With no delimiter, the remaining text
    /// is discarded and "" is returned.
    /// </summary>
    public static string CutStrToken(ref string aVarString, ref string aFoundString, string aDelimiter)
    {
      int p = aVarString.ToUpper().IndexOf(aDelimiter.ToUpper());
      string str;
      if (p > -1)
      {
        str = aVarString.Substring(0, p);
        aFoundString = aVarString.Substring(p, aDelimiter.Length);
        aVarString = aVarString.Substring(p + aDelimiter.Length, aVarString.Length - p - aDelimiter.Length);
        return str;
      }
      else
      {
        aVarString = String.Empty;
        return aVarString;
      }
    }

    /// <summary>
    /// Returns the trimmed ToString of the value, or "" for null or when ToString throws.
    /// </summary>
    public static string GetStrValue(object Value)
    {
      if (Value == null)
      {
        return "";
      }
      else
      {
        try
        {
          return Value.ToString().Trim();
        }
        catch (Exception ex)
        {
          return "";
        }
      }
    }

    public void OpenURL(string url)
    {
      string exeName = "";
      using (RegistryKey regKey = Registry.ClassesRoot)
      {
        // The default value of .htm names the registered file type; its lowercased text picks the
        // browser by substring.
        RegistryKey shellKey = regKey.OpenSubKey(".htm");
        
        if (shellKey != null)
        {
          exeName = shellKey.GetValue("").ToString();
        }
        exeName = exeName.ToLower();
      }

      if (exeName.Length > 0)
      {
        // "firefox" maps to firefox.exe and "netsc" to netscp.exe; any other or missing type falls
        // back to iexplore, and the URL is passed as the only argument.
        if (exeName.IndexOf("firefox") > -1)
        {
          exeName = exeName = "firefox.exe";
        }
        else if (exeName.IndexOf("netsc") > -1)
        {
          exeName = "netscp.exe";
        }
        else
        {
          exeName = "iexplore";
        }
      }
      else
        exeName = "iexplore";

      var proc = new System.Diagnostics.Process();

      proc.EnableRaisingEvents = false;
      proc.StartInfo.FileName = exeName;
      proc.StartInfo.Arguments = url;
      proc.Start();
    }

    public static void StartProcessSafely(string url)
    {
      try
      {
        // Process.Start with a URL or document hands it to the shell to open.
        Process.Start(url);
      }
      catch (System.ComponentModel.Win32Exception ex)
      {
        // Only this one error code gets a single retry after a one-second pause; a Win32Exception
        // with any other code ends here with no message.
        if (ex.ErrorCode == -2147467259)
        {
          System.Threading.Thread.Sleep(1000);
          try
          {
            Process.Start(url);
          }
          catch
          {
            // ex is still the first exception, so this test is always true here and a failed retry
            // shows the first error's message.
            if (ex.ErrorCode == -2147467259)
            {
              MessageBox.Show(ex.Message);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }

    }

    /// <summary>
    /// Keeps only ASCII digits and letters, plus a '+' when it is the first character. Example: "+1
    /// (555)-abc" gives "+1555abc".
    /// </summary>
    private string StripPunctuation(string aStr)
    {
      int l_chr;

      var result = "";

      for (int I = 0; I < aStr.Length; I++)
      {
        l_chr = aStr[I];
        if (((l_chr >= 0x30 && l_chr <= 0x39) || (I == 0 && l_chr == '+') 
            || ((l_chr >= 0x41 && l_chr <= 0x5A) || (l_chr >= 0x61 && l_chr <= 0x7A)))) 
        {
          result = result + aStr[I];
        }
      }
      return result;
    }

    public static void CallSkype(string APhoneNo)
    {
      DialogResult dr;
      if (!IsSkypeInstalled())
      {
        // The default button is No, so pressing Enter cancels the call.
        dr = MessageBox.Show("Skype doesn't seem to be installed on this computer." 
          + Environment.NewLine + "Are you sure you want to try Skype call?", "Confirm", 
          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        if (dr != System.Windows.Forms.DialogResult.Yes)
        {
          return;
        }
      }
      string l = NumbersOnly(APhoneNo);
      var settings = Settings.Default;
      // A number with as many digits as the local format is treated as local and gets the
      // configured country code; any other length is assumed to already include one. Example:
      // local format "000-0000", input "555-1234" becomes "+" + local_country_code + "5551234".
      bool m = (l.Length == NumbersOnly(settings.phone_format_local).Length);
      if (m)
      {
        l = "+" + settings.local_country_code + l;
      }
      else
      {
        l = "+" + l;
      }

      try
      {
        var skype = new SkypeClass();
        var count = 0;

        if (!skype.Client.IsRunning)
        {
          try
          {
            Cursor.Current = Cursors.WaitCursor;
            skype.Client.Start(false, true);
            //This loop checks that Skype has finished loading and is available before placing the call
            for (; !skype.Client.IsRunning && count < 10; count++)
            {
              Thread.Sleep(1000);
            }
          }
          finally
          {
            Cursor.Current = Cursors.Default;
          }
        }
        if (!skype.Client.IsRunning)
        {
          MessageBox.Show("Skype failed to start within 10 seconds. Call can not be completed.");
          return;
        }
        Conversion convert = skype.Convert;
        // Sets the conversion language so the English status names "OFFLINE" and "ONLINE" below
        // are understood.
        convert.Language = "en";
        if (skype.CurrentUserStatus == convert.TextToUserStatus("OFFLINE"))
          skype.ChangeUserStatus(convert.TextToUserStatus("ONLINE"));
        // An offline user is switched online first because the call is placed through the
        // signed-in client.
        skype.PlaceCall(l, null, null, null);
      }
      catch(Exception ex)
      {
        MessageBox.Show("Skype call failed, error details : " + ex.Message, "Call Failed",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    public static void ClearObjects(TStringList AList)
    {
      // Removes entries from the front until Count reaches zero, then calls Clear.
      while (AList.Count > 0)
      {
        AList.Delete(0);
      }
      AList.Clear();
    }

    public static bool IsSkypeInstalled()
    {
      var rez = false;
      const string KeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
      // Scans every uninstall entry; a DisplayName that, lowercased, contains "skype™" or equals
      // "skype" counts as installed, and the scan stops at the first hit.
      using (RegistryKey sk = Registry.LocalMachine.OpenSubKey(KeyName))
      {
        foreach (string skName in sk.GetSubKeyNames())
        {
          using (RegistryKey key = sk.OpenSubKey(skName))
          {
            var display_name_value = key.GetValue("DisplayName");
            if (display_name_value != null)
            {
              var product_name = display_name_value.ToString().ToLower();         
              if (product_name.IndexOf("skype™") > -1 || product_name == "skype")
              {
                rez = true;
                break;
              }
            }
          }
        }
      }
      return rez;
    }

    public bool IsOutlookInstalled()
    {
      var rez = false;
      const string KeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths";
      using (RegistryKey sk = Registry.LocalMachine.OpenSubKey(KeyName))
      {
        // Checks App Paths subkey names, lowercased, for one containing "outlook.exe"; stops at
        // the first match.
        foreach (string skName in sk.GetSubKeyNames())
        {          
          var product_name = skName.ToLower();
          if (product_name.IndexOf(@"outlook.exe") > -1)
          {
            rez = true;
            break;
          }
        }
      }
      return rez;
    }

    /// <summary>
    /// Measure the horizontal pixels required to write the specified text string.
    /// </summary>
    /// <param name="graphics">Graphics to measure.</param>
    /// <param name="text">String to be measured.</param>
    /// <param name="font">Font to be used for measuring.</param>
    /// <returns>Horizontal measure in pixels.</returns>
    public static SizeF MeasureDisplayString(Graphics graphics, String text, Font font)
    {

      // MeasureString pads its result, so the text is drawn into a one-pixel-high strip to find
      // where the glyphs really end.
      Bitmap sizeMap = new Bitmap(32, 1, graphics);
      SizeF size = graphics.MeasureString(text, font);
      Graphics flagGraphics = Graphics.FromImage(sizeMap);

      int width = (int)size.Width;
      if (flagGraphics != null)
      {
        flagGraphics.Clear(Color.White);
        // Draws the text plus a "|" so its right edge falls near column 31 of the 32-pixel strip;
        // the y offset puts the strip's single row through the middle of the glyphs.
        flagGraphics.DrawString(text + "|", font, Brushes.Black, 32 - width, 0 - font.Height / 2);
        // Scans right to left, taking one pixel off the width per column up to and including the
        // first pixel whose red is 0. Example: a measured width of 50 and a first such pixel at
        // column 28 gives 50 - 4 = 46. If none is found the width drops by 32. The height is
        // MeasureString's.
        for (int i = 31; i >= 0; i--)
        {
          width--;
          if (sizeMap.GetPixel(i, 0).R == 0)
            break;
        }
        flagGraphics.Dispose();
      }
      sizeMap.Dispose();
      return new SizeF(width, size.Height);
    }

    /// <summary>
    /// Measure the horizontal pixels required to write the specified text string.
    /// </summary>
    /// <param name="graphics">Graphics to measure.</param>
    /// <param name="text">String to be measured.</param>
    /// <param name="font">Font to be used for measuring.</param>
    /// <returns>Horizontal measure in pixels.</returns>
    public int MeasureDisplayStringWidth(Graphics graphics, String text, Font font)
    {
      // Drops the fractional part of the measured width.
      return (int)MeasureDisplayString(graphics, text, font).Width;
    }

    /// <summary>
    /// Convert a number (row or column index) to an excel style column.
    /// </summary>
    /// <param name="aNum">Number to be converted.</param>
    /// <returns>Converted string.</returns>
    public string NumberToExcelColumn(int aNum)
    {
      int num, num1, num2;
      String ch = "";

      num = aNum;
      while (num > 0)
      {
        num1 = num % 26;
        if (num1 == 0)
        {
          num1 = 26;
        }
        num = (num - num1) / 26;
        num2 = num1 + 0x40;
        ch = (char)num2 + ch;
      }
      return ch;
    }

    #region Draw tagged string

    /// <summary>
    /// Draw string with tagged part.
    /// </summary>
    /// <param name="g">Graphics used to draw.</param>
    /// <param name="AText">String to be drawn, contains tags.</param>
    /// <param name="font">Font fo draw.</param>
    /// <param name="brush">Brush to draw.</param>
    /// <param name="layoutRect">RectangleF to draw.</param>
    /// <param name="stringFormat">StringFormat to draw.</param>
    public void DrawTaggedString(Graphics g, string AText, Font font, Brush brush, RectangleF layoutRect,
      StringFormat stringFormat, bool SelectedColor)
    {
      // GDI+ measures at most 32 character ranges per call, so the ranges are handled in batches
      // of 32, each filled in turn before the clean text is drawn over it. With no tags the loop
      // still runs once, drawing the text without highlights.
      List<CharacterRange> ranges = GetCharacterRanges(AText); int next = 0;
      int count = ranges.Count; do
      {
        // Example: 40 ranges give a batch of 32 from index 0, then a batch of 8 from index 32.
        int nMax = Math.Min(count, 32); List<CharacterRange> sub = ranges.GetRange(next, nMax);
        int subCount = sub.Count; string s = GetCleanText(AText);
        stringFormat.SetMeasurableCharacterRanges(sub.ToArray()); Region[] stringRegions =
        g.MeasureCharacterRanges(s, font, layoutRect, stringFormat);
        for (int i = 0; i < subCount; i++)
        {
          RectangleF mLayoutRect = stringRegions[i].GetBounds(g);
          // DarkOrange marks a selected item and yellow an unselected one.
          if (SelectedColor)
            g.FillRectangle(Brushes.DarkOrange, Rectangle.Round(mLayoutRect));
          else
            g.FillRectangle(Brushes.Yellow, Rectangle.Round(mLayoutRect));
        }
        g.DrawString(s, font, brush, layoutRect, stringFormat); next += nMax; count -= nMax;
      } while (count > 0);
    }

    // Get cleaned text without tags.
    private string GetCleanText(string text)
    {
      // Removes every <h> and </h>; null stays null.
      if (text == null)
        return null; if (text == string.Empty)
        return string.Empty; string tmp = text.Replace(startTag, String.Empty);
      tmp = tmp.Replace(endTag, String.Empty); return tmp;
    }

    // Get character ranges from the text with tags.
    private static List<CharacterRange> GetCharacterRanges(string text)
    {
      int next = 0;
      List<CharacterRange> list = new List<CharacterRange>(); int sub = 0;
      while (next < text.Length)
      {
        // Each range is moved left by the lengths of all tags before it, so it indexes the clean
        // text. Trace for "ab<h>cd</h>e<h>f</h>": the first span gives (2, 2) = "cd"; sub becomes
        // 7, the second tag at 12 gives (5, 1) = "f" in "abcdef". Each <h> must be closed by a
        // </h> before the next <h>.
        next = text.IndexOf(startTag, next); if (next < 0)
          break; int last = text.IndexOf(endTag, next);
        int start = next - sub; int count = last - sub - startTag.Length - start;
        list.Add(new CharacterRange(start, count)); next = last + startTag.Length;
        sub += (startTag.Length + endTag.Length);
      }
      return list;
    }

    #endregion

    #region Split quoted string

    public static string[] SplitQuoted(string text, string delimiters)
    {
      if (text == null)
      {
        throw new ArgumentNullException("text", "text is null.");
      }
      if ((delimiters == null) || (delimiters.Length < 1))
      {
        delimiters = " \t";
      }
      ArrayList argv = new ArrayList();
      // The first alternative captures a double-quoted token without its quotes in group 1; the
      // second takes a run of characters not among the delimiters. The delimiters are placed raw
      // inside a character class, with space and tab as the default.
      string pattern = "\"([^\"\\\\]*[\\\\.[^\"\\\\]*]*)\"|([^" + delimiters + "]+)";
      foreach (Match match in Regex.Matches(text, pattern))
      {
        string group_quoted = match.Groups[1].Value;
        string group_unquoted = match.Groups[2].Value;
        // A non-empty unquoted group wins; otherwise the quoted group is added, so "" in the text
        // yields an empty token. Example: a "b c" d gives ["a", "b c", "d"].
        if ((group_unquoted != null) && (group_unquoted.Length > 0))
        {
          argv.Add(group_unquoted);
        }
        else
        {
          argv.Add(group_quoted);
        }
      }
      return (string[])argv.ToArray(typeof(string));
    }

    public string[] GetStringParts(string inputString)
    {
      var contents = new List<string>();
      var currentContent = new StringBuilder();
      var inQuotes = false;
      // Splits on commas outside double quotes, dropping the quote characters and trimming each
      // part. Example: x, "y, z" ,w gives ["x", "y, z", "w"]. Empty input gives one empty part,
      // and a trailing comma adds an empty last part.
      for (var i = 0; i < inputString.Length; i++)
      {
        char c = inputString[i];
        if (inQuotes)
        {
          if (c == '"')
          {
            //end of quotes, don't add the quote character.
            inQuotes = false;
          }
          else
          {
            //add the char 
            currentContent.Append(c);
          }
        }
        else
        {
          if (c == ',')
          {
            //string part is finished. 
            contents.Add(currentContent.ToString().Trim());
            currentContent.Length = 0;
          }
          else if (c == '"')
          {
            //enter quotes
            inQuotes = true;
          }
          else
          {
            currentContent.Append(c);
          }
        }
      }
      //add the last string part
      contents.Add(currentContent.ToString().Trim());

      return contents.ToArray();
    }

    public string[] ConvertToStringArray(System.Array values)
    {
      // Reads only row 1 of a two-dimensional array whose indexes start at 1 in both dimensions;
      // null cells become "".
      var theArray = new string[values.GetLength(1)];
      for (int i = 1; i <= values.GetLength(1); i++)
      {
        if (values.GetValue(1, i) == null)
        {
          theArray[i - 1] = "";
        }
        else
        {
          theArray[i - 1] = values.GetValue(1, i).ToString();
        }
      }
      return theArray;
    }
    #endregion

    public static string EscapeCsvString(string str)
    {
      var rez = str;
      // Quoting is decided before quotes are doubled. Example: He said "hi" becomes "He said
      // ""hi""" with outer quotes added.
      bool mustQuote = (rez.Contains(",") || rez.Contains("\"") || rez.Contains("\r") || rez.Contains("\n"));
      if (rez.Contains("\""))
        rez = rez.Replace("\"", "\"\"");
      if (mustQuote)
        rez = "\"" + rez + "\"";
      return rez;
    }

    public static bool DoesColumnExistInRow(DataRow row, string columnName)
    {
      var rez = false;
      DataTableReader dt=null;

      try
      {
        // Field names are read only after a successful Read, so a table with no rows always gives
        // false. Names are compared ignoring case.
        dt = row.Table.CreateDataReader();
        if (dt.HasRows)
        {
          dt.Read();
          for (int i = 0; i < dt.FieldCount; i++)
          {
            var cur = dt.GetName(i).ToLower();
            if (cur.Equals(columnName.ToLower()))
            {
              rez = true;
              break;
            }
          }
        }
      }
      finally
      {
        if (dt != null)
          dt.Dispose();
      }
      return rez;
    }

    /// <summary>
    /// Strip non digit chars from the string
    /// </summary>
    /// <param name="InStr">string to extract digits from</param>
    /// <returns>digits only string</returns>
    public static String NumbersOnly(string InStr)
    {
      string l_res = "";
      if (String.IsNullOrEmpty(InStr)) return l_res;
      for (int l_i = 0; l_i < InStr.Length; l_i++)
      {
        // IsNumber receives one character at a time, so only the digits 0 to 9 are kept.
        if (IsNumber(InStr[l_i].ToString()))
        {
          l_res = l_res + InStr[l_i];
        }
      }
      return l_res;
    }

    /// <summary>
    /// Strip non digit chars from the string if we are in auto formatting mode
    /// </summary>
    /// <param name="InStr">string to extract digits from</param>
    /// <returns>digits only string</returns>
    public static String NumbersOnlyConditional(string InStr)
    {
      // With auto-formatting off the text is returned unchanged, digits and punctuation alike.
      if (Settings.Default.phone_auto_formatting)
      {
        return NumbersOnly(InStr);
      }
      else
      {
        return InStr;
      }
    }

    /// <summary>
    /// Check if argument is a  digit
    /// </summary>
    /// <param name="AChar">arg to check</param>
    /// <returns>true if its a digit</returns>
    public static bool IsNumber(string AChar)
    {
      // A substring test, so "" and runs such as "345" also return true.
      if ("0123456789".IndexOf(AChar) > -1)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    public static string FormatPhoneNo(string APhoneNo)
    {
      string l;
      string fmt;
      if (Settings.Default.phone_auto_formatting)
      {
        // The digit count of the number must equal the digit count of the chosen format, or the
        // digits are returned unformatted; with no matching format the format has no digits and
        // the test fails.
        l = NumbersOnly(APhoneNo);
        fmt = GetPhoneFormat(l);

        //strip the formatting and get the unformatted string
        string unFormatted = NumbersOnly(fmt);

        string m = "";
        string l_zChr;
        int l_n;

        l_zChr = '0'.ToString();
        l_n = l.Length;

        //the telephone numbers' length doesn't matach - no formatting
        if (l_n == 0 || l_n != unFormatted.Length) return l;

        // Walks the format from the right, filling each '0' with the next digit from the right and
        // copying every other character. Example: format "(000) 000-0000" and "555.123.4567" give
        // "(555) 123-4567".
        for (int l_i = fmt.Length - 1; l_i > -1; l_i--)
        {
          if ((fmt[l_i].ToString().CompareTo(l_zChr) == 0) && (l_n > 0))
          {
            m = l[l_n - 1] + m;
            l_n = l_n - 1;
          }
          else
          {
            m = fmt[l_i] + m;
          }
        }
        // Other digits in the format count toward the length but take no digit, so digits left
        // over go in front, followed by a space.
        if (l_n > 0)
        {
          m = l.Substring(0, l_n) + " " + m;
        }
        return m;
      }
      else
      {
        return APhoneNo;
      }

    }

    public static string GetPhoneFormat(string APhoneNo)
    {
      //Find if format of local number or of long distance number
      var settings = Settings.Default;
      string l;
      Int16 l_n;

      l = NumbersOnly(APhoneNo);
      l_n = (Int16)l.Length;

      // The local format is checked first, so it wins when both formats have the same digit count;
      // no match gives "".
      if (l_n == NumbersOnly(settings.phone_format_local).Length)
      {
        return settings.phone_format_local;
      }
      else if (l_n == NumbersOnly(settings.phone_format_long_distance).Length)
      {
        return settings.phone_format_long_distance;
      }
      return "";
    }

    /// <summary>
    /// Checks if a field name stands for a Phone field /Practical const's/
    /// </summary>
    /// <param name="aFieldName">Field name to be checked</param>
    /// <returns>true if field name stands for a phone field</returns>
    public bool IsFieldPhoneNo(string aFieldName)
    {
      // Case-sensitive, and a match at position 0 does not count: "homephone" is a phone field,
      // "phone" is not.
      return (aFieldName.IndexOf("phone") > 0
            || aFieldName.IndexOf("cell") > 0
            || aFieldName.IndexOf("fax") > 0
            || aFieldName.IndexOf("toll") > 0);
    }

    public static bool IsArrayEmpty(string[] AArray)
    {
      var rez = true;
      // True for an empty array or one holding only null or empty strings.
      foreach (string s in AArray)
      {
        if (s != null && !String.IsNullOrEmpty(s))
        {
          rez = false;
          break;
        }
      }
      return rez;
    }

    /// <summary>
    /// Find the search string inside the results string.
    /// </summary>
    /// <param name="AInputStr">String to serch in.</param>
    /// <param name="ASearchStr">String to search.</param>
    /// <param name="AStartPos">Start pos of the search</param>
    /// <param name="AStrSearchLength">Length of the string found.</param>
    public void GetSearchStringParams(string AInputStr, string ASearchStr, ref int AStartPos, ref int AStrSearchLength)
    {

      bool result;
      string l_FmtStrRaw, l_DgtStrRaw;
      string l_zChr;
      int l_StrLen, l_MsgLen, l_DgtNoLen, l_L_pos, l_i, l_k, l_FmtIdx;

      l_DgtStrRaw = "";
      // Maps a match in the digits of a formatted number back to a span of the formatted text. A
      // missing format, empty search or no match returns -1 and 0.
      l_FmtStrRaw = GetPhoneFormat(AInputStr);
      result = (!String.IsNullOrEmpty(l_FmtStrRaw) && ASearchStr.Length > 0);
      if (result)
      {
        l_DgtStrRaw = NumbersOnly(AInputStr);

        AStartPos = l_DgtStrRaw.ToUpper().IndexOf(ASearchStr.ToUpper());
        result = AStartPos > -1;
      }
      if (!result)
      {
        AStartPos = -1;
        AStrSearchLength = 0;
        return;
      }

      // fill the format with spaces up to the lenght of input string
      string l_FmtStr = l_FmtStrRaw;
      // Padding on the left lines the format up with the input from the right, since both are
      // walked backwards from the end.
      while (AInputStr.Length > l_FmtStr.Length)
      {
        l_FmtStr = " " + l_FmtStr;
      }

      l_zChr = '0'.ToString();

      // calculate the distance of the needle from the end of the haystack
      l_StrLen = l_DgtStrRaw.Length;
      l_MsgLen = l_StrLen - AStartPos - ASearchStr.Length;
      l_L_pos = -1;
      l_i = 0;
      // Steps back from the end past the format slots holding the digits after the match; l_i ends
      // as the count of characters after the last matched digit.
      while (l_MsgLen > l_L_pos)
      {
        l_k = l_FmtStr.Length - 1 - l_i;
        if (l_FmtStr[l_k].ToString().CompareTo(l_zChr) == 0) l_L_pos++;
        if (l_MsgLen > l_L_pos) l_i++;
      }

      // count the searched characters in the format skipping the spaces and calculate end pos
      l_DgtNoLen = 0;
      l_StrLen = 0;
      // Counts characters backwards until the searched digits are covered, punctuation included.
      // Example: "(555) 123-4567" with "1234" gives l_i = 3, l_StrLen = 5, start 14 - 3 - 5 = 6,
      // so "123-4".
      while (ASearchStr.Length > l_DgtNoLen)
      {
        l_FmtIdx = l_FmtStr.Length - 1 - l_StrLen - l_i;
        if (l_FmtStr[l_FmtIdx].ToString().CompareTo(l_zChr) == 0) l_DgtNoLen++;
        l_StrLen++;
      }

      // result
      AStartPos = AInputStr.Length - l_i - l_StrLen;
      AStrSearchLength = l_StrLen;
    }

    public static bool GetBoolValue(object value)
    {
      // null converts to byte 0 and gives false; a value outside 0 to 255 throws OverflowException
      // from Convert.ToByte.
      if (value == DBNull.Value || Convert.ToByte(value) == 0)
      {
        return false;
      }
      else
      {
        return Convert.ToBoolean(value);
      }
    }

    public static int GetIntValue(object value)
    {
      // DBNull gives 0; null also gives 0 through Convert.ToInt32.
      if (value == DBNull.Value)
      {
        return 0;
      }
      else
      {
        return Convert.ToInt32(value);
      }
    }

    public static DateTime GetDateTimeValue(object value)
    {
      // DateTime.MinValue stands for no date, matching TraStringToDateTime.
      if (value == DBNull.Value)
      {
        return DateTime.MinValue;
      }
      else
      {
        return Convert.ToDateTime(value);
      }
    }

    public static DateTime TraStringToDateTime(string ADateTimeStr)
    {
      var parsedDateTime = DateTime.MinValue;

      if (UUtils.NotEmpty(ADateTimeStr))
      {
        // Parses with the current culture; empty or unparsable text gives DateTime.MinValue.
        var DateTimeSuccess = DateTime.TryParse(ADateTimeStr, out parsedDateTime);
        if (DateTimeSuccess)        
          return parsedDateTime;
      }
      return DateTime.MinValue;
    }

    /// <summary>
    /// Cut tail from string
    /// </summary>
    /// <param name="AStr">String to cut from</param>
    /// <param name="ALength">Lenght to stay after cut</param>
    /// <returns>Cut string</returns>
    public static string TruncateStr(string AStr, int ALength)
    {
      if (String.IsNullOrEmpty(AStr))
        return "";
      else
      {
        // ALength must not be negative, or Substring throws.
        if (AStr.Length > ALength)
        {
          return AStr.Substring(0, ALength);
        }
        else
        {
          return AStr;
        }
      }
    }

    /// <summary>
    /// Calculate days from ADate2 to the day and month of ADate1 in the year of ADate2
    /// </summary>
    /// <param name="ADate1">Date 1</param>
    /// <param name="ADate2">Date 2</param>
    /// <returns>Days between the two dates in one year, negative when Date 1 comes first</returns>
    public int GetDaysBetween(DateTime ADate1, DateTime ADate2)
    {
      // Moves ADate1 into ADate2's year and subtracts day-of-year numbers. Example: 10 March 1990
      // and 1 March 2024 give 70 - 61 = 9. A 29 February moves to 28 February in a non-leap year.
      int rez = ADate1.AddYears(ADate2.Year - ADate1.Year).DayOfYear - ADate2.DayOfYear;
      return rez;
    }

    public static string GetHumanReadableBirthDate(DateTime dt)
    {
      string rez = GetMonthName(dt.Month, false) + " " + dt.Day.ToString();
      // Year 1, the year of DateTime.MinValue, means the year is unknown and is left out. Example:
      // "March 10, 1990", or "March 10" without a year.
      if (dt.Year > DateTime.MinValue.Year)
        rez += ", " + dt.Year.ToString();
      return rez;
    }

    public string JoinWithSeparator(List<string> AList, string ASeparator)
    {
      string rez = String.Empty;
      // Puts the separator only between items; an empty list gives "".
      for (int i = 0; i <= AList.Count - 1; i++)
      {
        if (i == AList.Count - 1)
          rez += AList[i];
        else
          rez += AList[i] + ASeparator;
      }
      return rez;
    }

    /// <summary>
    /// Get MonthName
    /// </summary>
    /// <param name="month">To get from</param>
    /// <param name="abbrev">To be abreviated</param>
    /// <returns>the month name</returns>
    public static string GetMonthName(int month, bool abbrev)
    {
      // Month must be 1 to 12 or the DateTime constructor throws; the name comes from the current
      // culture.
      DateTime dt = new DateTime(1900, month, 1);
      if (abbrev)
        return dt.ToString("MMM");
      return dt.ToString("MMMM");
    }
  }
}
