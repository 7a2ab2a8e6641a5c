/*
 * Pairs a required ver number with a repeated list of Transaction entries, in the same shape as
 * the incompleteTransactions list of ProductListAns.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class SavedTransactions
	{
		
		private uint _ver;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ver
		{
			get { return this._ver; }
			
			set { this._ver = value; }
		}
		
		/// <summary>
		/// The list is read-only and created here, so it is never null, and an empty list writes no
		/// field 2.
		/// </summary>
		private readonly List<Transaction> _trs = new List<Transaction>();
		[ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Transaction> trs
		{
			get { return this._trs; }
		}
	}
}
