/*
 * Sends one required cscode string, length-prefixed UTF-8 under tag 1, to ask for a device login
 * check.
 */
using ProtoBuf;

namespace obritia.Login
{
  [global::ProtoBuf.ProtoContract()]
  public class CheckDeviceLoginReq
  {
    private string _cscode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cscode
    {
      get { return _cscode; }
      set { _cscode = value; }
    }
  }
}
