using System;

namespace MY_LIB.utils
{
	/// <summary>
	/// Names of the assemblies that hold the request processors; a request's class name is
	/// relative to them, so ".HardwareListProcessor" is IMS.HardwareListProcessor in IMS.
	/// </summary>
	public class Names
	{
		public const System.String ASSEMBLY_NAME__IMS = "IMS";
		public const System.String ASSEMBLY_NAME__PASSPORT_DRIVER = "PassportDriver";
		public const System.String ASSEMBLY_NAME__E_PASSPORT_DRIVER = "EPassportDriver";
	}
}
