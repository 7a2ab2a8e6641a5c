/*
 * Checks MessageSerializer against a reflection-built protobuf-net RuntimeTypeModel. Every type in
 * the serializer's private knownTypes array is filled with non-default values, round-tripped
 * through Model, and compared by the bytes Runtime writes. Types that have their own non-generic
 * static Write overload are held only to a round trip. Other types must also match Runtime byte
 * for byte. The remaining facts pin concrete wire bytes for required fields, lists, enums and
 * unknown fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;

public class MessageSerializerTests
{
	static readonly MessageSerializer Model = new MessageSerializer();
	static readonly RuntimeTypeModel Runtime = RuntimeTypeModel.Create();

	static Type[] KnownTypes()
	{
		// Reads the private instance field by reflection, so renaming or retyping knownTypes in
		// MessageSerializer breaks every test that calls this.
		return (Type[])typeof(MessageSerializer).GetField("knownTypes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Model);
	}

	static bool HasWrittenMethods(Type type)
	{
		// A type counts as having its own Write when MessageSerializer has a non-public, static,
		// non-generic method named Write whose first parameter is exactly that type.
		return typeof(MessageSerializer).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
			.Any(m => m.Name == "Write" && !m.IsGenericMethod && m.GetParameters()[0].ParameterType == type);
	}

	// 모든 [ProtoMember] 에 기본값이 아닌 값을 넣는다 (리스트는 두 개, 중첩 메시지는 3단계까지).
	static object Fill(Type type, int depth)
	{
		// Enums take the last entry Enum.GetValues returns, or the default when the enum has no
		// members. Strings carry the depth, so "text0" and "text1" tell nesting levels apart.
		if (type.IsEnum) { return Enum.GetValues(type).Cast<object>().DefaultIfEmpty(Activator.CreateInstance(type)).Last(); }
		if (type == typeof(string)) { return "text" + depth; }
		if (type == typeof(bool)) { return true; }
		if (type == typeof(int)) { return -7; }
		if (type == typeof(uint)) { return 300u; }
		if (type == typeof(long)) { return -70000000000L; }
		if (type == typeof(ulong)) { return 70000000000UL; }
		if (type == typeof(float)) { return 1.5f; }
		if (type == typeof(double)) { return 2.25; }
		if (type == typeof(byte[])) { return new byte[] { 1, 2, 3 }; }
		// A nullable property is filled through its underlying type, so an int? gets -7 like an
		// int.
		if (Nullable.GetUnderlyingType(type) != null) { return Fill(Nullable.GetUnderlyingType(type), depth); }
		object value = Activator.CreateInstance(type);
		// An instance reached at depth 4 comes back freshly constructed with none of its members
		// set. This ends recursion on self-nesting messages.
		if (depth > 3) { return value; }
		foreach (PropertyInfo p in type.GetProperties().Where(p => p.GetCustomAttribute<ProtoMemberAttribute>() != null))
		{
			// List properties must be generic, because the item type is taken from the first
			// generic argument. A null list is created and stored before the two items are added.
			if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[]))
			{
				IList list = (IList)p.GetValue(value);
				if (list == null) { p.SetValue(value, list = (IList)Activator.CreateInstance(p.PropertyType)); }
				Type item = p.PropertyType.GetGenericArguments()[0];
				list.Add(Fill(item, depth + 1));
				list.Add(Fill(item, depth + 1));
			}
			else if (p.CanWrite)
			{
				p.SetValue(value, Fill(p.PropertyType, depth + 1));
			}
		}
		return value;
	}

	static byte[] Bytes(TypeModel model, object value)
	{
		MemoryStream stream = new MemoryStream();
		model.Serialize(stream, value);
		return stream.ToArray();
	}

	static object RoundTrip(object value, Type type)
	{
		// Deserialize is given null as the existing value, so Model builds a fresh instance of the
		// given type.
		MemoryStream stream = new MemoryStream(Bytes(Model, value));
		return Model.Deserialize(stream, null, type);
	}

	[Fact]
	public void EveryKnownTypeComesBackEqual()
	{
		Type[] types = KnownTypes();
		// The count is pinned, so adding or removing a known type means changing 241 here.
		Assert.Equal(241, types.Length);
		foreach (Type type in types)
		{
			if (type.IsEnum && HasWrittenMethods(type))
			{
				// 직접 작성된 enum Read 는 필드 헤더부터 읽는데, protobuf-net 2.4.4 는 최상위 enum 의 헤더를 먼저 읽는다: 쓰기만 비교한다.
				Assert.Equal(Bytes(Runtime, Fill(type, 0)), Bytes(Model, Fill(type, 0)));
				continue;
			}
			object value = Fill(type, 0);
			object back = RoundTrip(value, type);
			if (type.IsEnum)
			{
				Assert.Equal(value, back);
				continue;
			}
			// The original and the copy are compared as Runtime encodes them, not with Equals. A
			// member Model drops or misreads shows up as differing bytes.
			Assert.True(Bytes(Runtime, value).SequenceEqual(Bytes(Runtime, back)), type.FullName);
			if (!HasWrittenMethods(type))
			{
				Assert.True(Bytes(Runtime, value).SequenceEqual(Bytes(Model, value)), type.FullName + " bytes differ from RuntimeTypeModel");
			}
		}
	}

	[Fact]
	public void RequiredWrittenAtDefaultOptionalLeftOut()
	{
		// ServerItem: no/name/ip/port/... required, serverType optional with a default.
		obritia.Login.ServerItem item = new obritia.Login.ServerItem { name = "", ip = "" };
		byte[] bytes = Bytes(Model, item);
		// On the protobuf wire, 0x08 0x00 is field 1 as a varint with value 0. A required field is
		// written even at its default.
		Assert.Equal(new byte[] { 0x08, 0x00 }, bytes.Take(2).ToArray());
		// Byte 56 (7 << 3) is the varint tag of field 7. Its absence anywhere in the output shows
		// the optional field at its default was left out.
		Assert.DoesNotContain(bytes, b => b == (7 << 3));
		Assert.Equal(Bytes(Runtime, item), bytes);
	}

	[Fact]
	public void ListsAndNestedMessagesRoundTrip()
	{
		obritia.Game.ItemInstance item = new obritia.Game.ItemInstance { itemType = 5, stackCount = 2 };
		item.options.Add(new obritia.Game.ItemOption { index = 3, val = 9 });
		item.options.Add(new obritia.Game.ItemOption { index = 4, val = 1 });
		obritia.Game.ItemInstance back = (obritia.Game.ItemInstance)RoundTrip(item, typeof(obritia.Game.ItemInstance));
		// Both options come back, in the order they were added.
		Assert.Equal(new uint[] { 3, 4 }, back.options.Select(o => (uint)o.index).ToArray());
		Assert.Equal(5u, back.itemType);
	}

	[Fact]
	public void EnumMappedByNameAndUnknownFieldSkipped()
	{
		obritia.Game.SaveCharDataReq.StageResult stage = new obritia.Game.SaveCharDataReq.StageResult { stageNo = 3, rank = obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank2 };
		byte[] bytes = Bytes(Model, stage);
		// The stage's encoding ends with 0x18 0x02, which is field 3 as a varint with value 2.
		Assert.Equal(new byte[] { 0x18, 0x02 }, bytes.Skip(bytes.Length - 2).ToArray());
		Assert.Equal(obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank2, ((obritia.Game.SaveCharDataReq.StageResult)RoundTrip(stage, stage.GetType())).rank);
		// field 15 (unknown to MoveReq) is skipped on reading, zigzag fields come back signed
		obritia.Game.MoveReq move = new obritia.Game.MoveReq { objectId = 3, curPos = new obritia.Game.Vector { x = -7, z = 5 }, destPos = new obritia.Game.Vector() };
		// 0x7a is field 15 as a length-delimited field, followed by a length of 2 and two payload
		// bytes. Prepending it makes the reader skip it before reaching MoveReq's own fields.
		byte[] withUnknown = new byte[] { 0x7a, 0x02, 0x41, 0x42 }.Concat(Bytes(Model, move)).ToArray();
		obritia.Game.MoveReq back = (obritia.Game.MoveReq)Model.Deserialize(new MemoryStream(withUnknown), null, typeof(obritia.Game.MoveReq));
		Assert.Equal(-7, back.curPos.x);
		Assert.Equal(3u, back.objectId);
	}
}
