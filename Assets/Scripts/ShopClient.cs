/*
 * Keeps one connection from the game client to a shop server, builds the in-memory product
 * catalogue from a CSV text asset, and turns game actions such as buying, enchanting, composing,
 * gifts, gacha, chat, save/load and character creation into serialized protocol messages. Every
 * send method serializes into one shared MemoryStream and passes its bytes to the socket. Update
 * polls the socket each frame and hands each received packet to a dispatcher whose handlers are
 * registered in Start. Each handler deserializes its answer and invokes the callback stored by the
 * matching send method. Init starts Process_Connect; Update retries while _retainConnection is
 * set, and a successful connect sends the login request, then either a product list request or
 * offline purchase records, and starts a five-second keep-alive loop. Each callback slot holds one
 * callback, so a second request of the same kind replaces the first one's callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using PridaRix;
using obritia.Common;
using obritia.Game;
using obritia.Login;
using obritia.Shop;
using TorchItemDef;
using ProtocolNumber = obritia.MessageId.MessageId;

/// <summary>
/// Unity component kept alive across scene loads by Awake; all other code reaches it through the
/// static Instance property.
/// </summary>
public class ShopClient : MonoBehaviour
{
	/// <summary>
	/// CSV text holding both the "ProductTable" and "IAPIDTable" tables; it is parsed once by
	/// initProducts when Start runs.
	/// </summary>
	public TextAsset	_assetShopProductTable;

	/// <summary>
	/// Visible products in table order; rows whose disable column is 1 are skipped and never appear
	/// here.
	/// </summary>
	public List<ProductInfo>	_products = new List<ProductInfo>();
	/// <summary>
	/// Products that have a store id, keyed by that id. Each store id may belong to at most one
	/// visible product row, because Dictionary.Add throws on a repeated key.
	/// </summary>
	private Dictionary<string, ProductInfo>	_cashProducts = new Dictionary<string, ProductInfo>();
	/// <summary>
	/// True from a started async connect until it completes, is closed, or Disconnect runs; Update
	/// checks it so that it does not start a second Process_Connect.
	/// </summary>
	private bool	isConnecting_ = false;
	private SEPNetClient sock = new SEPNetClient();
	/// <summary>
	/// Signaled by OnConnected, whether the attempt succeeded or failed, and by Disconnect.
	/// Process_Connect polls it once per frame rather than blocking the main thread.
	/// </summary>
	private AutoResetEvent asyncConnectEvent_ = new AutoResetEvent(false);
	private NetDispatcher dispatcher_ = new NetDispatcher();
	/// <summary>
	/// The serializer and send stream are shared by every send method. Serialize rewinds the stream
	/// to 0, and each send passes Position as the length, so leftover bytes from an earlier, longer
	/// message are not sent.
	/// </summary>
	private MessageSerializer serializer_ = new MessageSerializer();
	private MemoryStream sendStream_ = new MemoryStream();
	/// <summary>
	/// Each delegate and field pair in this class holds the caller's callback for one answer type.
	/// The next request of that kind overwrites it, and the matching OnMessage_ handler reads it.
	/// </summary>
	public delegate void OnProductListAns(ProductListAns ans);
	private OnProductListAns 	productListCallback_ = null;
	public delegate void OnProductBuyAns(ProductBuyAns ans);
	private OnProductBuyAns 	productBuyCallback_ = null;
	public delegate void OnEnchantItemAns(EnchantItemAns ans);
	private OnEnchantItemAns 	enchantItemCallback_ = null;
	public delegate void OnBuyTowerKeyAns(BuyTowerKeyAns ans);
	private OnBuyTowerKeyAns 	_buyTowerKeyAns = null;
	public delegate void OnComposeItemAns(ComposeItemAns ans);
	private OnComposeItemAns 	composeItemCallback_ = null;
	private static ShopClient _instance = null;
	private Network.ServerInfo _serverInfo = null;
	private string ip_ = "192.168.0.1";
	private UInt16 port_ = 9995;
	/// <summary>
	/// Set from the login answer or from a switch-chat answer that turns chat on. Zero means no
	/// room, and SendChatReq refuses to send while it is zero.
	/// </summary>
	private UInt32 _chatRoomId = 0;
	/// <summary>
	/// Set by Init and Connect and cleared by Uninit; Update reconnects automatically only while
	/// this is true.
	/// </summary>
	private bool _retainConnection = false;
	private List<string> _notices = null;
	/// <summary>
	/// True after a successful ShopLoginAns and cleared by OnClosed.
	/// </summary>
	private bool _logined = false;
	private bool _needSendDailyReport = false;
	/// <summary>
	/// Rewritten on every ShopLoginAns: true only when that answer's error code is BLOCK_CHINA_IP.
	/// </summary>
	private bool _blockChinaIp = false;
	/// <summary>
	/// Gates all work in Update, including packet receiving. It is cleared by Uninit and by a
	/// failed account-based login.
	/// </summary>
	private bool _inited = false;

	/// <summary>
	/// Column indexes into IAPIDTable rows; loadIAPIdList reads only the key and Google columns.
	/// </summary>
	private enum IAPTableRow
	{
		e_iapKey = 0,
		e_iapIOS = 1,
		e_iapGoogle = 2,
		e_iapDollarPrice = 3,
		e_iapYuanPrice = 4,
	}

	/// <summary>
	/// Column indexes into ProductTable rows. The piece price column is read only when a row is
	/// long enough to contain it, so tables without that last column still load.
	/// </summary>
	private enum ProductTableRow
	{
		e_Code = 0,
		e_ClassType = 1,
		e_Disable = 2,
		e_PriceBP = 3,
		e_PriceGem = 4,
		e_PriceGold = 5,
		e_IAP_ID = 6,
		e_IconName = 7,
		e_Item1 = 8,
		e_Item2 = 9,
		e_Item3 = 10,
		e_Item4 = 11,
		e_Item5 = 12,
		e_DescKo = 13,
		e_DescEn = 14,
		e_DescJp = 15,
		e_DescCs = 16,
		e_DescCt = 17,
		e_ForceServer = 18,
		e_PriceDollar = 19,
		e_PricePiece = 20,
	}

	/// <summary>
	/// Returns the instance registered by Awake; before Awake has run, it falls back to a scene
	/// search, which yields null when no ShopClient exists.
	/// </summary>
	public static ShopClient Instance
	{
		get {
			if (null == _instance)
				_instance = FindObjectOfType(typeof(ShopClient)) as ShopClient;
			return _instance;
		}
	}

	/// <summary>
	/// Exposes only the last three decimal digits of the room id; for example, a room id of 12034
	/// gives 34.
	/// </summary>
	public uint		ChatRoomNo
	{
		get {
			return _chatRoomId % 1000;
		}
	}
	
	public bool		IsChinaIp {
		get {
			return _blockChinaIp;
		}
	}

	public SEPNetClient		GetSocket()
	{		
		return sock;
	}

	/// <summary>
	/// Rewinds the shared stream and writes the message from position 0, leaving Position at the
	/// message length that the send methods then pass on.
	/// </summary>
	private void Serialize(object req)
	{
		sendStream_.Position = 0;
		serializer_.Serialize(sendStream_, req);
	}

	/// <summary>
	/// The as-cast yields null when the stream decodes to an object that is not a T.
	/// </summary>
	private T Deserialize<T>(MemoryStream s) where T : class
	{
		return serializer_.Deserialize(s, null, typeof(T)) as T;
	}
	
	/// <summary>
	/// Registers this component as the instance and keeps it alive across scene loads, so the
	/// connection and the catalogue persist between scenes.
	/// </summary>
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Maps each product code to its Google store id. uint.Parse throws on a non-numeric or empty
	/// key cell (a null cell formats as ""), and Add throws on a repeated code.
	/// </summary>
	private Dictionary<uint, string> loadIAPIdList(CSVTableReader reader)
	{
		Dictionary<uint, string>	iapIdList = new Dictionary<uint, string>();
		var table = reader.GetTable("IAPIDTable");
		foreach( var row in table )
		{
			uint	productCode;
			productCode = uint.Parse(string.Format("{0}", row[(int)IAPTableRow.e_iapKey]));
			string	androidIapId = string.Format("{0}", row[(int)IAPTableRow.e_iapGoogle]);
			iapIdList.Add(productCode, androidIapId);
		}
		return iapIdList;
	}

	/// <summary>
	/// Fills _products and _cashProducts from the CSV and registers every store id with IAPManager,
	/// then starts the inventory query, which waits for IAPManager to finish initializing.
	/// </summary>
	private void initProducts()
	{
		// Runs first so that the AddProductId calls below go to an initialized manager.
		IAPManager.Instance.Init();

		CSVTableReader	reader = new CSVTableReader(_assetShopProductTable.text);
		var table = reader.GetTable("ProductTable");
		Dictionary<uint, string> processedIapIdList = loadIAPIdList(reader);

		foreach( var row in table )
		{
			// Parsed with int.Parse, so every row needs a numeric disable cell or loading throws.
			int	hide = int.Parse(string.Format("{0}", row[(int)ProductTableRow.e_Disable]));
			if(hide == 1)
				continue;

			ProductInfo	pd = new ProductInfo();
			pd.productCode = uint.Parse(string.Format("{0}", row[(int)ProductTableRow.e_Code]));
			pd.classType = uint.Parse(string.Format("{0}", row[(int)ProductTableRow.e_ClassType]));

			// Empty or non-numeric price cells leave that price at its default; the temporary
			// variable is reused for every price and for item types below.
			uint	price;
			if (uint.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PriceBP]), out price))
				pd.bpPrice = price;
			if (uint.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PriceGem]), out price))
				pd.gemPrice = price;
			if (uint.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PriceGold]), out price))
				pd.goldPrice = price;
			if (row.Length > (int)ProductTableRow.e_PricePiece && uint.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PricePiece]), out price))
				pd.piecePrice = price;

			// Only products listed in IAPIDTable become cash products; the others get an empty
			// store id, which later excludes them from _cashProducts and from the dollar price.
			if (processedIapIdList.ContainsKey(pd.productCode))
			{
				pd.iapId = processedIapIdList[pd.productCode];
				IAPManager.Instance.AddProductId(pd.iapId);
			}
			else
			{
				pd.iapId = string.Empty;
			}
			pd.iconName = string.Format("{0}", row[(int)ProductTableRow.e_IconName]);

			// Each item cell has the form "type*count": "1203*5" gives type 1203 with a stack of
			// 5, and "1203" gives a stack of 1. A non-numeric type skips the cell, while a
			// non-numeric count throws in uint.Parse.
			for(int i = (int)ProductTableRow.e_Item1; i <= (int)ProductTableRow.e_Item5; ++i)
			{
				if(row[i] == null)
					continue;
				string	s = string.Format("{0}", row[i]);
				if(s.Length == 0)
					continue;
				string[]	pair = s.Split('*');
				ItemInfo	ii = new ItemInfo();
				if(!uint.TryParse(pair[0], out price))
					continue;
				ii.itemType = price;
				if(pair.Length == 1)
					ii.stackCount = 1u;
				else
					ii.stackCount = uint.Parse(pair[1]);			

				pd.items.Add(ii);
			}

			// Picks the description column for the current language. For any language outside
			// these five the text stays empty, which leaves the product name empty.
			string	desc = string.Empty;
			switch(TorchStringTable.GetLangId())
			{
			case TorchStringTable.LangID.e_Korean:	desc = string.Format("{0}", row[(int)ProductTableRow.e_DescKo]);	break;
			case TorchStringTable.LangID.e_English:	desc = string.Format("{0}", row[(int)ProductTableRow.e_DescEn]);	break;
			case TorchStringTable.LangID.e_Japanese:	desc = string.Format("{0}", row[(int)ProductTableRow.e_DescJp]);	break;
			case TorchStringTable.LangID.e_Chinese_Simplified:	desc = string.Format("{0}", row[(int)ProductTableRow.e_DescCs]);	break;
			case TorchStringTable.LangID.e_Chinese_Traditional:	desc = string.Format("{0}", row[(int)ProductTableRow.e_DescCt]);	break;
			}
			// Turns the two-character sequence backslash-n into a real line break. The first line
			// becomes the name and the second the description, and any further lines are dropped;
			// for example, "Gem Pack\\n100 gems" gives name "Gem Pack" and desc "100 gems".
			desc = desc.Replace("\\n", "\n");
			string[]	descParts = desc.Split('\n');
			pd.name = descParts[0];
			if(descParts.Length > 1)
				pd.desc = descParts[1];

			// Any nonzero integer means true; an empty or unparsable cell leaves fsv at 0, which
			// means false.
			int	fsv = 0;
			int.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_ForceServer]), out fsv);
			pd.forceServer = fsv == 0 ? false : true;

			// The dollar price is read only for products with a store id; for all others, and for
			// unparsable cells, it stays 0.
			int _dollarPrice = 0;
			if (0 < pd.iapId.Length)
			{
				int.TryParse(string.Format("{0}", row[(int)ProductTableRow.e_PriceDollar]), out _dollarPrice);

				_cashProducts.Add(pd.iapId, pd);
			}

			pd.dollarPrice = (uint)_dollarPrice;

			_products.Add(pd);
		}
		// Started by name so the coroutine can be located by that name elsewhere.
		StartCoroutine("Process_QueryInventory");
	}

	/// <summary>
	/// Linear scan: returns true as soon as the item type appears in any product with a nonzero
	/// gold price, and false when no such product contains it.
	/// </summary>
	public bool		IsGoldItem(ItemType itemType)
	{
		foreach(ProductInfo pi in _products)
		{
			if(pi.goldPrice == 0)
				continue;
			foreach(ItemInfo ii in pi.items)
			{
				if(ii.itemType == (uint)itemType)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks every 0.1 seconds until IAPManager reports it is initialized, then queries the store
	/// inventory only if purchasing is possible.
	/// </summary>
	private IEnumerator Process_QueryInventory()
	{
		while (!IAPManager.Instance.IsInited()) {
			yield return new WaitForSeconds(0.1f);
		}

		if (IAPManager.Instance.CanPurchase()) {
			IAPManager.Instance.QueryInventory();
		}
	}

	/// <summary>
	/// Returns null for an unknown store id.
	/// </summary>
	public ProductInfo GetCashProduct(string productId)
	{
		ProductInfo _product = null;
		_cashProducts.TryGetValue(productId, out _product);

		return _product;
	}

	/// <summary>
	/// Resets the event before starting, so a signal left over from an earlier attempt cannot end
	/// Process_Connect's wait early. isConnecting_ is set only when the socket accepts the attempt.
	/// </summary>
	bool AsyncConnect()
	{
		TorchLogger.Log("AsyncConnect to " + ip_ + ":" + port_);
		asyncConnectEvent_.Reset();
		if(sock.AsyncConnect(ip_, port_, OnConnected, OnClosed) == false)
		{
			TorchLogger.LogError("Fail to connect shop server: " + sock.GetErrorMessage());
			return false;
		}
		isConnecting_ = true;
		return true;
	}

	/// <summary>
	/// If a connect is pending, it signals the event so that any wait on it ends, then clears the
	/// pending flag.
	/// </summary>
	public void Disconnect()
	{
		TorchLogger.Log("Close socket to shop server");
		sock.Close();
		if (isConnecting_)
		{
			asyncConnectEvent_.Set();
			isConnecting_ = false;
		}
	}
	
	/// <summary>
	/// Builds the catalogue, then maps each incoming protocol number to its handler; Update
	/// dispatches received packets through these mappings.
	/// </summary>
	void Start()
	{
		initProducts();
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ShopLoginAns, OnMessage_ShopLoginAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ProductBuyAns, OnMessage_ProductBuyAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ProductListAns, OnMessage_ProductListAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.PurchaseSyncAns, OnMessage_PurchaseSyncAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.EnchantItemAns, OnMessage_EnchantItemAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ComposeItemAns, OnMessage_ComposeItemAns);
		// Chat messages pushed by the server arrive under the same protocol number as the outgoing
		// chat request.
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ChatReq, OnMessage_ChatReq);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.CheckGiftAns, OnMessage_CheckGiftAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.PurchaseVerificationAns, OnMessage_PurchaseVerificationAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.OpGiftNoti, OnMessage_OpGiftNoti);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.OpRecvGiftAns, OnMessage_OpRecvGiftAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.OpenGachaAns, OnMessage_OpenGachaAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.KeepAliveReq, OnMessage_KeepAliveReq);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.SaveCharDataAns, OnMessage_SaveCharDataAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.LoadCharDataAns, OnMessage_LoadCharDataAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.BuySkillAns, OnMessage_BuySkillAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.GetNoticeAns, OnMessage_GetNoticeAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.RemoveItemAns, OnMessage_RemoveItemAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.ResurrectNoti, OnMessage_ResurrectNoti);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.CreateCharAns, OnMessage_CreateCharAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.DeleteCharAns, OnMessage_DeleteCharAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.SwitchChatAns, OnMessage_SwitchChatAns);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.BanNoti, OnMessage_BanNoti);
		dispatcher_.AddPacketHandler((UInt16)ProtocolNumber.SaveDataMoveRegisterAns, OnMessage_MoveDataToAccountAns);
	}

	/// <summary>
	/// Takes the server IP from Network and starts connecting. When no server info exists, no
	/// connection is started and _retainConnection stays false, but _inited is still set, so Update
	/// polls the socket.
	/// </summary>
	public void Init()
	{
		_inited = true;

		JDGameData.GetInstallId();

		_serverInfo = Network.Instance.GetServerInfo();
		if (_serverInfo != null)
		{
			ip_ = _serverInfo._serverIp;
			_retainConnection = true;
			StartCoroutine("Process_Connect");
		}
	}

	/// <summary>
	/// Clears the retain flag first so Update cannot restart the connection, and stops the
	/// coroutine before closing so it does not act on the closed socket.
	/// </summary>
	public void Uninit()
	{
		_retainConnection = false;

		StopCoroutine("Process_Connect");
		Disconnect();

		_inited = false;
	}

	/// <summary>
	/// The value 3 already exceeds Update's 2-second threshold, so the next Update with a
	/// disconnected socket starts Process_Connect at once, as long as _inited and _retainConnection
	/// are set.
	/// </summary>
	public void Reconnect()
	{
		StopCoroutine("Process_Connect");
		Disconnect();

		retryConnectElapsed = 3;
	}

	public bool IsConnecting()
	{
		return isConnecting_;
	}

	public bool IsConnected()
	{
		return sock.IsConnected();
	}

	public bool IsLogined()
	{
		return _logined;
	}

	/// <summary>
	/// Seconds accumulated by Update. It is reset only on the disconnected path. While connected it
	/// keeps growing, so the first frame after a disconnect already passes the threshold.
	/// </summary>
	float retryConnectElapsed = 0;

	/// <summary>
	/// When already connected, it only sends a pending product list request. Otherwise it starts an
	/// async connect, waits frame by frame for the event, then either logs in and starts
	/// keep-alive, or reports failure to a pending product-list callback.
	/// </summary>
	IEnumerator Process_Connect()
	{
		isConnecting_ = true;
		if (sock.IsConnected()) {
			isConnecting_ = false;

			if (productListCallback_ != null) {
				SendProductListReq();
			}
			yield break;
		}

		if (AsyncConnect()) {
			// WaitOne(0) returns immediately, so the wait spreads across frames without blocking
			// the main thread.
			while (!asyncConnectEvent_.WaitOne(0)) {
				yield return null;
			}

			isConnecting_ = false;
			// The event is also set on failure and by Disconnect, so socket state decides which
			// branch runs.
			if (sock.IsConnected()) {
				TorchLogger.Log("ShopClient: connect OK. " + ip_ + ":" + port_);
				SendLoginReq();

				// A pending product list request carries the offline purchase records in its
				// embedded sync message. Otherwise, device-based accounts send those records on
				// their own.
				if (productListCallback_ != null) {
					SendProductListReq();
				}
				else {
					if (!JDGameData.IsAccountBased())
						SendOfflineRecords();
				}

				// Stopping before starting keeps a single keep-alive loop running after a
				// reconnect.
				StopCoroutine("Process_KeepAlive");
				StartCoroutine("Process_KeepAlive");
			} else {
				TorchLogger.LogError("ShopClient: connect failed. " + ip_ + ":" + port_);
				// Passing null tells the waiting caller that the connection failed; clearing the
				// slot keeps the callback one-shot.
				if (productListCallback_ != null && productListCallback_ != null) {
					productListCallback_(null);
					productListCallback_ = null;
				}
			}
		}
	}

	/// <summary>
	/// Sends a keep-alive every 5 seconds and ends at the first failed send. It runs again after
	/// the next successful connect or a call to SetLoginOK.
	/// </summary>
	IEnumerator Process_KeepAlive()
	{
		while(true)
		{
			yield return new WaitForSeconds(5.0f);
			
			if (sendKeepAlive() == false)
				break;
		}
		yield break;
	}

	bool sendKeepAlive()
	{
		obritia.Game.KeepAliveReq req = new obritia.Game.KeepAliveReq();
		req.usn = Network.Instance._roomContext.usn_;
		Serialize(req);
		if(sock.SendPacket((UInt16)ProtocolNumber.KeepAliveReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false) == false)
		{
			return false;
		}
		return true;
	}

	public List<string> GetNotices()
	{
		return _notices;
	}

	public static Platform GetPlatform()
	{
		return Platform.NONE;
	}
	
	/// <summary>
	/// Without a selected character, the character fields are sent as zero and empty. Account-based
	/// logins replace the install id with the account id, set idbased, and add the room key.
	/// </summary>
	public bool SendLoginReq()
	{
		ShopLoginReq req = new ShopLoginReq();
		req.udid = JDGameData.GetUUID();
		req.lang = (Lang)TorchStringTable.GetLangId();
		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		if(charData != null)
		{
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.level = charData.level;
		}
		else
		{
			req.charNo = 0;
			req.charName = string.Empty;
			req.classType = 0;
			req.level = 0;
		}
		req.logined = true;
		req.id = JDGameData.GetInstallId();
		req.appVersion = "1.2.6";
		req.phoneModel = SystemInfo.deviceModel;
		req.platform = (uint)GetPlatform();
		req.chatOff = !JDGameData.Settings_ShowChat;
		req.phoneNumber = RalratiaManager.Instance.GetPhoneNumber();
		req.deviceId = RalratiaManager.Instance.GetUDID();

		if (JDGameData.IsAccountBased())
		{
			req.id = JDConfig.Instance._id;
			req.idbased = true;
			req.key = Network.Instance._roomContext.key_;
		}
		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.ShopLoginReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}
	
	/// <summary>
	/// Bundles the stored offline purchase records with the current gem count. It is used on its
	/// own and embedded inside ProductListReq.
	/// </summary>
	PurchaseSyncReq	createPurchaseSyncReq()
	{
		PurchaseSyncReq	req = new PurchaseSyncReq();
		req.udid = JDGameData.GetUUID();
		req.nowGem = JDGameData.Gem;
		List<PurchaseInfo>	purchaseRecords = JDGameData.GetOfflinePurchaseRecords();
		foreach(PurchaseInfo pi in purchaseRecords)
		{
			req.infos.Add(pi);
		}	
		return req;
	}
	
	/// <summary>
	/// Returns true without sending anything when there are no offline records.
	/// </summary>
	bool SendOfflineRecords()
	{
		PurchaseSyncReq	req = createPurchaseSyncReq();
		TorchLogger.Log("[DEBUG] SendOfflineRecords - count " + req.infos.Count);
		if(req.infos.Count == 0)
			return true;
		Serialize(req);
		bool	success = sock.SendPacket((UInt16)ProtocolNumber.PurchaseSyncReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
		TorchLogger.Log("[DEBUG] SendOfflineRecords - send " + (success ? "OK" : "failed!!"));
		return success;
	}

	bool SendProductListReq()
	{
		ProductListReq	req = new ProductListReq();
		req.classType = JDGameData.GetSelCharClassType();
		req.lang = (Lang)TorchStringTable.GetLangId();
		req.sync = createPurchaseSyncReq();
		Serialize(req);
		bool	success = sock.SendPacket((UInt16)ProtocolNumber.ProductListReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
		TorchLogger.Log("[DEBUG] SendProductListReq - send " + (success ? "OK" : "failed!!"));
		return success;
	}
	
	/// <summary>
	/// Sends nothing directly: it stores the callback and restarts Process_Connect, which sends the
	/// request immediately if connected or after connecting. It returns true in every case; the
	/// callback later receives either the answer or null on a failed connect, and is then cleared.
	/// </summary>
	public bool SendProductListReq(OnProductListAns callback)
	{
		productListCallback_ = callback;
		
		StopCoroutine("Process_Connect");
		StartCoroutine("Process_Connect");
		
		return true;
	}
	/// <summary>
	/// Coroutines cannot start on an inactive GameObject, hence the check. Offline records go out
	/// only when Process_Connect opens a new connection for a device-based account; when the socket
	/// is already connected, nothing is sent unless a product-list callback is pending.
	/// </summary>
	public void SendOfflineRecordsSync()
	{
		if(gameObject.active)
		{
			StopCoroutine("Process_Connect");
			StartCoroutine("Process_Connect");
		}
	}
	
	/// <summary>
	/// The callback is stored before the connection check, so it is replaced even when this returns
	/// false. Item fields are copied from the saved item, along with a UTC timestamp.
	/// </summary>
	public bool SendEnchantReq(OnEnchantItemAns callback, JDSaveData_v1.PerItemInfo itemInfo, uint itemIndex, bool useGem)
	{
		enchantItemCallback_ = callback;
		
		if(!sock.IsConnected())
		{
			TorchLogger.LogError("[Error] shop server not connected...");
			return false;
		}
		
		EnchantItemReq req = new EnchantItemReq();
		req.iid = itemInfo.iid;
		req.charNo = JDGameData.GetSelectedCharData().charNo;
		req.charName = JDGameData.GetSelectedCharData().name;
		req.localDateTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		req.classType = JDGameData.GetSelCharClassType();
		req.itemIndex = itemIndex;
		req.itemType = itemInfo.itemType;
		req.enchantLevel = itemInfo.enchantLevel;
		req.udid = JDGameData.GetUUID();
		req.useGem = useGem;
		req.minVal = itemInfo.minVal;
		req.maxVal = itemInfo.maxVal;
		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.EnchantItemReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	/// <summary>
	/// Like the enchant request, it stores the callback before checking the connection.
	/// </summary>
	public bool		SendComposeItemReq(OnComposeItemAns callback, JDSaveData_v1.PerItemInfo itemInfo, uint itemIndex, bool useGem)
	{
		composeItemCallback_ = callback;
		
		if(!sock.IsConnected())
		{
			TorchLogger.LogError("[Error] shop server not connected...");
			return false;
		}
		
		ComposeItemReq req = new ComposeItemReq();
		req.charNo = JDGameData.GetSelectedCharData().charNo;
		req.itemIndex = itemIndex;
		req.itemType =  itemInfo.itemType;
		req.udid = JDGameData.GetUUID();
		req.useGem = useGem;
		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.ComposeItemReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	/// <summary>
	/// Sends without a connection check; the result is whatever the socket send returns.
	/// </summary>
	public bool	SendLogReq(uint logCode, string message = "")
	{
		LogReq	req = new LogReq();
		req.logCode = logCode;
		req.message = message;
		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.LogReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	/// <summary>
	/// isSell selects SELL or BREAK; OnMessage_RemoveItemAns forwards only BREAK answers.
	/// </summary>
	public bool	SendRemoveItemReq(ulong iid, bool isSell)
	{
		RemoveItemReq	req = new RemoveItemReq();
		req.udid = JDGameData.GetUUID();
		req.iid = iid;
		req.type = isSell ? RemoveItemReq.Type.SELL : RemoveItemReq.Type.BREAK;
		req.charNo = JDGameData.GetSelectedCharData().charNo;

		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.RemoveItemReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	public delegate void OnOpRecvGiftAns(OpRecvGiftAns ans);
	private OnOpRecvGiftAns		_opRecvGiftAnsCallback = null;
	
	/// <summary>
	/// Sends without a connection check. The stored callback runs only if MenuManager exists when
	/// the answer arrives, and it stays stored afterwards.
	/// </summary>
	public bool SendRecvOpGiftReq(UInt32 giftId, OnOpRecvGiftAns callback)
	{
		_opRecvGiftAnsCallback = callback;
		
		OpRecvGiftReq request = new OpRecvGiftReq();
		request.giftId = giftId;
		request.classType = JDGameData.GetSelCharClassType();
		request.charNo = JDGameData.GetSelectedCharData().charNo;
		request.charName = JDGameData.Name;
		request.localDateTime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		Serialize(request);
		
		if (sock.SendPacket((UInt16)ProtocolNumber.OpRecvGiftReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false))
		{
			TorchLogger.Log("[DEBUG] send OpRecvGiftReq OK - giftId = " + giftId);
			return true;
		}
		
		return false;
	}
	
	
	
	public delegate void OnOpenGachaAns(OpenGachaAns ans);
	private OnOpenGachaAns		_openGachaAnsCallback = null;
	
	/// <summary>
	/// Same pattern as the gift request: the callback is stored first, and the answer is forwarded
	/// only while MenuManager exists.
	/// </summary>
	public bool SendOpenGachaReq(uint itemType, uint stackCount, OnOpenGachaAns callback)
	{
		_openGachaAnsCallback = callback;
		
		OpenGachaReq request = new OpenGachaReq();
		request.itemType = itemType;
		request.localDateTime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		request.classType = JDGameData.GetSelCharClassType();
		request.charNo = JDGameData.GetSelectedCharData().charNo;
		request.level = JDGameData.Level;
		request.charName = JDGameData.GetSelectedCharData().name;
		request.stackCount = stackCount;
		Serialize(request);
		
		if (sock.SendPacket((UInt16)ProtocolNumber.OpenGachaReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false))
		{
			return true;
		}
		
		return false;
	}
	
	public delegate void OnSwitchChatAns(SwitchChatAns ans);
	private OnSwitchChatAns		_onSwitchChatAns = null;
	
	/// <summary>
	/// The callback is one-shot: OnMessage_SwitchChatAns clears it after use, and an answer that
	/// arrives with no callback stored is ignored.
	/// </summary>
	public bool SendSwitchChatReq(bool onOff, OnSwitchChatAns callback)
	{
		_onSwitchChatAns = callback;
		
		SwitchChatReq	request = new SwitchChatReq();
		request.onOff = onOff;
		Serialize(request);
		
		if (sock.SendPacket((UInt16)ProtocolNumber.SwitchChatReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// On success it stores the chat room, the notices and the login flag. On failure it either
	/// tears down an account-based session or, for device-based play, reacts only to BAD_DATA.
	/// </summary>
	private void OnMessage_ShopLoginAns(MemoryStream s)
	{
		ShopLoginAns ans = Deserialize<ShopLoginAns>(s);
		TorchLogger.Log("recv ShopLoginAns - " + ans.errorCode);
		_blockChinaIp = ans.errorCode == ShopLoginAns.Error.BLOCK_CHINA_IP ? true : false;
		if (ans.errorCode != ShopLoginAns.Error.OK) {
			// Clearing _inited stops Update from receiving or reconnecting. The error code is
			// passed on as a LoginAns.Error by numeric cast.
			if (JDGameData.IsAccountBased())
			{
				_inited = false;
				ErrorPopup.ShowLoginError((LoginAns.Error)ans.errorCode, true);
				sock.Close();
				AccountManager.Instance.OnServerLoginFail((LoginAns.Error)ans.errorCode);
			}
			else
			{
				// BAD_DATA deletes the local save and closes the socket. Other errors return with
				// the connection open and _logined still false.
				if (ans.errorCode == ShopLoginAns.Error.BAD_DATA) {
					JDGameData.DeleteSaveFile();
					ErrorPopup.ShowLoginError((LoginAns.Error)ans.errorCode, true);
					sock.Close();		
				}
			}
			
			return;
		}
		
		_chatRoomId = ans.chatRoomNo;
		_notices = ans.notice;
		_logined = true;

		// Device-based accounts take their USN from the shop server; a zero USN is ignored.
		if (!JDGameData.IsAccountBased() && ans.usn > 0)
		{
			TorchLogger.Log("[ShopLoginAns] recv USN = " + ans.usn);
			AccountManager.Instance.USN = ans.usn;
		}
	}

	private void OnMessage_ProductBuyAns(MemoryStream s)
	{
		ProductBuyAns ans = Deserialize<ProductBuyAns>(s);
		TorchLogger.Log("recv ProductBuyAns");
		if (productBuyCallback_ != null)
			productBuyCallback_(ans);
	}

	/// <summary>
	/// Syncs purchases before invoking the callback, so records the server has acknowledged are
	/// removed before the UI reacts. The callback is cleared afterwards.
	/// </summary>
	private void OnMessage_ProductListAns(MemoryStream s)
	{
		ProductListAns ans = Deserialize<ProductListAns>(s);
		TorchLogger.Log("recv ProductListAns");
		purchaseSync(ans.purchaseId);
		if (productListCallback_ != null) {
			productListCallback_(ans);
			productListCallback_ = null;
		}
	}
	/// <summary>
	/// Removes every offline record whose id is at or below the acknowledged id; for example,
	/// records 3, 4 and 5 with purchaseId 4 leave only 5. It iterates over an array copy because
	/// removing from the live list inside its own foreach would throw. Flush runs even when nothing
	/// was removed.
	/// </summary>
	void		purchaseSync(uint purchaseId)
	{
		PurchaseInfo[]	purchaseRecords = JDGameData.GetOfflinePurchaseRecords().ToArray();
		foreach(PurchaseInfo pi in purchaseRecords)
		{
			if(pi.purchaseId <= purchaseId)
			{
				JDGameData.GetOfflinePurchaseRecords().Remove(pi);
				JDGameData.SetDirty();
			}
		}
		JDGameData.Flush();
	}
	private void OnMessage_PurchaseSyncAns(MemoryStream s)
	{
		PurchaseSyncAns ans = Deserialize<PurchaseSyncAns>(s);
		TorchLogger.Log(string.Format("ShopClient: recv purchse sync ans - purchaseId {0}", ans.purchaseId));
		purchaseSync(ans.purchaseId);
	}
	private void OnMessage_EnchantItemAns(MemoryStream s)
	{
		EnchantItemAns ans = Deserialize<EnchantItemAns>(s);
		
		if (enchantItemCallback_ != null)
			enchantItemCallback_(ans);
	}

	private void		OnMessage_ComposeItemAns(MemoryStream s)
	{
		ComposeItemAns ans = Deserialize<ComposeItemAns>(s);
		TorchLogger.Log(string.Format("ShopClient: recv compose item ans - itemIndex {0}, itemType {1}, errorcode {2}",
			ans.itemIndex, (ItemType)ans.itemType, ans.errorCode));
		if (composeItemCallback_ != null)
			composeItemCallback_(ans);
	}


	/// <summary>
	/// Inside a game room, NORMAL-category messages are dropped, while other categories still reach
	/// the chat view. SYSTEM messages are flagged by the third argument.
	/// </summary>
	private void OnMessage_ChatReq(MemoryStream s)
	{
		obritia.Shop.ChatReq ans = Deserialize<obritia.Shop.ChatReq>(s);
		TorchLogger.Log(string.Format("ShopClient: recv chatting message - charName {0}, message {1}", ans.charName, ans.message));
		if (Network.Instance._roomContext.roomNo_ > 0 && ans.category == obritia.Shop.ChatReq.Category.NORMAL) 
		{
			TorchLogger.Log(string.Format("ShopClient: ignore global chat message - charName {0}, message {1}", ans.charName, ans.message));
			return;
		}

		if (null != ChatController.Instance)
		{
			ChatController.Instance.AddMessage(ans.charName, ans.message, ans.category == obritia.Shop.ChatReq.Category.SYSTEM ? true : false);
		}
	}

	private void OnMessage_CheckGiftAns(MemoryStream s)
	{
		CheckGiftAns ans = Deserialize<CheckGiftAns>(s);
		if (ans.success) 
		{
			TorchLogger.Log(string.Format("ShopClient: recv gift success - add gem {0}", ans.giftGem));
			if (null != MenuManager.Instance)
				MenuManager.Instance.ShowCPIResult(ans.giftGem);
		}
		else
		{
			TorchLogger.Log("ShopClient: recv gift failed");
		}		
	}	

	/// <summary>
	/// The result goes to IAPManager whether verification succeeded or failed.
	/// </summary>
	private void OnMessage_PurchaseVerificationAns(MemoryStream s)
	{
		PurchaseVerificationAns ans = Deserialize<PurchaseVerificationAns>(s);
		if (ans.success) {
			TorchLogger.Log(string.Format("[IAP_Purchase] purchase verification OK: productId - {0}, orderId - {1}, addGem - {2}, addGold - {3}", ans.iapId, ans.orderId, ans.addGem, ans.addGold));
		}
		else {
			TorchLogger.Log(string.Format("[IAP_Purchase] failed purchase verification: productId - {0}, orderId - {1}, statusCode - {2}", ans.iapId, ans.orderId, ans.statusCode));
		}

		IAPManager.Instance.SetVerificationResult(ans.iapId, ans.orderId, ans.trid, ans.success, ans.statusCode, ans.addGem, ans.addGold);
	}

	/// <summary>
	/// Restarting the coroutine means only the latest notification waits to be shown; an earlier
	/// waiting one is dropped.
	/// </summary>
	private void OnMessage_OpGiftNoti(MemoryStream s)
	{
		OpGiftNoti	noti = Deserialize<OpGiftNoti>(s);

		StopCoroutine("Process_OpGift");
		StartCoroutine("Process_OpGift", noti);
	}

	/// <summary>
	/// Waits frame by frame until a menu manager exists and reports being in the menu, then shows
	/// the popup.
	/// </summary>
	IEnumerator		Process_OpGift(OpGiftNoti noti)
	{
		while(null == MenuManager.Instance || !MenuManager.Instance.IsInMenu())
			yield return null;

		MenuManager.Instance.ShowOpGiftPopup(noti);
	}

	private void OnMessage_OpRecvGiftAns(MemoryStream s)
	{
		OpRecvGiftAns	ans = Deserialize<OpRecvGiftAns>(s);
		if (null != MenuManager.Instance && null != _opRecvGiftAnsCallback)
			_opRecvGiftAnsCallback.Invoke(ans);
	}
	
	private void OnMessage_OpenGachaAns(MemoryStream s)
	{
		OpenGachaAns	ans = Deserialize<OpenGachaAns>(s);
		if (null != MenuManager.Instance && null != _openGachaAnsCallback)
			_openGachaAnsCallback.Invoke(ans);
	}

	/// <summary>
	/// Incoming keep-alive packets need no action here.
	/// </summary>
	private void OnMessage_KeepAliveReq(MemoryStream s)
	{
	}
	
	SaveDataMgmtDialog.OnSaveDataAns _onSaveDataAns = null;

	/// <summary>
	/// Unlike the load and skill handlers, this one does not require MenuManager to exist, so
	/// auto-save answers can arrive outside the menu.
	/// </summary>
	private void		OnMessage_SaveCharDataAns(MemoryStream s)
	{
		SaveCharDataAns	ans = Deserialize<SaveCharDataAns>(s);
		if (null != _onSaveDataAns)
			_onSaveDataAns(ans);
	}
	
	SaveDataMgmtDialog.OnLoadDataAns _onLoadDataAns = null;
	
	private void		OnMessage_LoadCharDataAns(MemoryStream s)
	{
		LoadCharDataAns	ans = Deserialize<LoadCharDataAns>(s);
		if (null != MenuManager.Instance && null != _onLoadDataAns)
			_onLoadDataAns(ans);
	}
	
	SkillMenuController.OnBuySkillAns _onBuySkillAns = null;
	
	private void		OnMessage_BuySkillAns(MemoryStream s)
	{
		BuySkillAns	ans = Deserialize<BuySkillAns>(s);
		if (null != MenuManager.Instance && null != _onBuySkillAns)
			_onBuySkillAns(ans);
	}

	public delegate void OnGetNoticeAns(GetNoticeAns ans);
	OnGetNoticeAns _onGetNoticeAns = null;
	
	private void		OnMessage_GetNoticeAns(MemoryStream s)
	{
		GetNoticeAns	ans = Deserialize<GetNoticeAns>(s);
		if (null != MenuManager.Instance && null != _onGetNoticeAns)
			_onGetNoticeAns(ans);
	}

	private void OnMessage_RemoveItemAns(MemoryStream s)
	{
		RemoveItemAns ans = Deserialize<RemoveItemAns>(s);
		if(ans.type == RemoveItemReq.Type.BREAK)
		{
			if(null != BreakItemResultDialog.Instance)
				BreakItemResultDialog.Instance.OnBreakItemAns(ans);
		}
	}

	/// <summary>
	/// The spinner is hidden for every outcome. NOT_ENOUGH_GEM syncs the gem count to the server's
	/// value before showing its popup. On success the gem count is applied and the target is
	/// revived, but only if it is the player character.
	/// </summary>
	private void OnMessage_ResurrectNoti(MemoryStream s)
	{
		ResurrectNoti noti = Deserialize<ResurrectNoti>(s);
		
		TorchSpinner.Instance.ShowSpinner(false);
		
		if(noti.errorCode != ResurrectNoti.Error.SUCCESS)
		{
			if (noti.errorCode == ResurrectNoti.Error.NOT_ENOUGH_GEM)
            {
                JDGameData.Gem = noti.resultGem;
                JDGameData.Flush();
                GoldGemBPController.Instance.UpdateUI();

                ErrorPopup.ShowNotEnoughGem();
            }
            else
            {
                ErrorPopup.ShowRequestFailed();
            }
            
            return;
        }
        
        JDGameData.Gem = noti.resultGem;
        JDGameData.Flush();
        GoldGemBPController.Instance.UpdateUI();

        Transform target = ObjectManager.Instance.FindObject(noti.targetObjectId);
        if (target == null)
        {
            TorchLogger.LogError(String.Format("ResurrectNoti: not exist target object - objectId = {0}", noti.targetObjectId));
            return;
        }
        
        TorchCharacterController controller = target.GetComponent<TorchCharacterController>();
        
        if (controller._isPC == true)
        {
            // Unlimited tower mode adds 30 seconds of bonus time; time-attack mode resumes its
            // paused timer instead.
            if (JDConfig.Instance.IsUnlimitTower() == true)
            {
                TimeAttackContext.Instance.AddBonusTime(30);
            }
            else if (JDConfig.Instance.IsTimeAttack() == true)
            {
                TimeAttackContext.Instance.ResumeTimer();
            }
    
            // A result HP of 0 means a full restore to maximum HP and mana; otherwise the server's
            // HP and MP values are used.
            if (noti.resultHp == 0)
            {
                controller.Resurrect((int)controller._MaxHP, (int)controller._MaxMana);
            }
            else
            {
                controller.Resurrect((int)noti.resultHp, (int)noti.resultMp);
            }
        }
	}

	/// <summary>
	/// The create and delete callbacks are one-shot; each is cleared after it runs.
	/// </summary>
	public delegate void OnCreateCharAns(CreateCharAns ans);
	OnCreateCharAns _onCreateCharAns = null;

	private void OnMessage_CreateCharAns(MemoryStream s)
	{
		CreateCharAns ans = Deserialize<CreateCharAns>(s);
		if (null != _onCreateCharAns)
		{
			_onCreateCharAns(ans);
			_onCreateCharAns = null;
		}
	}

	public delegate void OnDeleteCharAns(DeleteCharAns ans);
	OnDeleteCharAns _onDeleteCharAns = null;

	private void OnMessage_DeleteCharAns(MemoryStream s)
	{
		DeleteCharAns ans = Deserialize<DeleteCharAns>(s);

		if (null != _onDeleteCharAns)
		{
			_onDeleteCharAns(ans);
			_onDeleteCharAns = null;
		}
	}

	/// <summary>
	/// The room id is updated only when chat is turned on; turning it off leaves the previous id in
	/// place.
	/// </summary>
	private void OnMessage_SwitchChatAns(MemoryStream s)
	{
		SwitchChatAns ans = Deserialize<SwitchChatAns>(s);

		if (null != _onSwitchChatAns)
		{
			if (ans.onOff)
				_chatRoomId = ans.chatRoomNo;

			TorchLogger.Log(string.Format("[SwitchChatAns] recv onOff = {0}, chatRoomId = {1}", ans.onOff, ans.chatRoomNo));
			_onSwitchChatAns(ans);
			_onSwitchChatAns = null;
		}
	}

	/// <summary>
	/// Shows the ban popup, stops this client including automatic reconnects, and closes the main
	/// network connection.
	/// </summary>
	private void OnMessage_BanNoti(MemoryStream s)
	{
		BanNoti ans = Deserialize<BanNoti>(s);

		ErrorPopup.ShowBanNoti();
		Instance.Uninit();
		Network.Instance.GracefulClose();
	}

	OnMoveDataToAccountAns	_onMoveDataToAccountAns = null;
	public delegate void OnMoveDataToAccountAns(SaveDataMoveRegisterAns ans);
	
	private void		OnMessage_MoveDataToAccountAns(MemoryStream s)
	{
		SaveDataMoveRegisterAns	ans = Deserialize<SaveDataMoveRegisterAns>(s);
		TorchLogger.Log("[DEBUG] recv SaveDataMoveRegisterAns packet");
		
		if (null != _onMoveDataToAccountAns)
			_onMoveDataToAccountAns(ans);
	}

	/// <summary>
	/// Signals on both success and failure; Process_Connect checks socket state to tell the two
	/// apart.
	/// </summary>
	void OnConnected(System.Net.Sockets.SocketError errorCode) {
		asyncConnectEvent_.Set();
	}

	/// <summary>
	/// Clears the login and pending flags so Update's retry logic can start a new connection.
	/// </summary>
	void OnClosed() {
		TorchLogger.Log("Disconnected from shop server!!");
		_logined = false;
		isConnecting_ = false;
	}

	/// <summary>
	/// While disconnected, every time the timer passes 2 seconds it resets and, if retaining and
	/// not already connecting, starts Process_Connect and skips receiving for that frame. For
	/// example, 1.9 plus a 0.2 frame gives 2.1, which triggers a retry. Otherwise it drains all
	/// received packets.
	/// </summary>
	void Update()
	{
		if (false == _inited)
			return;

		retryConnectElapsed += Time.deltaTime;
		if (false == sock.IsConnected()) {
			if (retryConnectElapsed > 2.0f) {
				retryConnectElapsed = 0;
				if (_retainConnection == false)
					return;
				if (isConnecting_)
					return;

				StartCoroutine("Process_Connect");
				return;
			}
		}

		UInt16 packetType = 0;
		MemoryStream s;
		// Each received stream is rewound before dispatch so the handler deserializes from the
		// start.
		while ((s = sock.RecvPacket(ref packetType)) != null) {
			s.Position = 0;
			dispatcher_.Dispatch(packetType, s);
		}
	}

	void OnApplicationQuit()
	{
		sock.Close();
	}

	/// <summary>
	/// Unlike the enchant request, the callback is stored only after the packet was sent
	/// successfully.
	/// </summary>
	public bool SendProductBuyReq(UInt32 productCode, OnProductBuyAns callback)
	{
		if (!sock.IsConnected()) {
			return false;
		}

		ProductBuyReq req = new ProductBuyReq();
		req.udid = JDGameData.GetUUID();
		req.productCode = productCode;
		req.charName = JDGameData.GetSelectedCharData().name;
		req.classType = JDGameData.GetSelCharClassType();
		req.charNo = JDGameData.GetSelectedCharData().charNo;
		req.localDateTime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		req.charLevel = JDGameData.Level;
		Serialize(req);
		if(sock.SendPacket((UInt16)ProtocolNumber.ProductBuyReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false)) {
			productBuyCallback_ = callback;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Requires a connection, a chat room and a selected character. The room id also goes in the
	/// packet's second argument.
	/// </summary>
	public bool SendChatReq(string message, bool isSystem = false)
	{
		if (!sock.IsConnected()) {
			return false;
		}

		if (_chatRoomId == 0)
			return false;

		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		if (charData == null)
			return false;

		obritia.Shop.ChatReq req = new obritia.Shop.ChatReq();
		req.charName = charData.name;
		req.chnlNo = _chatRoomId;
		req.classType = charData.classType;
		req.lang = (Lang)TorchStringTable.GetLangId();
		req.message = message;
		req.category = isSystem ? obritia.Shop.ChatReq.Category.SYSTEM : obritia.Shop.ChatReq.Category.NORMAL;
		Serialize(req);
		return sock.SendPacket((UInt16)ProtocolNumber.ChatReq, _chatRoomId, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	public bool SendCheckGiftReq(string jsonData)
	{
		if (!sock.IsConnected()) {
			return false;
		}

		TorchLogger.Log("[DEBUG] CPI request - " + jsonData);
		CheckGiftReq req = new CheckGiftReq();
		req.jsonData = jsonData;
		Serialize(req);

		return sock.SendPacket((UInt16)ProtocolNumber.CheckGiftReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	/// <summary>
	/// Refuses to send when the save holds no characters.
	/// </summary>
	public bool SendCheckOpGiftReq()
	{
		if (!sock.IsConnected())
		{
			return false;
		}
		if (JDGameData.GetCharCount() == 0)
			return false;

		TorchLogger.Log("[DEBUG] SendCheckOpGiftReq ");
		CheckOpGiftReq	req = new CheckOpGiftReq();
		req.charNo = JDGameData.GetSelectedCharData().charNo;
		req.classType = JDGameData.GetSelCharClassType();
		req.lang = (Lang)TorchStringTable.GetLangId();
		req.level = JDGameData.Level;
		req.stage = JDGameData.Stage;
		Serialize(req);

		return sock.SendPacket((UInt16)ProtocolNumber.CheckOpGiftReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	/// <summary>
	/// The developer payload is sent as trid. The dollar price comes from the catalogue, and an
	/// unknown store id leaves the price at its default.
	/// </summary>
	public bool SendPurchaseVerification(Transaction tr)
	{
		if (!sock.IsConnected())
		{
			return false;
		}

		string _productId		= tr._productId;
		string _orderId			= tr._orderId;
		string _developerPayload= tr._developerPayload;
		string _signature		= tr._signature;
		string _originalJson	= tr._originalJson;

		PurchaseVerificationReq req = new PurchaseVerificationReq();
		req.iapId = _productId;
		req.orderId = _orderId;
		req.trid = _developerPayload;
		req.signature = _signature;
		req.originalData = _originalJson;

		req.level = JDGameData.Level;

		ProductInfo pi = null;
		if(_cashProducts.TryGetValue(_productId, out pi))
		{
			req.price = pi.dollarPrice;
		}

		TorchLogger.Log(string.Format("[DEBUG] Send Purchase Verification: productId - {0}, orderId - {1}, payload - {2}, signature - {3}, priceDollar - {4}",
									_productId, _orderId, _developerPayload, _signature, req.price));

		Serialize(req);

		return sock.SendPacket((UInt16)ProtocolNumber.PurchaseVerificationReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	/// <summary>
	/// Builds a snapshot of the currencies, the existing character numbers and the current
	/// character. Serialized data over 16000 bytes is not sent: tooLargeData is set and false is
	/// returned. Under the limit, tooLargeData is left untouched, so callers start it at false.
	/// </summary>
	public bool		SendSaveDataReq(SaveDataMgmtDialog.OnSaveDataAns callback, ref bool tooLargeData, bool autoSave = false, 
									JDSaveData_v1.PerCharData curCharData = null, uint stageNo = 0, JDSaveData_v1.PerStageInfo.Rank rank = JDSaveData_v1.PerStageInfo.Rank.E)
	{
		if (!sock.IsConnected()) {
			return false;
		}
		_onSaveDataAns = callback;
		
		TorchLogger.Log("[DEBUG] SendSaveDataReq");
		
		JDSaveData_v1 origSaveData = JDGameData.GetSaveData();
		SaveCharDataReq req = new SaveCharDataReq();
		req.id = JDGameData.GetInstallId();
		req.ver = "1.2.6";
		req.dataVer = 1;
		req.autoSave = autoSave;
		// A stage result is attached only for a nonzero stage number.
		if(stageNo > 0)
		{
			req.stageResult = new SaveCharDataReq.StageResult();
			req.stageResult.stageNo = stageNo;
			req.stageResult.timeAttack = JDConfig.Instance.IsSingleTimeAttack();
			req.stageResult.rank = rank;
		}
		req.data = new CharSyncData();
		req.data.ver = 1;
		req.data.gold = JDGameData.Gold;
		req.data.gem = JDGameData.Gem;
		req.data.battlePoint = JDGameData.BP;
		// Character slots are numbered 1 through 4, and empty slots are skipped.
		for (uint i = 1; i <= 4; i++)
		{
			JDSaveData_v1.PerCharData charData = JDGameData.GetCharData(i);
			if (null == charData)
				continue;
			
			req.data.existCharNos.Add(charData.charNo);
		}
		req.data.curCharNo = origSaveData.curCharNo;
		req.data.curPurchaseId = origSaveData.curPurchaseId;
		req.data.curItemSerial = origSaveData.curItemSerial;
		req.data.lastRunDay = origSaveData.lastRunDay;

		if (curCharData == null)
			curCharData = JDGameData.GetSelectedCharData();

		if (null != curCharData)
		{
			req.data.curChar = new CharSyncData.PerCharData();
			req.data.curChar.charNo = curCharData.charNo;
			req.data.curChar.name = curCharData.name;
			req.data.curChar.level = curCharData.level;
			req.data.curChar.exp = curCharData.exp;
			foreach(JDSaveData_v1.PerItemInfo itemInfo in curCharData.items)
			{
				// Items whose type has no table data are not synced.
				ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
				if(itemData == null)
					continue;
				if (JDGameData.IsAccountBased() && itemInfo.iid > 0 && !itemInfo.equiped && itemData.grade >= ItemData.Grade.UNIQUE)// only equiped or vanilla item item is sync target
					continue;
				CharSyncData.PerItemInfo syncInfo = new CharSyncData.PerItemInfo();
				syncInfo.enchantLevel = itemInfo.enchantLevel;
				syncInfo.equiped = itemInfo.equiped;
				syncInfo.iid = itemInfo.iid;
				syncInfo.itemType = itemInfo.itemType;
				syncInfo.maxVal = itemInfo.maxVal;
				syncInfo.minVal = itemInfo.minVal;
				syncInfo.serial = itemInfo.serial;
				syncInfo.stackCount = itemInfo.stackCount;
				// Option values are sent only for MAGIC-grade items.
				if(itemData.grade == ItemData.Grade.MAGIC)
				{
					foreach(ItemOption option in itemInfo.options)
					{
						CharSyncData.PerOption syncOption = new CharSyncData.PerOption();
						syncOption.index = option.index;
						syncOption.val = option.val;
						syncInfo.options.Add(syncOption);
					}
				}
				req.data.curChar.items.Add(syncInfo);
			}
			req.data.curChar.classType = curCharData.classType;
			req.data.curChar.slotNo = curCharData.slotNo;
			req.data.curChar.curStageNo = curCharData.curStageNo;
			req.data.curChar.dirtyInven = curCharData.dirtyInven;
			req.data.curChar.dirtySkill = curCharData.dirtySkill;
			req.data.curChar.towerLevel = curCharData.towerLevel;
			req.data.curChar.invenSize = curCharData.invenSize;
			// Device-based saves send every skill; account-based saves send only equipped skills
			// with an index below 1000.
			if(!JDGameData.IsAccountBased())
				req.data.curChar.skills.AddRange(curCharData.skills);
			else
			{
				foreach(JDSaveData_v1.PerSkillInfo skillInfo in curCharData.skills)
				{
					if (skillInfo.equiped && skillInfo.skillIndex < 1000)
						req.data.curChar.skills.Add(skillInfo);
				}
			}

			// Stage records and new item serials are sent only for device-based saves.
			if (!JDGameData.IsAccountBased())
			{
				req.data.curChar.stages.AddRange(curCharData.stages);
				req.data.curChar.newItemSerials.AddRange(curCharData.newItemSerials);
			}
		}
		
		Serialize(req);

		if (sendStream_.Position > 16000) {
			tooLargeData = true;
			return false;
		}

		TorchLogger.Log("[SendCharDataReq] packet size = " + sendStream_.Position);
		return sock.SendPacket((UInt16)ProtocolNumber.SaveCharDataReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	/// <summary>
	/// Saves only at level 10 or above. Passing a null callback replaces any pending save callback,
	/// so the answer to an auto-save is not forwarded.
	/// </summary>
	public bool SendAutoSaveDataReq()
	{
		if (JDGameData.Level >= 10)
		{
			bool tooLargeData = false;
			return Instance.SendSaveDataReq(null, ref tooLargeData, true); 
		}
		return false;
	}

	/// <summary>
	/// Requests character data with character number 0; OnMessage_LoadCharDataAns forwards the
	/// answer only while MenuManager exists.
	/// </summary>
	public bool		SendLoadDataReq(SaveDataMgmtDialog.OnLoadDataAns callback)
	{
		if (!sock.IsConnected()) {
			return false;
		}
		_onLoadDataAns = callback;
		
		TorchLogger.Log("[DEBUG] SendLoadDataReq");
		
		LoadCharDataReq req = new LoadCharDataReq();
		req.ver = "1.2.6";
		req.charNo = 0;
		req.dataVer = 1;
		req.ver = "1.2.6";
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.LoadCharDataReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}
	
	public bool		SendLoadDataCompleteReq()
	{
		if (!sock.IsConnected()) {
			return false;
		}
		
		TorchLogger.Log("[DEBUG] SendLoadDataCompleteReq");
		
		LoadDataCompleteReq req = new LoadDataCompleteReq();
		req.localDateTime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.LoadDataCompleteReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}
	
	public bool		SendBuySkillReq(uint skillIndex, uint skillLevel, bool isGem, SkillMenuController.OnBuySkillAns callback)
	{
		if (!sock.IsConnected()) {
			return false;
		}
		
		_onBuySkillAns = callback;
		
		TorchLogger.Log("[DEBUG] SendBuySkillReq");
		BuySkillReq	req = new BuySkillReq();
		req.charNo = JDGameData.GetSelectedCharData().charNo;
		req.classType = JDGameData.GetSelCharClassType();
		req.skillIndex = skillIndex;
		req.skillLevel = skillLevel;
		req.useGem = isGem;
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.BuySkillReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}
	
	public bool		SendGetNoticeReq(NoticeType locType, OnGetNoticeAns callback)
	{
		if (!sock.IsConnected()) {
			return false;
		}
		
		_onGetNoticeAns = callback;
		
		TorchLogger.Log("[DEBUG] SendGetNoticeReq");
		GetNoticeReq	req = new GetNoticeReq();
		req.lang = (Lang)TorchStringTable.GetLangId();
		req.type = locType;
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.GetNoticeReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	/// <summary>
	/// Requests a resurrection of the local player character; the result arrives as a
	/// ResurrectNoti.
	/// </summary>
	public bool		SendResurrectReq()
	{
		if (!sock.IsConnected()) {
			return false;
		}
		
		TorchLogger.Log("[DEBUG] SendGetNoticeReq");
		ResurrectReq	req = new ResurrectReq();
		req.objectId = ObjectManager.Instance.GetLocalPCObjectId();
		req.targetObjectId = req.objectId;
		req.gameType = JDConfig.Instance._roomType;
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.ResurrectReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	/// <summary>
	/// The callback is stored before the connection check, whereas delete stores its callback after
	/// the check.
	/// </summary>
	public bool		SendCreateCharReq(string charName, uint classType, uint slotNo, uint level, uint exp, OnCreateCharAns onCreateCharAns)
	{
		_onCreateCharAns = onCreateCharAns;

		if (!sock.IsConnected())
			return false;

		TorchLogger.Log("[DEBUG] SendCreateCharReq");
		CreateCharReq req = new CreateCharReq();
		req.charName = charName;
		req.classType = classType;
		req.langId = (Lang)TorchStringTable.GetLangId();
		req.slotNo = slotNo;
		req.level = level;
		req.exp = exp;
        Serialize(req);

		return sock.SendPacket((UInt16)ProtocolNumber.CreateCharReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	public bool SendDeleteCharReq(string charName, uint charNo, uint slotNo, OnDeleteCharAns onDeleteCharAns)
	{
		if (!sock.IsConnected())
			return false;

		_onDeleteCharAns = onDeleteCharAns;

		TorchLogger.Log("[DEBUG] SendDeleteCharReq");
		DeleteCharReq req = new DeleteCharReq();
		req.charName = charName;
		req.charNo = charNo;
		req.slotNo = slotNo;
		Serialize(req);

		return sock.SendPacket((UInt16)ProtocolNumber.DeleteCharReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);
	}

	public bool		SendMoveDataToAccount(string id, string sessionKey, OnMoveDataToAccountAns onMoveDataToAccountAns)
	{
		if (!sock.IsConnected())
			return false;
		
		_onMoveDataToAccountAns = onMoveDataToAccountAns;
		
		TorchLogger.Log(string.Format("[DEBUG] SendMoveDataToAccount : id - {0}", id));
		
        SaveDataMoveRegisterReq	req = new SaveDataMoveRegisterReq();
		req.id = id;
		req.sessionKey = sessionKey;
		req.lang = (Lang)TorchStringTable.GetLangId();
		Serialize(req);
		
		return sock.SendPacket((UInt16)ProtocolNumber.SaveDataMoveRegisterReq, 0, sendStream_.GetBuffer(), (UInt16)sendStream_.Position, false);	
	}

	/// <summary>
	/// Overrides the target IP and port. Unlike the private overload, it neither resets the connect
	/// event nor starts Process_Connect, but completion still signals the event through
	/// OnConnected.
	/// </summary>
	public bool AsyncConnect(string ip, UInt16 port)
	{
		ip_ = ip;
		port_ = port;
		
		TorchLogger.Log("AsyncConnect to " + ip_ + ":" + port_);
		if(sock.AsyncConnect(ip_, port_, OnConnected, OnClosed) == false)
		{
			TorchLogger.LogError("Fail to connect shop server: " + sock.GetErrorMessage());
			return false;
		}
		isConnecting_ = true;
		return true;
	}

	/// <summary>
	/// Connects synchronously on the calling thread. It requires server info, because _serverIp is
	/// read without a null check. It sets _inited and _retainConnection so Update polls and
	/// retries, and leaves login and keep-alive to the caller.
	/// </summary>
	public bool		Connect()
	{
		_inited = true;

		JDGameData.GetInstallId();

		_serverInfo = Network.Instance.GetServerInfo();
		ip_ = _serverInfo._serverIp;
		_retainConnection = true;

		TorchLogger.Log("Connect to " + ip_ + ":" + port_);
		if(sock.Connect(ip_, port_, OnClosed) == false)
		{
			TorchLogger.Log("Faied to connect to " + ip_ + ":" + port_);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Marks the client as initialized and clears the pending flag.
	/// </summary>
	public void		SetConnectOK()
	{
		_inited = true;

		isConnecting_ = false;
	}

	/// <summary>
	/// Restarts the keep-alive loop so only one runs; it does not set _logined.
	/// </summary>
	public void		SetLoginOK()
	{
		StopCoroutine("Process_KeepAlive");
		StartCoroutine("Process_KeepAlive");
	}
}
