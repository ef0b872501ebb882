using System;

namespace MY_LIB.utils
{
	/// <summary>
	/// String helpers shared by the DDTP message and the utilities.
	/// </summary>
	public class StringUtil
	{
		/// <summary>
		/// Returns str unless it is null, else strDefault.
		/// </summary>
		public static System.String nvl(System.String str, System.String strDefault)
		{
			return str != null ? str : strDefault;
		}

		/// <summary>
		/// One char a byte, the reverse of SupportClass.ToByteArray(string).
		/// </summary>
		public static System.String toString(byte[] bt)
		{
			return new System.String(SupportClass.ToCharArray(bt));
		}
	}
}
