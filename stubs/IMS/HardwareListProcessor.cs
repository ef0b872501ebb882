/*
 * Stand-in for the IMS assembly, another product's, which can't be had here. It holds the one
 * processor that AssemblyMapping maps to IMS, so that a request naming ".HardwareListProcessor"
 * runs through SocketServer and Processor for real.
 */
using System;
using MY_LIB.ddtp;

namespace IMS
{
	public class HardwareListProcessor
	{
		/// <summary>
		/// Returns a reply whose Return is a vector of this machine's drive names.
		/// </summary>
		public DDTP getHardwareList(DDTP req)
		{
			System.Collections.ArrayList vt = new System.Collections.ArrayList();
			foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
			{
				vt.Add(drive.Name);
			}
			DDTP res = new DDTP();
			res.Return = vt;
			return res;
		}
	}
}
