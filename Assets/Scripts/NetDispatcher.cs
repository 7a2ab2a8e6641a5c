/*
 * Maps packet ids to handlers, one handler per id, and Dispatch calls the one for a received id
 * with its stream, returning false when nothing is registered for it.
 */
using System;
using System.Collections.Generic;
using System.IO;

//---------------------------------
// NetDispatcher.cs
//
// 메시지 번호별로 받은 패킷을 처리할 함수를 부른다.
//---------------------------------
public class NetDispatcher
{
	public delegate void PacketHandler(MemoryStream s);

	private Dictionary<UInt16, PacketHandler> _handlers = new Dictionary<UInt16, PacketHandler>();

	public void AddPacketHandler(UInt16 id, PacketHandler handler)
	{
		_handlers[id] = handler;
	}

	// 처리할 함수가 없으면 false
	public bool Dispatch(UInt16 id, MemoryStream s)
	{
		PacketHandler handler;
		if (!_handlers.TryGetValue(id, out handler))
			return false;
		handler(s);
		return true;
	}
}
