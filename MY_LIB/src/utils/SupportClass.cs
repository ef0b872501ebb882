using System;
using System.IO;
using System.Threading;

namespace MY_LIB.utils
{
	/// <summary>
	/// Conversions between signed and unsigned bytes, stream reads and stack traces used by the
	/// converted code.
	/// </summary>
	public class SupportClass
	{
		/// <summary>
		/// Reads up to count bytes into target from start; returns the number read, or -1 at the
		/// end of the stream.
		/// </summary>
		public static int ReadInput(System.IO.Stream sourceStream, sbyte[] target, int start, int count)
		{
			if (count == 0)
				return 0;
			byte[] receiver = new byte[count];
			int bytesRead = sourceStream.Read(receiver, 0, count);
			if (bytesRead == 0)
				return -1;
			System.Buffer.BlockCopy(receiver, 0, target, start, bytesRead);
			return bytesRead;
		}

		public static byte[] ToByteArray(sbyte[] sbyteArray)
		{
			byte[] byteArray = new byte[sbyteArray.Length];
			System.Buffer.BlockCopy(sbyteArray, 0, byteArray, 0, sbyteArray.Length);
			return byteArray;
		}

		/// <summary>
		/// One byte a char: the low 8 bits of each.
		/// </summary>
		public static byte[] ToByteArray(System.String sourceString)
		{
			byte[] byteArray = new byte[sourceString.Length];
			for (int index = 0; index < sourceString.Length; index++)
				byteArray[index] = (byte) sourceString[index];
			return byteArray;
		}

		public static sbyte[] ToSByteArray(byte[] byteArray)
		{
			sbyte[] sbyteArray = new sbyte[byteArray.Length];
			System.Buffer.BlockCopy(byteArray, 0, sbyteArray, 0, byteArray.Length);
			return sbyteArray;
		}

		/// <summary>
		/// One byte an element: the low 8 bits of each element's integer value.
		/// </summary>
		public static sbyte[] ToSByteArray(System.Array array)
		{
			sbyte[] sbyteArray = new sbyte[array.Length];
			for (int index = 0; index < array.Length; index++)
				sbyteArray[index] = unchecked((sbyte) System.Convert.ToInt64(array.GetValue(index)));
			return sbyteArray;
		}

		/// <summary>
		/// One char a byte.
		/// </summary>
		public static char[] ToCharArray(byte[] byteArray)
		{
			char[] charArray = new char[byteArray.Length];
			for (int index = 0; index < byteArray.Length; index++)
				charArray[index] = (char) byteArray[index];
			return charArray;
		}

		/// <summary>
		/// Unsigned right shift, as Java's &gt;&gt;&gt;.
		/// </summary>
		public static int URShift(int number, int bits)
		{
			return (int) ((uint) number >> bits);
		}

		public static void WriteStackTrace(System.Exception throwable, System.IO.TextWriter stream)
		{
			stream.WriteLine(throwable.ToString());
			stream.Flush();
		}
	}

	/// <summary>
	/// A task that a ThreadClass runs.
	/// </summary>
	public interface IThreadRunnable
	{
		void Run();
	}

	/// <summary>
	/// A thread made on a ThreadStart, started and interrupted as Java's Thread.
	/// </summary>
	public class ThreadClass
	{
		private System.Threading.Thread threadField;

		public ThreadClass(System.Threading.ThreadStart start)
		{
			threadField = new System.Threading.Thread(start);
		}

		public void Start()
		{
			threadField.Start();
		}

		public void Interrupt()
		{
			threadField.Interrupt();
		}

		public System.Threading.Thread Instance
		{
			get { return threadField; }
		}
	}
}
