/*
 * Reports a ban with a required reason and an optional message that is omitted while it is empty.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Login
{
  [global::ProtoBuf.ProtoContract()]
  public class BanNoti
  {
    private BanNoti.Reason _reason;
    private string _msg = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BanNoti.Reason reason
    {
      get { return _reason; }
      set { _reason = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }

    public enum Reason
    {
      /// <summary>
      /// Three naming sets share 0 and 1: E_DUP_ID, TemporaryBan and PlatformChange are 0, and
      /// E_ADMIN, PermanentBan and AccountChange are 1, so a received value matches every name in
      /// its set.
      /// </summary>
      E_DUP_ID = 0,
      E_ADMIN = 1,
      TemporaryBan = 0,
      PermanentBan = 1,
      PlatformChange = 0,
      AccountChange = 1,
    }
  }
}
