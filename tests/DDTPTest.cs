/*
 * Checks that a DDTP message written with store and read back through its stream constructor keeps
 * every field and value kind. It also checks that reading foreign or cut data fails with an
 * IOException, and how exceptions and DTOs are stored. Every round trip goes through a
 * MemoryStream, so no socket is involved.
 */
using System;
using System.Collections;
using System.IO;
using MY_LIB.ddtp;
using MY_LIB.utils;
using Xunit;

namespace Tests
{
	public class DDTPTest
	{
		private class PersonDTO : MyDTO
		{
			public ArrayList mvtData;

			public override object getData()
			{
				return mvtData;
			}
		}

		/// <summary>
		/// Writes msg to memory and reads a new message from a fresh stream over those bytes, so
		/// the read starts at position 0 and sees exactly what store wrote.
		/// </summary>
		private static DDTP roundTrip(DDTP msg)
		{
			MemoryStream ms = new MemoryStream();
			msg.store(ms);
			return new DDTP(new MemoryStream(ms.ToArray()));
		}

		[Fact]
		public void StoreAndLoadKeepEveryKindOfValue()
		{
			string text = new string('x', 120) + " Tiếng Việt 中文";
			DateTime when = new DateTime(2021, 3, 5, 8, 30, 15);
			DDTP msg = new DDTP();
			msg.RequestID = "req-1";
			msg.ResponseID = "res-1";
			msg.ClassName = ".HardwareListProcessor";
			msg.FunctionName = "getHardwareList";
			// Set as a long, the key is expected back as the string "42".
			msg.setPrimaryKey(42L);
			msg.setString("text", text);
			msg.setString("empty", "");
			msg.setInt("int", -7);
			msg.setLong("long", 1234567890123L);
			msg.setBoolean("yes", true);
			msg.setBoolean("no", false);
			msg.setDate("date", when);
			// Signed bytes come back unsigned, so -1 is read as 255. A byte array and an int array
			// given to setObject are both read by getByteArray, the ints as one byte each.
			msg.setByteArray("sbytes", new sbyte[]{-1, 0, 127});
			msg.setObject("bytes", new byte[]{1, 200});
			msg.setObject("ints", new int[]{1, 2, 255});
			// Nested lists, empty lists and a byte array inside Return check that nesting and
			// element types survive the trip.
			msg.Return = new ArrayList{"a", new ArrayList{"b", new ArrayList()}, new ArrayList(), new byte[]{9}};

			DDTP res = roundTrip(msg);

			Assert.Equal("req-1", res.RequestID);
			Assert.Equal("res-1", res.ResponseID);
			Assert.Equal(".HardwareListProcessor", res.ClassName);
			Assert.Equal("getHardwareList", res.FunctionName);
			Assert.Equal("42", res.getPrimaryKey());
			Assert.Equal(text, res.getString("text"));
			Assert.Equal("", res.getString("empty"));
			Assert.Equal(-7, res.getInt("int"));
			Assert.Equal(1234567890123L, res.getLong("long"));
			Assert.True(res.getBoolean("yes"));
			Assert.False(res.getBoolean("no"));
			Assert.Equal(when, res.getDate("date"));
			Assert.Equal(new byte[]{255, 0, 127}, res.getByteArray("sbytes"));
			Assert.Equal(new byte[]{1, 200}, res.getByteArray("bytes"));
			Assert.Equal(new byte[]{1, 2, 255}, res.getByteArray("ints"));
			ArrayList vt = (ArrayList) res.Return;
			Assert.Equal(4, vt.Count);
			Assert.Equal("a", vt[0]);
			Assert.Equal("b", ((ArrayList) vt[1])[0]);
			Assert.Empty((ArrayList) ((ArrayList) vt[1])[1]);
			Assert.Empty((ArrayList) vt[2]);
			Assert.Equal(new byte[]{9}, (byte[]) vt[3]);
			// Only the count of stored entries is compared, as a check that nothing extra or
			// missing crossed the stream.
			Assert.Equal(msg.getData().Count, res.getData().Count);
		}

		[Fact]
		public void LoadRefusesDataThatIsNotAMessageOrIsCutShort()
		{
			// Plain text that is not a message must fail with an IOException rather than another
			// exception type.
			Assert.Throws<IOException>(() => new DDTP(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK"))));
			DDTP msg = new DDTP();
			msg.setString("text", new string('y', 300));
			MemoryStream ms = new MemoryStream();
			msg.store(ms);
			byte[] whole = ms.ToArray();
			// A message cut after 3 bytes, after 5, or one byte before its end must each give an
			// IOException, not a partial message.
			foreach (int length in new int[]{3, 5, whole.Length - 1})
			{
				byte[] cut = new byte[length];
				Array.Copy(whole, cut, length);
				Assert.Throws<IOException>(() => new DDTP(new MemoryStream(cut)));
			}
		}

		[Fact]
		public void ExceptionFieldsRoundTrip()
		{
			// A message with no exception set reports null.
			Assert.Null(new DDTP().getException());
			DDTP msg = new DDTP();
			msg.setException(new AppException("Disk not found", "IMS.getHardwareList", "drive D"));

			AppException e = roundTrip(msg).getException();

			Assert.Equal("Disk not found", e.getReason());
			Assert.Equal("IMS.getHardwareList", e.getContext());
			Assert.Equal("drive D", e.getInfo());
		}

		[Fact]
		public void SetDTOStoresTheListAndItsClassUnderThePrefix()
		{
			DDTP msg = new DDTP();
			PersonDTO dto = new PersonDTO();
			dto.mvtData = new ArrayList{"Ann", "30"};
			msg.setDTO("person", dto);

			DDTP res = roundTrip(msg);
			Assert.Equal(new ArrayList{"Ann", "30"}, res.getVector("person"));
			// The class entry holds the DTO's short type name, stored under the prefix plus
			// ".Class".
			Assert.Equal("PersonDTO", res.getString("person.Class"));

			// A DTO whose getData returns null is expected to leave the message with no data at
			// all, so the entries stored under the prefix just before are gone too.
			msg.setDTO("person", new PersonDTO());
			Assert.Empty(msg.getData());
		}
	}
}
