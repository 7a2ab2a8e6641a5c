/*
 * Carries one required trigger name, written as a length-prefixed UTF-8 string under tag 1.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TriggerNoti
  {
    private string _triggerName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string triggerName
    {
      get { return _triggerName; }
      set { _triggerName = value; }
    }
  }
}
