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
		public static void  unescapeJava(System.IO.StringWriter writer, System.String str)
		{
			if (writer == null)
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
							int value = Convert.ToInt32(unicode.ToString(), 16);
							writer.Write((char) value);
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
							writer.Write('\\');
							break;
						
						case '\'': 
							writer.Write('\'');
							break;
						
						case '\"': 
							writer.Write('"');
							break;
						
						case 'r': 
							writer.Write('\r');
							break;
						
						case 'f': 
							writer.Write('\f');
							break;
						
						case 't': 
							writer.Write('\t');
							break;
						
						case 'n': 
							writer.Write('\n');
							break;
						
						case 'b': 
							writer.Write('\b');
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
							writer.Write(ch);
							break;
						
					}
					continue;
				}
				else if (ch == '\\')
				{
					hadSlash = true;
					continue;
				}
				writer.Write(ch);
			}
			// A lone trailing backslash is written out as is, not dropped.
			if (hadSlash)
			{
				writer.Write('\\');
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
		public static void  unescapeJava(System.IO.MemoryStream writer, sbyte[] str)
		{
			if (writer == null)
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
							int value = Convert.ToInt32(unicode.ToString(), 16);
							// Only the low 8 bits of the parsed value are written.
							writer.WriteByte((byte) value);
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
							writer.WriteByte((byte) '\\');
							break;
						
						case (sbyte) ('\''): 
							writer.WriteByte((byte) '\'');
							break;
						
						case (sbyte) ('\"'): 
							writer.WriteByte((byte) '"');
							break;
						
						case (sbyte) ('r'): 
							writer.WriteByte((byte) '\r');
							break;
						
						case (sbyte) ('f'): 
							writer.WriteByte((byte) '\f');
							break;
						
						case (sbyte) ('t'): 
							writer.WriteByte((byte) '\t');
							break;
						
						case (sbyte) ('n'): 
							writer.WriteByte((byte) '\n');
							break;
						
						case (sbyte) ('b'): 
							writer.WriteByte((byte) '\b');
							break;
						
						case (sbyte) ('u'): 
							{
								// uh-oh, we're in unicode country....
								inUnicode = true;
								break;
							}
						
						default: 
							writer.WriteByte((byte) ch);
							break;
						
					}
					continue;
				}
				else if (ch == '\\')
				{
					hadSlash = true;
					continue;
				}
				writer.WriteByte((byte) ch);
			}
			if (hadSlash)
			{
				writer.WriteByte((byte) '\\');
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
		public static void  escapeJava(System.IO.StringWriter writer, System.String str)
		{
			escapeJavaStyleString(writer, str, false);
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
		private static void  escapeJavaStyleString(System.IO.StringWriter writer, System.String str, bool escapeSingleQuote)
		{
			if (writer == null)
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
					writer.Write("\\u" + hex(ch));
				}
				else if (ch > 0xff)
				{
					writer.Write("\\u0" + hex(ch));
				}
				else if (ch > 0x7f)
				{
					writer.Write("\\u00" + hex(ch));
				}
				else if (ch < 32)
				{
					switch (ch)
					{
						
						case '\b': 
							writer.Write('\\');
							writer.Write('b');
							break;
						
						case '\n': 
							writer.Write('\\');
							writer.Write('n');
							break;
						
						case '\t': 
							writer.Write('\\');
							writer.Write('t');
							break;
						
						case '\f': 
							writer.Write('\\');
							writer.Write('f');
							break;
						
						case '\r': 
							writer.Write('\\');
							writer.Write('r');
							break;
						
						default: 
							if (ch > 0xf)
							{
								writer.Write("\\u00" + hex(ch));
							}
							else
							{
								writer.Write("\\u000" + hex(ch));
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
								writer.Write('\\');
							writer.Write('\'');
							break;
						
						case '\"': 
							writer.Write('\\');
							writer.Write('\"');
							break;
						
						case '\\': 
							writer.Write('\\');
							writer.Write('\\');
							break;
						
						default: 
							writer.Write(ch);
							break;
						
					}
				}
			}
		}
		
		/// <summary> Worker method for the escapeJava methods</summary>
		private static void  escapeJavaStyleString(System.IO.MemoryStream writer, sbyte[] str, bool escapeSingleQuote)
		{
			if (writer == null)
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
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) 'b');
							break;
						
						case (sbyte) ('\n'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) 'n');
							break;
						
						case (sbyte) ('\t'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) 't');
							break;
						
						case (sbyte) ('\f'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) 'f');
							break;
						
						case (sbyte) ('\r'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) 'r');
							break;
						
						default: 
							if (ch > 0xf || ch < 0)
							{
								// A negative byte (above 0x7F) also takes two hex digits, as hex(sbyte)
								// formats the byte as unsigned. For example, -1 gives "FF".
								byte[] buffer = SupportClass.ToByteArray("\\u00" + hex(ch));
								writer.Write(buffer, 0, buffer.Length);
							}
							else
							{
								byte[] buffer = SupportClass.ToByteArray("\\u000" + hex(ch));
								writer.Write(buffer, 0, buffer.Length);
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
								writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) '\'');
							break;
						
						case (sbyte) ('\"'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) '\"');
							break;
						
						case (sbyte) ('\\'): 
							writer.WriteByte((byte) '\\');
							writer.WriteByte((byte) '\\');
							break;
						
						default: 
							writer.WriteByte((byte) ch);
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
