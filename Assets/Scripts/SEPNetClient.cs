using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

//---------------------------------
// SEPNetClient.cs
//
// 서버와의 TCP 연결 하나. 패킷은 헤더(8 byte, little endian) + protobuf 본문이다.
//   UInt16 본문 길이 | UInt16 메시지 번호 (ProtocolNumber) | UInt32 키 | 본문
// 받은 바이트는 버퍼에 모아 두고 RecvPacket 이 완성된 패킷을 하나씩 꺼낸다.
// (여러 패킷이 한번에 오거나 한 패킷이 나뉘어 와도 된다.)
//---------------------------------
public class SEPNetClient
{
	public const int HeaderSize = 8;

	// 코드가 부르는 포트 (로그인 9997, 상점 9995) -> 서버가 실제로 듣는 포트 (빈 포트에 띄운 서버 stand-in)
	public static readonly Dictionary<UInt16, UInt16> PortMap = new Dictionary<UInt16, UInt16>();

	public delegate void OnConnected(SocketError errorCode);
	public delegate void OnClosed();

	private Socket _socket = null;
	private OnClosed _onClosed = null;
	private volatile bool _connected = false;
	private string _errorMessage = string.Empty;
	private byte[] _recvBuffer = new byte[4096];
	private int _recvLength = 0;
	private object _lock = new object();

	public SEPNetClient()
	{
	}

	// 이미 연결된 소켓 (서버가 accept 한 소켓)
	public SEPNetClient(Socket socket)
	{
		_socket = socket;
		_socket.NoDelay = true;
		_connected = true;
	}

	public bool IsConnected()
	{
		return _connected;
	}

	public string GetErrorMessage()
	{
		return _errorMessage;
	}

	private Socket createSocket(string ip, UInt16 port, out IPEndPoint ep)
	{
		ep = null;
		IPAddress addr;
		if (!IPAddress.TryParse(ip, out addr))
		{
			IPAddress[] addrs = Dns.GetHostAddresses(ip);
			if (addrs.Length == 0)
				throw new SocketException((int)SocketError.HostNotFound);
			// The first resolved address is used. The socket's address family follows it, so an
			// IPv6-only host still gets a matching socket.
			addr = addrs[0];
		}
		UInt16 mapped;
		// A port listed in PortMap is swapped for its mapped value. Any other port is used as
		// given.
		ep = new IPEndPoint(addr, PortMap.TryGetValue(port, out mapped) ? mapped : port);
		Socket s = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
		s.NoDelay = true;
		return s;
	}

	// 연결 결과는 onConnected 로 (다른 스레드에서) 알린다. 시작도 못하면 false.
	public bool AsyncConnect(string ip, UInt16 port, OnConnected onConnected, OnClosed onClosed)
	{
		// Any earlier connection is closed first. If it was up, its onClosed fires.
		Close();
		IPEndPoint ep;
		Socket s;
		try
		{
			s = createSocket(ip, port, out ep);
		}
		catch (Exception e)
		{
			_errorMessage = e.Message;
			return false;
		}

		lock (_lock)
		{
			_socket = s;
			_onClosed = onClosed;
			_recvLength = 0;
		}
		s.BeginConnect(ep, delegate(IAsyncResult ar) {
			SocketError error = SocketError.Success;
			try
			{
				s.EndConnect(ar);
			}
			catch (SocketException e)
			{
				error = e.SocketErrorCode;
				_errorMessage = e.Message;
			}
			catch (Exception e)
			{
				error = SocketError.OperationAborted;
				_errorMessage = e.Message;
			}
			lock (_lock)
			{
				// A result for a socket that a later connect has already replaced must not change
				// _connected. onConnected is still called for it.
				if (_socket == s)
					_connected = (error == SocketError.Success);
			}
			if (onConnected != null)
				onConnected(error);
		}, null);
		return true;
	}

	public bool Connect(string ip, UInt16 port, OnClosed onClosed)
	{
		Close();
		try
		{
			IPEndPoint ep;
			Socket s = createSocket(ip, port, out ep);
			s.Connect(ep);
			lock (_lock)
			{
				_socket = s;
				_onClosed = onClosed;
				_recvLength = 0;
				_connected = true;
			}
			return true;
		}
		catch (Exception e)
		{
			_errorMessage = e.Message;
			return false;
		}
	}

	/// <summary>
	/// The length is a UInt16, so a body can be at most 65535 bytes. The packet is 8 header bytes
	/// plus the body, so a 100-byte body goes out as 108 bytes.
	/// </summary>
	public bool SendPacket(UInt16 type, UInt32 key, byte[] buffer, UInt16 length, bool udp = false)
	{
		// UDP 채널은 없다: 모두 TCP 로 보낸다.
		if (!_connected)
			return false;

		byte[] packet = new byte[HeaderSize + length];
		BitConverter.GetBytes(length).CopyTo(packet, 0);
		BitConverter.GetBytes(type).CopyTo(packet, 2);
		BitConverter.GetBytes(key).CopyTo(packet, 4);
		Buffer.BlockCopy(buffer, 0, packet, HeaderSize, length);
		try
		{
			_socket.Send(packet);
			return true;
		}
		catch (Exception e)
		{
			_errorMessage = e.Message;
			disconnected();
			return false;
		}
	}

	// 완성된 패킷 하나의 본문을 준다. 아직 없으면 null.
	public MemoryStream RecvPacket(ref UInt16 type)
	{
		receive();

		if (_recvLength < HeaderSize)
			return null;
		// Nothing is taken until the header and the whole body are buffered. A 20-byte body needs
		// 28 bytes.
		int length = BitConverter.ToUInt16(_recvBuffer, 0);
		if (_recvLength < HeaderSize + length)
			return null;

		type = BitConverter.ToUInt16(_recvBuffer, 2);
		byte[] body = new byte[length];
		Buffer.BlockCopy(_recvBuffer, HeaderSize, body, 0, length);
		// The bytes left over move to the front, so the next header always starts at offset 0.
		_recvLength -= HeaderSize + length;
		Buffer.BlockCopy(_recvBuffer, HeaderSize + length, _recvBuffer, 0, _recvLength);
		return new MemoryStream(body);
	}

	private void receive()
	{
		if (!_connected)
			return;
		try
		{
			while (_socket.Available > 0)
			{
				// The buffer grows to at least double its size, or to exactly what is waiting if
				// that is more. With 4096 bytes, 4000 of them held and 500 available, it becomes
				// 8192.
				if (_recvBuffer.Length - _recvLength < _socket.Available)
					Array.Resize(ref _recvBuffer, Math.Max(_recvBuffer.Length * 2, _recvLength + _socket.Available));
				_recvLength += _socket.Receive(_recvBuffer, _recvLength, _recvBuffer.Length - _recvLength, SocketFlags.None);
			}
			// 읽을 수 있다는데 받을 것이 없으면 상대가 끊은 것이다.
			if (_socket.Poll(0, SelectMode.SelectRead) && _socket.Available == 0)
				disconnected();
		}
		catch (Exception e)
		{
			_errorMessage = e.Message;
			disconnected();
		}
	}

	private void disconnected()
	{
		OnClosed onClosed;
		lock (_lock)
		{
			// This guard makes onClosed fire at most once per connection, even when a send and a
			// receive fail at about the same time.
			if (!_connected)
				return;
			_connected = false;
			onClosed = _onClosed;
			try { _socket.Close(); } catch (Exception) { }
		}
		// The callback runs outside the lock, so it can call back into this client.
		if (onClosed != null)
			onClosed();
	}

	// 보낼 것을 다 보내고 닫는다.
	public void Close()
	{
		Socket s = _socket;
		if (s == null)
			return;
		if (_connected)
		{
			try { s.Shutdown(SocketShutdown.Both); } catch (Exception) { }
		}
		// A deliberate close also fires onClosed if the connection was up. This happens before the
		// socket is cleared.
		disconnected();
		lock (_lock)
		{
			s.Close();
			_socket = null;
			_recvLength = 0;
		}
	}
}
