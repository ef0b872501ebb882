/*
 * Checks the utilities around the DDTP layer: processor lookup by relative class name, flattening
 * a DictionaryNode tree into name-value pairs, AppException's message text, and the Java-style
 * escaping of strings and byte arrays.
 */
using System;
using System.Collections;
using System.Text;
using MY_LIB.dictionary;
using MY_LIB.utils;
using Xunit;

namespace Tests
{
	public class UtilsTest
	{
		[Fact]
		public void AssemblyMappingFindsProcessorsByNameAfterTheStart()
		{
			// Only a name with the leading dot resolves. The same name without the dot, and names
			// for which no class is found, give null.
			Assert.Equal(typeof(IMS.HardwareListProcessor), AssemblyMapping.getProcessorClassType(".HardwareListProcessor"));
			Assert.Null(AssemblyMapping.getProcessorClassType("HardwareListProcessor"));
			Assert.Null(AssemblyMapping.getProcessorClassType(".EPassportServerProcessor"));
			Assert.Null(AssemblyMapping.getProcessorClassType(".Unknown"));
		}

		[Fact]
		public void ParamListJoinsNestedNamesDepthFirst()
		{
			DictionaryNode root = new DictionaryNode();
			root.setChildValue("a", "1").setChildValue("b", "2");
			root.setChildValue("c", null);

			// Each pair is a two-item list of dotted name and value, with parents before children,
			// and a null value comes out as the empty string.
			ArrayList list = AppServer.getParamList(root, "");

			Assert.Equal(3, list.Count);
			Assert.Equal(new ArrayList{"a", "1"}, (ArrayList) list[0]);
			Assert.Equal(new ArrayList{"a.b", "2"}, (ArrayList) list[1]);
			Assert.Equal(new ArrayList{"c", ""}, (ArrayList) list[2]);
		}

		[Fact]
		public void AppExceptionMessageJoinsTheNonEmptyParts()
		{
			// The reason is trimmed and empty parts are left out. A wrapping AppException replaces
			// the context but keeps the reason and the additional info, and a null reason gives a
			// fixed text.
			Assert.Equal("x", new AppException(" x ", "").getMessage());
			Assert.Equal("x\r\nContext: y", new AppException("x", "y").getMessage());
			Assert.Equal("x\r\nContext: y\r\nAdditional info: z", new AppException("x", "y", "z").getMessage());
			Assert.Equal("x\r\nContext: w\r\nAdditional info: z", new AppException(new AppException("x", "y", "z"), "w").getMessage());
			Assert.Equal("Null pointer exception", new AppException((string) null).getMessage());
		}

		[Fact]
		public void EscapeAndUnescapeStrings()
		{
			string text = "a\"b\\c\n\t\u0001é中";
			string escaped = StringEscapeUtil.escapeJava(text);
			Assert.Equal("a\\\"b\\\\c\\n\\t\\u0001\\u00E9\\u4E2D", escaped);
			Assert.Equal(text, StringEscapeUtil.unescapeJava(escaped));
			// An unknown escape drops its backslash, and a lone backslash at the end is kept.
			Assert.Equal("q\\", StringEscapeUtil.unescapeJava("\\q\\"));
		}

		[Fact]
		public void EscapeAndUnescapeBytes()
		{
			sbyte[] bytes = SupportClass.ToSByteArray(Encoding.UTF8.GetBytes("é\n\"\u0001"));
			sbyte[] escaped = StringEscapeUtil.escapeJava(bytes);
			Assert.Equal("\\u00C3\\u00A9\\n\\\"\\u0001", Encoding.ASCII.GetString(SupportClass.ToByteArray(escaped)));
			Assert.Equal(bytes, StringEscapeUtil.unescapeJava(escaped));
			Assert.Equal("AAB", Encoding.ASCII.GetString(SupportClass.ToByteArray(StringEscapeUtil.unescapeJava(SupportClass.ToSByteArray(Encoding.ASCII.GetBytes("A\\u0041B"))))));
		}
	}
}
