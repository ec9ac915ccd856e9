/*
 * Plain socket IO for one NetSession. PollIn appends received bytes to the session's input buffer,
 * and PollOut sends pending output and drops the sent prefix. UpdateEvent runs the session's
 * receive and send callbacks and picks the next poll events. A failure records a CloseCode, clears
 * output and sets closing, and the next UpdateEvent closes the socket and reports POLLCLOSE.
 */
using System;
using App.Layout;

namespace LANRAREL.IO
{
	/**
	 * StreamIO, it's the normal network IO
	 * @version 1.0
	 */
	internal class StreamIO : NetIO 
	{
		public StreamIO(System.Net.Sockets.Socket sc, NetSession s) : base(sc, s) 
		{
			// The session is linked back to this IO before OnOpen runs.
			s.assoc_io = this;
			s.OnOpen();
		}

		internal override void PollIn()
		{
			try
			{
				/*
				 * 从ibuffer尾部位置开始接收数据，而不是从缓冲区的尾部开始接收数据，
				 * 主要是考虑：ibuffer中可能还有，OnRecv()未处理的数据片断，这时需要考虑不能破坏掉这些数据片断
				 */
				int maxcount = session.ibuffer.capacity() - session.ibuffer.size();
				byte[] in_bytes = new byte[maxcount];
				// For example, capacity 8192 with 3000 bytes unconsumed allows at most 5192 new
				// bytes.
				int recvcount = channel.Receive(in_bytes, maxcount, System.Net.Sockets.SocketFlags.None);
				// Zero bytes from Receive means the peer closed, which is recorded as
				// CLOSE_ONRECV.
				if (recvcount > 0)
				{
					session.ibuffer.insert(session.ibuffer.size(), in_bytes, 0, recvcount);
					return;
				}
				else 
				{
					Logger.PrintFormat("----------PollIn: recvcount={0}", new object[] { recvcount });
					session.errcode = CloseCode.CLOSE_ONRECV;
				}
				/*
				 * 10054 远程套接字被关闭，10052 在强制connect关闭时，返回10052
				 * WSAECONNRESET         10054L
				 * WSAENETRESET          10052L
				 */ 
			} 
			catch(System.Net.Sockets.SocketException e)
			{
				Logger.Print(e.StackTrace);
				Logger.Print(e.Message);
				//主动reset，或者非正常关闭，都表示与服务器的连接被reset
				if (e.ErrorCode == 10054 || e.ErrorCode == 10052)
				{
					session.errcode = CloseCode.CLOSE_ONRESET;
				} 
				else 
				{
					session.errcode = CloseCode.CLOSE_ONRECV;
				}
			} 
			catch(Exception e)
			{
				Logger.Print(e.StackTrace);
				Logger.Print(e.Message);
				session.errcode = CloseCode.CLOSE_ONRECV;
			}

			//当有异常时，简单处理就是，清空buffer：不处理缓冲区中残余的未经处理的数据
			session.obuffer.clear();
			session.closing = true;
		}

		internal override void PollOut()
		{
			try 
			{
				// OnSend runs first, so whatever it adds to obuffer goes out in this call.
				session.OnSend();
				int sendcount = channel.Send(session.obuffer.array(), session.obuffer.size(), System.Net.Sockets.SocketFlags.None);
				// A partial send is normal: with 100 bytes pending and 60 accepted, the first 60
				// are erased and 40 wait for the next POLLOUT.
				if (sendcount > 0)
				{
					//socket的发送buffer中，只能成功发送缓冲区的头一部分的数据
					//因而从缓冲区的尾部开始发送数据，是错误的
					session.obuffer.erase(0, sendcount);
					return;
				}
				else 
				{
					Logger.PrintFormat("----------PollOut: sendcount={0}", new object[] { sendcount });
					// Unlike PollIn, a zero count here is recorded as a reset.
					session.errcode = CloseCode.CLOSE_ONRESET;
				}
			} 
			catch(System.Net.Sockets.SocketException e)
			{
				Logger.Print(e.StackTrace);
				Logger.Print(e.Message);
				if (e.ErrorCode == 10054 || e.ErrorCode == 10052)
				{
					session.errcode = CloseCode.CLOSE_ONRESET;
				}
				else 
				{
					session.errcode = CloseCode.CLOSE_ONSEND;
				}
			} 
			catch(Exception e)
			{
				Logger.Print(e.StackTrace);
				Logger.Print(e.Message);
				session.errcode = CloseCode.CLOSE_ONSEND;
			}

			// The socket itself is closed later in UpdateEvent, not here.
			session.obuffer.clear();
			session.closing = true;
		}
			
		protected override PollIO.EventType UpdateEvent()
		{
			PollIO.EventType evts = new PollIO.EventType();

			lock (session.ilock)
			{
				if (session.ibuffer.size() > 0)
				{
					//在PollIn()中对ibuffer只进行增加数据的操作，也就是插入操作
					//OnRecv()对ibuffer只是取数据与删除数据的操作，
					//真正对链接的关闭，通过PollIn()设定的closing变量判断，可以解决静态崩溃问题
					session.OnRecv();
				}
				
				/* 在OnChallenge中，需要立即发送协议，因此每次都调用OnSend() */
				if (! session.closing)
					session.OnSend();
				
				if (session.obuffer.size() > 0)
				{
					evts.POLLOUT = true;
				}

				//关闭socket连接
				if (session.closing)
				{
					try 
					{
						// Close errors are ignored, and POLLCLOSE is reported either way.
						channel.Close();
					}
					catch (Exception)
					{}
					evts.POLLCLOSE = true;
				}

				//只有上面的数据回调完成后，才设置接收缓冲区有空闲的空间
				if (session.ibuffer.size() < session.ibuffer.capacity())
				{
					evts.POLLIN = true;
				}
			} //end of synchronized (session.ilock)
		
			return evts;
		}

	}
}
