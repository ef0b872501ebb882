using System;
using System.Net.Sockets;

namespace MY_LIB.ddtp
{
	/// <summary>
	/// Reads DDTP requests from one connected socket and writes the replies back to it.
	/// </summary>
	public class SocketTransmitter
	{
		private System.Net.Sockets.Socket mSocket;
		private System.Net.Sockets.NetworkStream mStream;
		private bool mbOpen = true;

		/// <summary>
		/// True until the peer has closed the connection or a read has failed.
		/// </summary>
		public bool Open
		{
			get { return mbOpen; }
		}

		public SocketTransmitter(System.Net.Sockets.Socket socket)
		{
			mSocket = socket;
			mStream = new System.Net.Sockets.NetworkStream(socket);
		}

		/// <summary>
		/// Waits up to nTimeout milliseconds (0 only looks) and returns the next message, or null
		/// when none has come. A closed peer or a bad or cut message closes the channel and gives
		/// null.
		/// </summary>
		public DDTP getRequest(int nTimeout)
		{
			try
			{
				if (!mSocket.Poll(nTimeout * 1000, System.Net.Sockets.SelectMode.SelectRead))
				{
					return null;
				}
				if (mSocket.Available == 0)
				{
					mbOpen = false;
					return null;
				}
				return new DDTP(mStream);
			}
			catch (System.Exception)
			{
				mbOpen = false;
				return null;
			}
		}

		public void sendResponse(DDTP res)
		{
			res.store(mStream);
		}
	}
}
