/*
 * Carries one remaining-time float, always written as a fixed 4-byte value whatever its size, five
 * bytes together with its key.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TimeAttackEndNoti
  {
    private float _restTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float restTime
    {
      get { return _restTime; }
      set { _restTime = value; }
    }
  }
}
