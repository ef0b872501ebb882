using System;
using System.IO;

namespace MY_LIB.utils
{
	/// <summary>
	/// Stream helpers for reading DDTP messages.
	/// </summary>
	public class StreamUtil
	{
		/// <summary>
		/// Reads exactly nSize bytes, reading again while a stream such as a network stream gives
		/// fewer at a time; throws an IOException when the stream ends first.
		/// </summary>
		public static byte[] getFixedSizeBuffer(System.IO.Stream input, int nSize)
		{
			byte[] rgBuffer = new byte[nSize];
			int pos = 0;
			while (pos < nSize)
			{
				int nRead = input.Read(rgBuffer, pos, nSize - pos);
				if (nRead <= 0)
				{
					throw new System.IO.IOException("No data to read");
				}
				pos += nRead;
			}
			return rgBuffer;
		}
	}
}
