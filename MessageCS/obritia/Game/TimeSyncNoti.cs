/*
 * Sends the remaining time, which is always written, plus an optional juggernautBountyUp flag.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TimeSyncNoti
  {
    private float _restTime;
    private bool _juggernautBountyUp = (bool)false;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float restTime
    {
      get { return _restTime; }
      set { _restTime = value; }
    }

    /// <summary>
    /// While the flag is false it matches the declared default and is left off the wire, so a
    /// reader that sees no tag 2 keeps false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool juggernautBountyUp
    {
      get { return _juggernautBountyUp; }
      set { _juggernautBountyUp = value; }
    }
  }
}
