/*
 * VB-style string helpers that use 1-based positions: instr returns the 1-based index, or 0 when
 * the text is not found, and mid takes a 1-based start. deHTML builds on these to pull error and
 * warning text out of HTML pages.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace QuasaNex.Forms.KiasForm
{
  public static class str
  {
    //есть ли строка в массиве - два и более параметра
    public static bool in_(params string[] pars)
    {
      // pars[0] is the value searched for, so at least one argument is required. in_("a","b","a")
      // is true; in_("a") is false.
      bool ret = false;
      string st = pars[0];
      bool first = true;

      foreach (string item in pars)
      {

        if (!first)
          if (st == item)
          {
            ret = true;
            break;
          }

        first = false;
      }

      return ret;
    }

    // безопасно получить строку
    public static string valid_string(object st)
    {
      if (st == null)
        return "";

      try
      {
        // A non-string value fails the cast and yields "", so valid_string(5) gives "".
        return (string)st;
      }
      catch
      {
        return "";
      }
    }

    // извлечение текста ошибок и предупреждений из html
    public static string html_to_text(string st)
    {
      // If the error pass extracts anything, its output no longer starts with the DOCTYPE line, so
      // the warning pass returns it unchanged. Warnings are therefore extracted only from pages
      // without the error marker.
      return deHTML(deHTML(st, "Ошибка"), "Предупреждение");
    }

    private static string deHTML(string st, string mark)
    {
      string ret;

      string current_ret;
      string wrk, w1, w2, w3;

      ret = "";
      current_ret = st;

      w3 = chr(10) + chr(13);

      w1 = "<b>" + mark + "</b>";
      w2 = "</p>" + "<ul>";

      // Only input that starts with the exact 15-character "<!DOCTYPE html>" and contains the bold
      // marker is processed; anything else is returned as given.
      if (mid(current_ret, 1, 15) != "<!DOCTYPE html>")
        return st;

      if (instr(current_ret, w1) == 0)
        return st;

      while (true)
      {
        // Each pass cuts past the marker, takes text up to "</p><ul>" and appends "mark: text"
        // plus the LF/CR pair. "<b>Ошибка</b> X</p><ul>" yields "Ошибка:  X".
        current_ret = mid(current_ret, instr(current_ret, w1) + len(w1), len(current_ret));

        // A marker with no terminator after it makes the whole result "", dropping any pieces
        // already collected.
        if (instr(current_ret, w2) == 0)
          return "";

        ret = ret + mark + ": " + mid(current_ret, 1, instr(current_ret, w2) - 1) + w3;
        current_ret = mid(current_ret, instr(current_ret, w2) + len(w2), len(current_ret));

        if (instr(current_ret, w1) <= 0)
          break;
      }

      return ret;
    }

    public static string not_zero(int? value)
    {
      if (value == null)
        return "";

      return value == 0 ? "" : value.ToString();
    }

    public static string not_one(int? value)
    {
      if (value == null)
        return "";

      return value <= 1 ? "" : value.ToString();
    }

    public static int len(string s)
    {
      return s == null ? 0 : s.Length;
    }

    //открыть html в браузере
    public static void open_ie(string url)
    {
      // Nothing is launched when ProgramFiles is unset or blank. If starting iexplore.exe throws,
      // the url is opened through the shell instead.
      string wf = System.Environment.GetEnvironmentVariable("ProgramFiles");

      if (clean(wf) != "")
      {
        try
        {
          System.Diagnostics.Process.Start(B2Utils.slash(wf) + "Internet Explorer\\iexplore.exe ", url);
        }
        catch
        {
          System.Diagnostics.Process.Start(url);
        }
      }
    }

    public static string clean(string dirty)
    {
      if (string.IsNullOrWhiteSpace(dirty))
        return "";
      else
        return dirty;
    }

    public static string lcase(string s)
    {
      return s == null ? "" : s.ToLower();
    }

    public static string ucase(string s)
    {
      // Unlike lcase, this expects a non-null string.
      return s.ToUpper();
    }

    public static string trim(string s)
    {
      return s == null ? "" : s.Trim();
    }

    public static string trim_all(string s)
    {
      if (s == null)
        return s;

      // A null input comes back as null rather than "". All LF and CR characters are removed
      // before the ends are trimmed.
      return trim(replace(replace(s, chr(10), ""), chr(13), ""));
    }

    public static string rtrim(string s)
    {
      // An empty char array makes TrimEnd remove white-space characters.
      return s == null ? "" : s.TrimEnd(new char[] { });
    }

    public static string ltrim(string s)
    {
      return s == null ? "" : s.TrimStart(new char[] { });
    }

    public static string mid(string s, int start, int len)
    {
      if (s == null)
        return "";

      // start must be at least 1. A range running past the end returns the rest:
      // mid("abcdef",3,10) is "cdef", mid("abcdef",2,3) is "bcd".
      if ((len + start - 1) > s.Length)
        return s.Substring(start - 1);
      else
        return s.Substring(start - 1, len);
    }

    public static string left(string s, int k)
    {
      if (len(s) < k)
        return s.Substring(0, len(s));
      else
        return s.Substring(0, k);
    }

    public static string right(string s, int k)
    {
      if (s == null)
        return "";

      if ((s.Length - k) < 0)
        return s;

      return s.Substring(s.Length - k);
    }

    public static string replace(string s, string old_value, string new_value)
    {
      // An empty old_value returns "" instead of s.
      if (old_value == "")
        return "";

      else
        return s.Replace(old_value, new_value);
    }

    public static string chr(byte code)
    {
      byte[] enc = new byte[] { code };
      // Decodes the byte through the Windows-1251 code page, so chr(10) and chr(13) give LF and
      // CR.
      return Encoding.GetEncoding(1251).GetString(enc);
    }

    //мелкие функции - только для работы
    public static string in2(string data)
    {
      // Pads a single character, so "7" becomes "07".
      if (len(data)== 1)
        return "0" + data;
        
      return data;
    }

    public static string in4(string data)
    {
      if (len(data) == 2)
        return "20" + data;

      return data;
    }

    public static string add0(string s)
    {
      // Pads only a single numeric character: "5" becomes "05", "a" stays.
      return (len(s) == 1) && (isnumeric(s)) ? "0" + s : s;
    }

    public static bool isnumeric(string s)
    {
      double result;
      return double.TryParse(s, out result);
    }

    public static bool isdate(string s)
    {
      DateTime result;
      return (DateTime.TryParse(s, out result));
    }

    //мелкие сестры - только для работы
    public static int instr(string s, string t)
    {
      // IndexOf gives -1 for not found, which the +1 turns into 0; a match at index 0 becomes 1.
      return s == null ? 0 : s.IndexOf(t) + 1;
    }

    public static int instr(int start, string s, string t)
    {
      return s == null ? 0 : s.IndexOf(t, start - 1) + 1;
    }

    public static int instrrev(string s, string t, int start = -1)
    {
      // start = -1 searches from the end; any other start is a 1-based position.
      return start == -1 ? (s == null ? 0 : s.LastIndexOf(t) + 1) : (s == null ? 0 : s.LastIndexOf(t, start - 1) + 1);
    }

    public static string norm(string s)
    {
      return s == null ? "" : s;
    }

    //атавизм
    public static string lite_from_date(string lite_date, bool plus_time = false, bool add_to_time = false)
    {
      string st, ret;
      DateTime dt_st;

      if (trim(lite_date) == "")
        return "";

      // Keeps the first 19 characters of an ISO timestamp such as "yyyy-MM-ddTHH:mm:ss.fff" and
      // swaps T for a space before parsing.
      st = mid(lite_date, 1, 19).Replace("T", " ");

      if (isdate(st) == false)
        return "";

      try
      {
        dt_st = DateTime.Parse(st);
      }
      catch
      {
        return "";
      }

      if (add_to_time)
        dt_st = dt_st.AddHours(3);

      // Produces dd.MM.yyyy, with HH:mm:ss appended when plus_time is set; add_to_time shifts the
      // value by three hours first.
      ret = in2(dt_st.Day.ToString()) + "." + in2(dt_st.Month.ToString()) + "." + in4(dt_st.Year.ToString());

      if (plus_time)
        ret += " " +
         in2(dt_st.Hour.ToString()) + ":" + in2(dt_st.Minute.ToString()) + ":" + in2(dt_st.Second.ToString());

      return ret;
    }
  }
}
