/*
 * Runs SocketServer and SocketTransmitter over a real loopback connection. Requests are written
 * with DDTP.store on the client stream, and replies are read with the DDTP stream constructor in
 * the order sent. The tests cover error replies, a good reply, the server ending when the client
 * closes, restarting the worker, and a channel fed bytes that are not a message.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using MY_LIB.ddtp;
using Xunit;

namespace Tests
{
	public class SocketServerTest
	{
		/// <summary>
		/// A client socket and the server's end of its connection, on 127.0.0.1.
		/// </summary>
		private static Socket[] connectedPair()
		{
			// Port 0 lets the system pick a free port. Accepting after Connect works because the
			// listener queues the connection, and the listener is stopped once the pair exists.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			client.Connect((IPEndPoint) listener.LocalEndpoint);
			Socket server = listener.AcceptSocket();
			listener.Stop();
			// A reply that never comes makes the read fail after 20 seconds instead of blocking
			// the test.
			client.ReceiveTimeout = 20000;
			return new Socket[]{client, server};
		}

		private static DDTP request(string strReqId, string strClass, string strFunction)
		{
			DDTP req = new DDTP();
			req.RequestID = strReqId;
			req.ClassName = strClass;
			req.FunctionName = strFunction;
			return req;
		}

		[Fact]
		public void ServerAnswersEachRequestWithAnIDAndEndsWhenThePeerCloses()
		{
			Socket[] pair = connectedPair();
			SocketServer server = new SocketServer(new SocketTransmitter(pair[1]));
			server.start();
			NetworkStream stream = new NetworkStream(pair[0]);
			// The request with an empty ID gets no reply, since the first reply read belongs to
			// request 2.
			request("", ".HardwareListProcessor", "getHardwareList").store(stream);
			request("2", ".NoSuchProcessor", "getHardwareList").store(stream);
			request("3", ".HardwareListProcessor", "noSuchFunction").store(stream);
			DDTP good = request("4", ".HardwareListProcessor", "getHardwareList");
			good.setPrimaryKey("pk-4");
			good.store(stream);

			DDTP res = new DDTP(stream);
			Assert.Equal("2", res.ResponseID);
			// The full message joins the reason and the context thrown by
			// Processor.processRequest.
			Assert.Equal("Unknown processor class: .NoSuchProcessor\r\nContext: Processor.processRequest", res.getException().getMessage());
			res = new DDTP(stream);
			Assert.Equal("3", res.ResponseID);
			Assert.Equal("Unknown processor function: noSuchFunction", res.getException().getReason());
			res = new DDTP(stream);
			Assert.Equal("4", res.ResponseID);
			Assert.Null(res.getException());
			// Processor.processRequest copies the request's primary key into the reply.
			Assert.Equal("pk-4", res.getPrimaryKey());
			ArrayList drives = new ArrayList();
			foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
			{
				drives.Add(drive.Name);
			}
			Assert.Equal(drives, (ArrayList) res.Return);

			pair[0].Close();
			// Waits up to 100 times 100 ms for the server to notice the closed peer.
			for (int i = 0; i < 100 && server.Connected; i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			Assert.False(server.Connected);
		}

		[Fact]
		public void StartingAgainEndsThePreviousWorker()
		{
			Socket[] pair = connectedPair();
			SocketServer server = new SocketServer(new SocketTransmitter(pair[1]));
			// Reads the private threadMain field so the first worker thread can be joined after
			// the second start.
			System.Reflection.FieldInfo field = typeof(SocketServer).GetField("threadMain", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			server.start();
			System.Threading.Thread first = ((MY_LIB.utils.ThreadClass) field.GetValue(server)).Instance;
			server.start();

			// The first worker must end within 5 seconds once start is called again.
			Assert.True(first.Join(5000));
			pair[0].Close();
		}

		[Fact]
		public void TransmitterClosesOnAMessageThatIsNotDDTP()
		{
			Socket[] pair = connectedPair();
			SocketTransmitter channel = new SocketTransmitter(pair[1]);
			// With nothing sent, a zero-timeout read gives null but leaves the channel open.
			Assert.Null(channel.getRequest(0));
			Assert.True(channel.Open);

			pair[0].Send(System.Text.Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n"));

			// Bytes that do not parse make the DDTP constructor throw. getRequest catches this by
			// closing the channel and returning null.
			Assert.Null(channel.getRequest(5000));
			Assert.False(channel.Open);
			pair[0].Close();
		}
	}
}
