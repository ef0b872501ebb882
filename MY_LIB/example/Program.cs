using System;
using System.Net;
using System.Net.Sockets;
using MY_LIB.ddtp;

namespace MY_LIB.example
{
	/// <summary>
	/// Serves one connection on 127.0.0.1 with SocketServer, then sends it a request for the drive
	/// list and one for a class that does not exist, and prints the replies.
	/// </summary>
	public class Program
	{
		public static void Main(System.String[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			client.Connect((IPEndPoint) listener.LocalEndpoint);
			Socket socket = listener.AcceptSocket();
			listener.Stop();
			new SocketServer(new SocketTransmitter(socket)).start();

			NetworkStream stream = new NetworkStream(client);
			DDTP req = new DDTP();
			req.RequestID = "1";
			req.ClassName = ".HardwareListProcessor";
			req.FunctionName = "getHardwareList";
			req.store(stream);
			DDTP res = new DDTP(stream);
			Console.WriteLine("ResponseID: " + res.ResponseID);
			Console.WriteLine("Return: " + System.String.Join(", ", ((System.Collections.ArrayList) res.Return).ToArray()));

			req.RequestID = "2";
			req.ClassName = ".UnknownProcessor";
			req.store(stream);
			res = new DDTP(stream);
			Console.WriteLine("ResponseID: " + res.ResponseID);
			Console.WriteLine("Error: " + res.getException().getMessage());
			client.Close();
		}
	}
}
