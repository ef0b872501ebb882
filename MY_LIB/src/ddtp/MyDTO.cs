using System;

namespace MY_LIB.ddtp
{
	/// <summary>
	/// Base of the callers' data transfer objects; DDTP.setDTO stores the list that getData returns
	/// under a prefix, with the subclass's name beside it.
	/// </summary>
	public abstract class MyDTO
	{
		/// <summary>
		/// The DTO's parameters as a System.Collections.ArrayList, or null.
		/// </summary>
		public abstract System.Object getData();
	}
}
