using System;
using System.Text;
using System.IO;
namespace MY_LIB.utils
{
	
	/// <summary>
	/// <p>Provides basic methods to escape and unescape Java strings so that they can
	/// be passed around safely later on.</p>
	/// 
	/// <p>The implementation uses the escaping rules from C. This rules state that
	/// Unicode characters have to be passed as 4-hexadecimal values e.g. \u03B4</p>
	/// 
	/// <p>The unescaping will not check for numbers bigger than 127 and between FF and FFFF.</p>
	/// </summary>
	
	public class StringEscapeUtil
	{
		/// <summary> <p>Unescapes any Java literals found in the <code>String</code>.</p>
		/// 
		/// </summary>
		/// <param name="input"> <code>String</code> to unescape
		/// 
		/// </param>
		/// <returns> <code>null</code> if the input is <code>null</code>, else an unescaped
		/// <code>String</code>.
		/// 
		/// </returns>
		public static System.String unescapeJava(System.String str)
		{
			if (str == null)
			{
				return null;
			}
			try
			{
				System.IO.StringWriter writer = new System.IO.StringWriter();
				unescapeJava(writer, str);
				return writer.ToString();
			}
			catch (System.IO.IOException ioe)
			{
				SupportClass.WriteStackTrace(ioe, Console.Error);
			}
			return null;
		}
		
		/// <summary> <p>Unescapes any Java literals found in the <code>String</code>.</p>
		/// 
		/// </summary>
		/// <param name="input"> <code>String</code> to unescape
		/// 
		/// </param>
		/// <returns> <code>null</code> if the input is <code>null</code>, else an unescaped
		/// <code>String</code>.
		/// 
		/// </returns>
		public static sbyte[] unescapeJava(sbyte[] str)
		{
			if (str == null)
			{
				return null;
			}
			try
			{
				System.IO.MemoryStream writer = new System.IO.MemoryStream();
				unescapeJava(writer, str);
				return SupportClass.ToSByteArray((writer.ToArray()));
			}
			catch (System.IO.IOException ioe)
			{
				SupportClass.WriteStackTrace(ioe, Console.Error);
			}
			return null;
		}
		
		/// <summary> <p>Unescapes any Java literals found in the <code>String</code> and writes
		/// the result to a <code>StringWriter</code>.</p>
		/// 
		/// </summary>
		/// <param name="input">The <code>String</code> to unescape
		/// 
		/// </param>
		/// <exception cref="IOException">If an I/O error occurs
		/// 
		/// </exception>
		public static void  unescapeJava(System.IO.StringWriter out_Renamed, System.String str)
		{
			if (out_Renamed == null)
			{
				throw new System.ArgumentException("The Writer must not be null");
			}
			if (str == null)
			{
				return ;
			}
			int sz = str.Length;
			System.Text.StringBuilder unicode = new System.Text.StringBuilder(4);
			bool hadSlash = false;
			bool inUnicode = false;
			for (int i = 0; i < sz; i++)
			{
				char ch = str[i];
				if (inUnicode)
				{
					unicode.Append(ch);
					if (unicode.Length == 4)
					{
						// unicode now contains the four hex digits
						// which represents our unicode character
						try
						{
							int value_Renamed = Convert.ToInt32(unicode.ToString(), 16);
							out_Renamed.Write((char) value_Renamed);
							unicode.Length = 0;
							inUnicode = false;
							// hadSlash is already false at this point. Clearing it again has no
							// effect.
							hadSlash = false;
						}
						catch
						{
							throw new System.IO.IOException("Unable to parse unicode value: " + unicode);
						}
					}
					continue;
				}
				
				if (hadSlash)
				{
					hadSlash = false;
					switch (ch)
					{
						
						case '\\': 
							out_Renamed.Write('\\');
							break;
						
						case '\'': 
							out_Renamed.Write('\'');
							break;
						
						case '\"': 
							out_Renamed.Write('"');
							break;
						
						case 'r': 
							out_Renamed.Write('\r');
							break;
						
						case 'f': 
							out_Renamed.Write('\f');
							break;
						
						case 't': 
							out_Renamed.Write('\t');
							break;
						
						case 'n': 
							out_Renamed.Write('\n');
							break;
						
						case 'b': 
							out_Renamed.Write('\b');
							break;
						
						case 'u': 
							{
								// uh-oh, we're in unicode country....
								inUnicode = true;
								break;
							}
						
						// An unknown escape drops the backslash and keeps the character, so "\q"
						// becomes "q".
						default: 
							out_Renamed.Write(ch);
							break;
						
					}
					continue;
				}
				else if (ch == '\\')
				{
					hadSlash = true;
					continue;
				}
				out_Renamed.Write(ch);
			}
			// A lone trailing backslash is written out as is, not dropped.
			if (hadSlash)
			{
				out_Renamed.Write('\\');
			}
		}
		
		/// <summary> <p>Unescapes any Java literals found in the <code>String</code> and writes
		/// the result to a <code>StringWriter</code>.</p>
		/// 
		/// </summary>
		/// <param name="input">The <code>String</code> to unescape
		/// 
		/// </param>
		/// <exception cref="IOException">If an I/O error occurs
		/// 
		/// </exception>
		public static void  unescapeJava(System.IO.MemoryStream out_Renamed, sbyte[] str)
		{
			if (out_Renamed == null)
			{
				throw new System.ArgumentException("The Writer must not be null");
			}
			if (str == null)
			{
				return ;
			}
			int sz = str.Length;
			System.Text.StringBuilder unicode = new System.Text.StringBuilder(4);
			bool hadSlash = false;
			bool inUnicode = false;
			for (int i = 0; i < sz; i++)
			{
				sbyte ch = str[i];
				if (inUnicode)
				{
					unicode.Append((char) ch);
					if (unicode.Length == 4)
					{
						// unicode now contains the four hex digits
						// which represents our unicode character
						try
						{
							int value_Renamed = Convert.ToInt32(unicode.ToString(), 16);
							// Only the low 8 bits of the parsed value are written.
							out_Renamed.WriteByte((byte) value_Renamed);
							unicode.Length = 0;
							inUnicode = false;
							hadSlash = false;
						}
						catch
						{
							throw new System.IO.IOException("Unable to parse unicode value: " + unicode);
						}
						
					}
					continue;
				}
				
				if (hadSlash)
				{
					hadSlash = false;
					switch (ch)
					{
						
						case (sbyte) ('\\'): 
							out_Renamed.WriteByte((byte) '\\');
							break;
						
						case (sbyte) ('\''): 
							out_Renamed.WriteByte((byte) '\'');
							break;
						
						case (sbyte) ('\"'): 
							out_Renamed.WriteByte((byte) '"');
							break;
						
						case (sbyte) ('r'): 
							out_Renamed.WriteByte((byte) '\r');
							break;
						
						case (sbyte) ('f'): 
							out_Renamed.WriteByte((byte) '\f');
							break;
						
						case (sbyte) ('t'): 
							out_Renamed.WriteByte((byte) '\t');
							break;
						
						case (sbyte) ('n'): 
							out_Renamed.WriteByte((byte) '\n');
							break;
						
						case (sbyte) ('b'): 
							out_Renamed.WriteByte((byte) '\b');
							break;
						
						case (sbyte) ('u'): 
							{
								// uh-oh, we're in unicode country....
								inUnicode = true;
								break;
							}
						
						default: 
							out_Renamed.WriteByte((byte) ch);
							break;
						
					}
					continue;
				}
				else if (ch == '\\')
				{
					hadSlash = true;
					continue;
				}
				out_Renamed.WriteByte((byte) ch);
			}
			if (hadSlash)
			{
				out_Renamed.WriteByte((byte) '\\');
			}
		}
		
		/// <summary> <p>Escapes any values it finds into their Java String form.
		/// Deals correct with quotes and all other characters.</p>
		/// 
		/// </summary>
		/// <param name="input">String to escape values in, may be null
		/// 
		/// </param>
		/// <returns> String with escaped values, <code>null</code> if null string input
		/// 
		/// </returns>
		public static System.String escapeJava(System.String str)
		{
			return escapeJavaStyleString(str, false);
		}
		
		/// <summary> <p>Escapes any values it finds into their Java String form.
		/// Deals correct with quotes and all other characters.</p>
		/// 
		/// </summary>
		/// <param name="input">Byte array to escape values in, may be null
		/// 
		/// </param>
		/// <returns> Byte array with escaped values, <code>null</code> if null string input
		/// 
		/// </returns>
		public static sbyte[] escapeJava(sbyte[] bt)
		{
			return escapeJavaStyleString(bt, false);
		}
		
		
		/// <summary> <p>Escapes any values it finds into their Java String form.
		/// Deals correct with quotes and all other characters.</p>
		/// 
		/// </summary>
		/// <param name="input">The String to escape values in, may be null
		/// 
		/// </param>
		/// <exception cref="IOException">If an I/O error occurs
		/// 
		/// </exception>
		public static void  escapeJava(System.IO.StringWriter out_Renamed, System.String str)
		{
			escapeJavaStyleString(out_Renamed, str, false);
		}
		
		/// <summary> Worker method for the escapeJava methods</summary>
		private static System.String escapeJavaStyleString(System.String str, bool escapeSingleQuotes)
		{
			if (str == null)
			{
				return null;
			}
			try
			{
				System.IO.StringWriter writer = new System.IO.StringWriter();
				escapeJavaStyleString(writer, str, escapeSingleQuotes);
				return writer.ToString();
			}
			catch (System.IO.IOException ioe)
			{
				SupportClass.WriteStackTrace(ioe, Console.Error);
				return null;
			}
		}
		
		/// <summary> Worker method for the escapeJava methods</summary>
		private static sbyte[] escapeJavaStyleString(sbyte[] str, bool escapeSingleQuotes)
		{
			if (str == null)
			{
				return null;
			}
			try
			{
				System.IO.MemoryStream writer = new System.IO.MemoryStream();
				escapeJavaStyleString(writer, str, escapeSingleQuotes);
				return SupportClass.ToSByteArray((writer.ToArray()));
			}
			catch (System.IO.IOException ioe)
			{
				SupportClass.WriteStackTrace(ioe, Console.Error);
				return null;
			}
		}
		
		/// <summary> Worker method for the escapeJava methods</summary>
		private static void  escapeJavaStyleString(System.IO.StringWriter out_Renamed, System.String str, bool escapeSingleQuote)
		{
			if (out_Renamed == null)
			{
				throw new System.ArgumentException("The Writer must not be null");
			}
			if (str == null)
			{
				return ;
			}
			
			int sz = str.Length;
			for (int i = 0; i < sz; i++)
			{
				char ch = str[i];
				
				// handle unicode
				if (ch > 0xfff)
				{
					out_Renamed.Write("\\u" + hex(ch));
				}
				else if (ch > 0xff)
				{
					out_Renamed.Write("\\u0" + hex(ch));
				}
				else if (ch > 0x7f)
				{
					out_Renamed.Write("\\u00" + hex(ch));
				}
				else if (ch < 32)
				{
					switch (ch)
					{
						
						case '\b': 
							out_Renamed.Write('\\');
							out_Renamed.Write('b');
							break;
						
						case '\n': 
							out_Renamed.Write('\\');
							out_Renamed.Write('n');
							break;
						
						case '\t': 
							out_Renamed.Write('\\');
							out_Renamed.Write('t');
							break;
						
						case '\f': 
							out_Renamed.Write('\\');
							out_Renamed.Write('f');
							break;
						
						case '\r': 
							out_Renamed.Write('\\');
							out_Renamed.Write('r');
							break;
						
						default: 
							if (ch > 0xf)
							{
								out_Renamed.Write("\\u00" + hex(ch));
							}
							else
							{
								out_Renamed.Write("\\u000" + hex(ch));
							}
							break;
						
					}
				}
				else
				{
					switch (ch)
					{
						
						// Single quotes are escaped only on request. The public escapeJava
						// overloads always pass false.
						case '\'': 
							if (escapeSingleQuote)
								out_Renamed.Write('\\');
							out_Renamed.Write('\'');
							break;
						
						case '\"': 
							out_Renamed.Write('\\');
							out_Renamed.Write('\"');
							break;
						
						case '\\': 
							out_Renamed.Write('\\');
							out_Renamed.Write('\\');
							break;
						
						default: 
							out_Renamed.Write(ch);
							break;
						
					}
				}
			}
		}
		
		/// <summary> Worker method for the escapeJava methods</summary>
		private static void  escapeJavaStyleString(System.IO.MemoryStream out_Renamed, sbyte[] str, bool escapeSingleQuote)
		{
			if (out_Renamed == null)
				throw new System.ArgumentException("The Writer must not be null");
			if (str == null)
				return ;
			
			int sz = str.Length;
			for (int i = 0; i < sz; i++)
			{
				sbyte ch = str[i];
				
				if (ch < 32)
				{
					switch (ch)
					{
						
						case (sbyte) ('\b'): 
							out_Renamed.WriteByte(0x5c);
							out_Renamed.WriteByte((byte) 'b');
							break;
						
						case (sbyte) ('\n'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) 'n');
							break;
						
						case (sbyte) ('\t'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) 't');
							break;
						
						case (sbyte) ('\f'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) 'f');
							break;
						
						case (sbyte) ('\r'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) 'r');
							break;
						
						default: 
							if (ch > 0xf || ch < 0)
							{
								// A negative byte (above 0x7F) also takes two hex digits, as hex(sbyte)
								// formats the byte as unsigned. For example, -1 gives "FF".
								sbyte[] buffer = SupportClass.ToSByteArray(SupportClass.ToByteArray("\\u00" + hex(ch)));
								out_Renamed.Write(SupportClass.ToByteArray(buffer), 0, buffer.Length);
							}
							else
							{
								sbyte[] buffer = SupportClass.ToSByteArray(SupportClass.ToByteArray("\\u000" + hex(ch)));
								out_Renamed.Write(SupportClass.ToByteArray(buffer), 0, buffer.Length);
							}
							break;
						
					}
				}
				else
				{
					switch (ch)
					{
						
						case (sbyte) ('\''): 
							if (escapeSingleQuote)
								out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) '\'');
							break;
						
						case (sbyte) ('\"'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) '\"');
							break;
						
						case (sbyte) ('\\'): 
							out_Renamed.WriteByte((byte) '\\');
							out_Renamed.WriteByte((byte) '\\');
							break;
						
						default: 
							out_Renamed.WriteByte((byte) ch);
							break;
						
					}
				}
			}
		}
		
		/// <summary> Returns an upper case hexadecimal <code>String</code> for the given
		/// character.</summary>
		/// <param name="ch">The character to convert.
		/// @return An upper case hexadecimal <code>String</code>
		/// </param>
		private static System.String hex(char ch)
		{
			return System.Convert.ToString(ch, 16).ToUpper();
		}
		
		/// <summary>
		/// The byte is formatted as unsigned, so -1 gives "FF", with no leading zeros.
		/// </summary>
		private static System.String hex(sbyte bt)
		{
			return System.Convert.ToString((byte) bt, 16).ToUpper();
		}
	}
}
