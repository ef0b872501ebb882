using System;
using System.Reflection;
using MY_LIB.utils;

namespace MY_LIB.ddtp
{
	/// <summary>
	/// Hands a request to the processor class it names, through the function it names.
	/// </summary>
	public class Processor
	{
		/// <summary>
		/// Makes an instance of req.ClassName, as AssemblyMapping resolves it, and calls its method
		/// req.FunctionName(DDTP); the reply carries the request's primary key. An exception thrown
		/// by that method comes out as itself.
		/// </summary>
		public static DDTP processRequest(SocketTransmitter channel, DDTP req)
		{
			System.Type type = AssemblyMapping.getProcessorClassType(req.ClassName);
			if (type == null)
			{
				throw new AppException("Unknown processor class: " + req.ClassName, "Processor.processRequest");
			}
			System.Reflection.MethodInfo method = type.GetMethod(req.FunctionName, new System.Type[]{typeof(DDTP)});
			if (method == null)
			{
				throw new AppException("Unknown processor function: " + req.FunctionName, "Processor.processRequest");
			}
			DDTP res = (DDTP) method.Invoke(System.Activator.CreateInstance(type), System.Reflection.BindingFlags.DoNotWrapExceptions, null, new System.Object[]{req}, null);
			if (req.getPrimaryKey() != null)
			{
				res.setPrimaryKey(req.getPrimaryKey());
			}
			return res;
		}
	}
}
