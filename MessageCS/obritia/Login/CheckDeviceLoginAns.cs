/*
 * Answers a device login check with a required error code and an optional cscode string that is
 * left off the wire while it is empty.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Login
{
  [global::ProtoBuf.ProtoContract()]
  public class CheckDeviceLoginAns
  {
    private CheckDeviceLoginAns.Error _errorCode;
    private string _cscode = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CheckDeviceLoginAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cscode
    {
      get { return _cscode; }
      set { _cscode = value; }
    }

    public enum Error
    {
      /// <summary>
      /// Four naming sets reuse 0 to 2. The 0 names are E_SAVEDATA_EXIST, NoDevice, Ok and NOERROR;
      /// the 1 names are E_SAVEDATA_NOT_EXIST, HasDevice, Invalid and UNKNOWN_DEVICE; the 2 names
      /// are E_SYSTEM, BlockVersion and AlreadyLogin. A switch cannot list two aliases of the same
      /// value as separate cases.
      /// </summary>
      E_SAVEDATA_EXIST = 0,
      E_SAVEDATA_NOT_EXIST = 1,
      E_SYSTEM = 2,
      NoDevice = 0,
      HasDevice = 1,
      BlockVersion = 2,
      Ok = 0,
      Invalid = 1,
      AlreadyLogin = 2,
      NOERROR = 0,
      UNKNOWN_DEVICE = 1,
    }
  }
}
