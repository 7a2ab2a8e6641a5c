/*
 * Request to save a whole JDSaveData_v1 record, keyed by an id and a version string, with an
 * autosave flag. Every field is required, so the flag is written even when false.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveDataReq
    {
        private string _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _ver;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ver
        {
            get { return _ver; }
            set { _ver = value; }
        }
        /// <summary>
        /// The full save record travels as a nested message under tag 3. On a new instance it has
        /// no initializer and is null.
        /// </summary>
        private JDSaveData_v1 _data;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public JDSaveData_v1 data
        {
            get { return _data; }
            set { _data = value; }
        }
        private bool _autoSave;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool autoSave
        {
            get { return _autoSave; }
            set { _autoSave = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021
