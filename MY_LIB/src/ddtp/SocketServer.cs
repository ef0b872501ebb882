/*
 * Serves requests that arrive on one SocketTransmitter, using a worker thread. start launches Run,
 * which reads a DDTP request, hands it to Processor.processRequest and writes the result back on
 * the same channel as a response. Processing errors become an error response instead of ending the
 * loop. The loop stops once the channel is closed or a later start call has replaced threadMain.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using MY_LIB.utils;

namespace MY_LIB.ddtp
{
    public class SocketServer : IThreadRunnable
    {
        /// <summary>
        /// False when no channel was given or the channel has been closed; Run checks this before
        /// each request.
        /// </summary>
        public bool Connected
        {
            get{ return channel != null && channel.Open;}
        }
        private SocketTransmitter channel=null;

        public SocketServer(SocketTransmitter channel)
        {
            this.channel = channel;
        }

		private ThreadClass threadMain = null;
        
		/// <summary>
		/// Calling start again interrupts the previous worker before launching a new one; the
		/// previous worker ends before its next request, as it is no longer threadMain.
		/// </summary>
		public void  start()
        {
            if (threadMain != null)
            {
                threadMain.Interrupt();
            }
			threadMain = new ThreadClass(new ThreadStart(Run));
			threadMain.Start();
        }

        public void  Run()
        {
            while (Connected && threadMain.Instance == System.Threading.Thread.CurrentThread)
            {
                DDTP req = channel.getRequest(0);
                DDTP res = null;
                try
                {
                    if (req == null)
                    {
                        // The finally block still runs for this continue, so an empty poll waits
                        // one second before the next read.
                        continue;
                    }

                    res = Processor.processRequest(channel, req);

                }
                catch (Exception e)
                {
                    // Any failure becomes a response carrying the exception; other exception types
                    // are wrapped in an AppException with this context, so the client gets a
                    // message either way.
                    res = new DDTP();
                    if (e is AppException)
                    {
                        res.setException(e);
                    }
                    else
                    {
                        res.setException(new AppException(e.Message, "SocketServer.run", ""));
                    }
                }
                finally
                {
                    if (req != null)
                    {
                        try
                        {
                            String strReqId = req.RequestID;
                            // Requests without an ID get no response at all, and send errors are
                            // dropped so the loop keeps serving.
                            if (strReqId.Length > 0 && channel != null)
                            {
                                res.ResponseID = strReqId;
                                channel.sendResponse(res);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    }
}
