/*
 * Sends a string through ISO-2022-JP and back, so the returned text keeps only what that encoding
 * can represent.
 */
using System;
using System.Text;

namespace AnyMail3
{
    class EnCD
    {
     /// <summary>
     /// UTF-8からiso-2022に文字コードを変換します。
     /// </summary>
     /// <param name="sourstr">UTF-8の文字列。</param>
     /// <returns>iso-2022に変換された文字列。</returns>
     public static string utf8toiso2022(string sourstr)
     {
      System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
      System.Text.Encoding iso2022 = System.Text.Encoding.GetEncoding("iso-2022-jp");

      byte[] utf8bytes = utf8.GetBytes(sourstr);

      // Characters that ISO-2022-JP cannot hold are swapped here for the encoding's replacement
      // fallback.
      byte[] iso2022bytes =
       System.Text.Encoding.Convert(utf8, iso2022, utf8bytes);

      char[] iso2022chars =
       new char[iso2022.GetCharCount(iso2022bytes, 0, iso2022bytes.Length)];
      // Decoding with the same encoding gives ordinary .NET characters, not ISO-2022-JP escape
      // bytes.
      iso2022.GetChars(iso2022bytes, 0, iso2022bytes.Length,
       iso2022chars, 0);

      string utf16str = new string(iso2022chars);

      return utf16str;
     }



    }
}
