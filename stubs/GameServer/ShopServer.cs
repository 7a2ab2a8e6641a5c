// The shop server's part of the server stand-in: what ShopClient sends on the shop port, answered
// from a small state kept for each account: gold, gem (the account's) and BP, the characters with
// their items and skills, the save data, the received gifts, the in-app purchase transactions, the
// chat room. Buying takes the price (gold, gem or BP) or refuses when it is short; what is bought goes
// to the character (gold, gem and BP items to the money). Products come from the product table the
// client ships (Resources/ShopProductTable.txt), skill prices from its skill level tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using obritia.Common;
using obritia.Game;
using obritia.Shop;
using ProtocolNumber = obritia.MessageId.MessageId;

namespace GameServer
{
	public partial class Server
	{
		public const uint StartGold = 1000;			// 새 계정의 골드
		public const uint StartBP = 0;
		public const uint ResurrectGemPrice = 5;	// 부활 한 번의 젬
		public const uint ComposeGemPrice = 5;		// 젬으로 하는 합성
		public const uint MaxChars = 4;
		public const uint ChatRoomNo = 1001;		// 전체 채팅 방
		public const uint HackedStatus = 1;			// 결제 검증 실패: 모르는 거래

		private const uint GOLD = 1, GEM = 2, BP = 3;	// TorchItemDef.ItemType 의 재화

		// the operator's gifts every account gets once (CheckOpGiftReq, OpRecvGiftReq)
		public readonly List<OpGiftNoti.GiftInfo> Gifts = new List<OpGiftNoti.GiftInfo>();
		// the notices by place (ShopLoginAns shows the main ones)
		public readonly Dictionary<NoticeType, List<string>> Notices = new Dictionary<NoticeType, List<string>>();

		private class ShopAccount
		{
			public uint gold = StartGold;
			public uint bp = StartBP;
			public uint purchaseId;			// 받은 오프라인 구매 기록의 마지막 번호
			public SortedDictionary<uint, CharSyncData.PerCharData> chars = new SortedDictionary<uint, CharSyncData.PerCharData>();
			public CharSyncData save;		// 마지막 저장 (돈과 캐릭터는 위의 것)
			public string saveId;			// 저장한 설치의 id
			public string saveDate;
			public HashSet<uint> receivedGifts = new HashSet<uint>();
			public Dictionary<ulong, uint> iapTransactions = new Dictionary<ulong, uint>();	// trid -> product code
			public Session session;			// 로그인한 상점 세션
		}

		private class Product
		{
			public uint code, classType, bpPrice, gemPrice, goldPrice, dollarPrice;
			public string iapId = string.Empty, iconName;
			public bool forceServer;
			public List<ItemInfo> items = new List<ItemInfo>();
			public Dictionary<Lang, string> descs = new Dictionary<Lang, string>();
		}

		private Dictionary<UInt16, Action<Session, MemoryStream>> _shopHandlers = new Dictionary<UInt16, Action<Session, MemoryStream>>();
		private Dictionary<Account, ShopAccount> _shopAccounts = new Dictionary<Account, ShopAccount>();
		private Dictionary<uint, Product> _products = new Dictionary<uint, Product>();
		private HashSet<string> _usedOrders = new HashSet<string>();
		private CSVTableReader _skillTable, _passiveSkillTable;
		private ulong _nextIid = 1, _nextTrid = 1;

		private void registerShop()
		{
			loadProducts();
			_skillTable = readResource("SkillLevelTable");
			_passiveSkillTable = readResource("PassiveSkillLevelTable");

			OpGiftNoti.GiftInfo welcome = new OpGiftNoti.GiftInfo { giftId = 1, desc = "Welcome gift" };
			welcome.items.Add(new ItemInfo { itemType = GEM, stackCount = 5 });
			welcome.items.Add(new ItemInfo { itemType = 101, stackCount = 3 });
			Gifts.Add(welcome);
			Notices[NoticeType.e_LocMain] = new List<string> { "Welcome to Torch! (the server stand-in)" };

			onShop<ShopLoginReq>(ProtocolNumber.ShopLoginReq, OnShopLogin);
			onShop<ProductListReq>(ProtocolNumber.ProductListReq, OnProductList);
			onShop<ProductBuyReq>(ProtocolNumber.ProductBuyReq, OnProductBuy);
			onShop<EnchantItemReq>(ProtocolNumber.EnchantItemReq, delegate(Session se, EnchantItemReq r) { send(se, ProtocolNumber.EnchantItemAns, new EnchantItemAns()); });
			onShop<ComposeItemReq>(ProtocolNumber.ComposeItemReq, OnComposeItem);
			onShop<RemoveItemReq>(ProtocolNumber.RemoveItemReq, OnRemoveItem);
			onShop<CheckOpGiftReq>(ProtocolNumber.CheckOpGiftReq, OnCheckOpGift);
			onShop<OpRecvGiftReq>(ProtocolNumber.OpRecvGiftReq, OnOpRecvGift);
			onShop<OpenGachaReq>(ProtocolNumber.OpenGachaReq, delegate(Session se, OpenGachaReq r) { send(se, ProtocolNumber.OpenGachaAns, new OpenGachaAns()); });
			onShop<CheckGiftReq>(ProtocolNumber.CheckGiftReq, delegate(Session se, CheckGiftReq r) { send(se, ProtocolNumber.CheckGiftAns, new CheckGiftAns { success = false }); });	// CPI 캠페인이 없다
			onShop<SaveCharDataReq>(ProtocolNumber.SaveCharDataReq, OnSaveCharData);
			onShop<LoadCharDataReq>(ProtocolNumber.LoadCharDataReq, OnLoadCharData);
			onShop<LoadDataCompleteReq>(ProtocolNumber.LoadDataCompleteReq, delegate(Session se, LoadDataCompleteReq r) { });
			onShop<BuySkillReq>(ProtocolNumber.BuySkillReq, OnBuySkill);
			onShop<GetNoticeReq>(ProtocolNumber.GetNoticeReq, delegate(Session se, GetNoticeReq r) { send(se, ProtocolNumber.GetNoticeAns, noticeAns(r.type)); });
			onShop<ResurrectReq>(ProtocolNumber.ResurrectReq, OnResurrect);
			onShop<CreateCharReq>(ProtocolNumber.CreateCharReq, OnCreateChar);
			onShop<DeleteCharReq>(ProtocolNumber.DeleteCharReq, OnDeleteChar);
			onShop<SaveDataMoveRegisterReq>(ProtocolNumber.SaveDataMoveRegisterReq, OnMoveSaveData);
			onShop<ChatReq>(ProtocolNumber.ChatReq, OnShopChat);
			onShop<SwitchChatReq>(ProtocolNumber.SwitchChatReq, OnSwitchChat);
			onShop<KeepAliveReq>(ProtocolNumber.KeepAliveReq, delegate(Session se, KeepAliveReq r) { });
			onShop<PurchaseSyncReq>(ProtocolNumber.PurchaseSyncReq, delegate(Session se, PurchaseSyncReq r) { send(se, ProtocolNumber.PurchaseSyncAns, purchaseSync(se, r)); });
			onShop<PurchaseVerificationReq>(ProtocolNumber.PurchaseVerificationReq, OnPurchaseVerification);
			onShop<LogReq>(ProtocolNumber.LogReq, delegate(Session se, LogReq r) { Log("client log " + r.logCode + ": " + r.message); });
		}

		private void onShop<T>(ProtocolNumber id, Action<Session, T> handler) where T : class
		{
			_shopHandlers[(UInt16)id] = delegate(Session se, MemoryStream s) {
				T req = (T)_serializer.Deserialize(s, null, typeof(T));
				Log("recv shop " + id);
				handler(se, req);
			};
		}

		//---------------------------------
		// 데이터 파일 (클라이언트와 같은 것)
		private static CSVTableReader readResource(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			return new CSVTableReader(File.Exists(path) ? File.ReadAllText(path) : string.Empty);
		}

		// a row's cell by its column name
		private static string cell(string[] columns, string[] row, string name)
		{
			int i = Array.IndexOf(columns, name);
			return i < 0 ? null : row[i];
		}

		private static uint number(string s)
		{
			uint n;
			return uint.TryParse(s, out n) ? n : 0;
		}

		private void loadProducts()
		{
			CSVTableReader reader = readResource("ShopProductTable");
			string[] iapColumns = reader.GetColumns("IAPIDTable");
			Dictionary<uint, string> iapIds = new Dictionary<uint, string>();
			foreach (string[] row in reader.GetTable("IAPIDTable"))
				iapIds[number(cell(iapColumns, row, "Code"))] = cell(iapColumns, row, "Google");

			string[] columns = reader.GetColumns("ProductTable");
			Lang[] langs = { Lang.ko, Lang.en, Lang.jp, Lang.cs, Lang.ct };
			string[] descColumns = { "DescKo", "DescEn", "DescJp", "DescCs", "DescCt" };
			foreach (string[] row in reader.GetTable("ProductTable"))
			{
				if (number(cell(columns, row, "Disable")) == 1)
					continue;
				Product p = new Product { code = number(cell(columns, row, "Code")), classType = number(cell(columns, row, "ClassType")),
					bpPrice = number(cell(columns, row, "PriceBP")), gemPrice = number(cell(columns, row, "PriceGem")),
					goldPrice = number(cell(columns, row, "PriceGold")), dollarPrice = number(cell(columns, row, "PriceDollar")),
					iconName = cell(columns, row, "IconName") ?? string.Empty, forceServer = number(cell(columns, row, "ForceServer")) != 0 };
				string iapId;
				if (iapIds.TryGetValue(p.code, out iapId))
					p.iapId = iapId;
				for (int i = 1; i <= 5; ++i)
				{
					string item = cell(columns, row, "Item" + i);
					if (string.IsNullOrEmpty(item))
						continue;
					string[] pair = item.Split('*');
					p.items.Add(new ItemInfo { itemType = number(pair[0]), stackCount = pair.Length > 1 ? number(pair[1]) : 1 });
				}
				for (int i = 0; i < langs.Length; ++i)
					p.descs[langs[i]] = (cell(columns, row, descColumns[i]) ?? string.Empty).Replace("\\n", "\n");
				_products[p.code] = p;
			}
		}

		private ProductInfo productInfo(Product p, Lang lang)
		{
			string desc;
			if (!p.descs.TryGetValue(lang, out desc))
				p.descs.TryGetValue(Lang.en, out desc);
			string[] parts = (desc ?? string.Empty).Split('\n');
			ProductInfo info = new ProductInfo { productCode = p.code, classType = p.classType, name = parts[0], desc = parts.Length > 1 ? parts[1] : string.Empty,
				forceServer = p.forceServer, goldPrice = p.goldPrice, gemPrice = p.gemPrice, bpPrice = p.bpPrice, iconName = p.iconName,
				iapId = p.iapId, dollarPrice = p.dollarPrice, cashPrice = string.Empty };
			info.items.AddRange(p.items.Select(i => new ItemInfo { itemType = i.itemType, stackCount = i.stackCount }));
			return info;
		}

		//---------------------------------
		// 상점 계정
		private ShopAccount shopAccount(Account a)
		{
			ShopAccount sa;
			if (!_shopAccounts.TryGetValue(a, out sa))
				_shopAccounts[a] = sa = new ShopAccount();
			return sa;
		}

		// the session's shop account (a guest's when it has not logged in)
		private ShopAccount shop(Session se)
		{
			return shopAccount(account(se));
		}

		private void leaveShop(Session se)
		{
			if (se.shop && se.account != null && shop(se).session == se)
				shop(se).session = null;
		}

		// the character of that charNo, made from what the request tells of it when the server has not seen it
		private CharSyncData.PerCharData character(ShopAccount sa, uint charNo, string name, uint classType, uint level)
		{
			CharSyncData.PerCharData c;
			if (!sa.chars.TryGetValue(charNo, out c))
			{
				sa.chars[charNo] = c = new CharSyncData.PerCharData { charNo = charNo, name = name ?? string.Empty, classType = classType, level = level };
				c.slotNo = charNo;
			}
			return c;
		}

		// what a product or gift gives: gold, gem and BP to the money, the rest to the character, each with its own iid
		private List<ItemInfo> give(Session se, ShopAccount sa, CharSyncData.PerCharData c, IEnumerable<ItemInfo> items)
		{
			List<ItemInfo> given = new List<ItemInfo>();
			foreach (ItemInfo i in items)
			{
				ItemInfo g = new ItemInfo { itemType = i.itemType, stackCount = i.stackCount };
				if (i.itemType == GOLD)
					sa.gold += i.stackCount;
				else if (i.itemType == GEM)
					account(se).gem += i.stackCount;
				else if (i.itemType == BP)
					sa.bp += i.stackCount;
				else
				{
					g.iid = _nextIid++;
					c.items.Add(new CharSyncData.PerItemInfo { itemType = g.itemType, stackCount = g.stackCount, iid = g.iid });
				}
				given.Add(g);
			}
			return given;
		}

		private GetNoticeAns noticeAns(NoticeType type)
		{
			GetNoticeAns ans = new GetNoticeAns();
			List<string> notices;
			if (Notices.TryGetValue(type, out notices))
				ans.notice.AddRange(notices);
			return ans;
		}

		//---------------------------------
		// 로그인
		private void OnShopLogin(Session se, ShopLoginReq r)
		{
			// 계정 기반이면 로그인 서버가 준 키로, 아니면 기기가 계정이다
			Account a;
			if (r.idbased)
			{
				if (!_accounts.TryGetValue(r.id ?? string.Empty, out a) || a.key == 0 || a.key != r.key)
				{
					send(se, ProtocolNumber.ShopLoginAns, new ShopLoginAns { errorCode = ShopLoginAns.Error.E_PW });
					return;
				}
			}
			else if (string.IsNullOrEmpty(r.udid))
			{
				send(se, ProtocolNumber.ShopLoginAns, new ShopLoginAns { errorCode = ShopLoginAns.Error.E_ID });
				return;
			}
			else if (!_accounts.TryGetValue(r.udid, out a))
				a = newAccount(r.udid);

			// 같은 계정이 다른 곳에서 들어오면 먼저 있던 쪽은 내보낸다
			ShopAccount sa = shopAccount(a);
			if (sa.session != null && sa.session != se && sa.session.sock.IsConnected())
			{
				send(sa.session, ProtocolNumber.BanNoti, new obritia.Login.BanNoti { reason = obritia.Login.BanNoti.Reason.E_DUP_ID, msg = string.Empty });
				sa.session.account = null;
			}
			sa.session = se;
			se.account = a;
			se.chatRoom = r.chatOff ? 0 : ChatRoomNo;
			if (r.charNo > 0)
			{
				CharSyncData.PerCharData c = character(sa, r.charNo, r.charName, r.classType, r.level);
				c.level = Math.Max(c.level, r.level);
			}

			ShopLoginAns ans = new ShopLoginAns { errorCode = ShopLoginAns.Error.OK, usn = a.usn, chatRoomNo = se.chatRoom };
			ans.notice.AddRange(noticeAns(NoticeType.e_LocMain).notice);
			send(se, ProtocolNumber.ShopLoginAns, ans);
		}

		//---------------------------------
		// 상품
		private PurchaseSyncAns purchaseSync(Session se, PurchaseSyncReq r)
		{
			// 접속하지 못할 때 젬으로 산 것 (부활, 스킬): 젬은 클라이언트가 이미 뺐다
			ShopAccount sa = shop(se);
			if (r != null)
			{
				foreach (PurchaseInfo pi in r.infos)
					sa.purchaseId = Math.Max(sa.purchaseId, pi.purchaseId);
				if (r.infos.Count > 0)
					account(se).gem = r.nowGem;
			}
			return new PurchaseSyncAns { udid = r == null ? string.Empty : r.udid, purchaseId = sa.purchaseId, gem = account(se).gem };
		}

		private void OnProductList(Session se, ProductListReq r)
		{
			PurchaseSyncAns sync = purchaseSync(se, r.sync);
			ProductListAns ans = new ProductListAns { classType = r.classType, gemCount = account(se).gem, bpCount = shop(se).bp, purchaseId = sync.purchaseId };
			foreach (Product p in _products.Values)
			{
				if (p.classType == 0 || p.classType == r.classType)
					ans.products.Add(productInfo(p, r.lang));
			}
			send(se, ProtocolNumber.ProductListAns, ans);
		}

		private void OnProductBuy(Session se, ProductBuyReq r)
		{
			Account a = account(se);
			ShopAccount sa = shop(se);
			ProductBuyAns ans = new ProductBuyAns { udid = r.udid, productCode = r.productCode, charNo = r.charNo };
			Product p;
			if (!_products.TryGetValue(r.productCode, out p))
				ans.errorCode = ProductBuyAns.Error.E_INVALID_CODE;
			else if (p.classType != 0 && p.classType != r.classType)
				ans.errorCode = ProductBuyAns.Error.E_INVALID_CLASS;
			else if (p.iapId.Length > 0)
			{
				// 앱 스토어에서 산다: 거래 번호를 주고 결제 검증을 기다린다
				ans.errorCode = ProductBuyAns.Error.WaitIapAnswer;
				ans.trid = _nextTrid++;
				sa.iapTransactions[ans.trid] = p.code;
			}
			else if (p.gemPrice > 0 && a.gem < p.gemPrice)
				ans.errorCode = ProductBuyAns.Error.E_NOT_ENOUGH_GEM;
			else if (p.bpPrice > 0 && sa.bp < p.bpPrice)
				ans.errorCode = ProductBuyAns.Error.E_NOT_ENOUGH_BP;
			else if (p.goldPrice > 0 && sa.gold < p.goldPrice)
				ans.errorCode = ProductBuyAns.Error.E_PAYMENT_FAIL;
			else if (p.gemPrice == 0 && p.bpPrice == 0 && p.goldPrice == 0)
				ans.errorCode = ProductBuyAns.Error.E_NO_PRICE;
			else
			{
				a.gem -= p.gemPrice;
				sa.bp -= p.bpPrice;
				sa.gold -= p.goldPrice;
				ans.items.AddRange(give(se, sa, character(sa, r.charNo, r.charName, r.classType, r.charLevel), p.items));
				ans.errorCode = ProductBuyAns.Error.E_OK;
			}
			ans.gem = a.gem;
			ans.bp = sa.bp;
			send(se, ProtocolNumber.ProductBuyAns, ans);
		}

		private void OnPurchaseVerification(Session se, PurchaseVerificationReq r)
		{
			ShopAccount sa = shop(se);
			PurchaseVerificationAns ans = new PurchaseVerificationAns { iapId = r.iapId, orderId = r.orderId, trid = r.trid };
			ulong trid;
			uint code;
			Product p;
			if (!string.IsNullOrEmpty(r.orderId) && _usedOrders.Contains(r.orderId))
				ans.success = true;			// 이미 받은 주문: 더 줄 것이 없다
			else if (ulong.TryParse(r.trid, out trid) && sa.iapTransactions.TryGetValue(trid, out code)
				&& _products.TryGetValue(code, out p) && p.iapId == r.iapId && !string.IsNullOrEmpty(r.orderId))
			{
				sa.iapTransactions.Remove(trid);
				_usedOrders.Add(r.orderId);
				ans.success = true;
				foreach (ItemInfo i in p.items)
				{
					if (i.itemType == GEM)
						ans.addGem += i.stackCount;
					else if (i.itemType == GOLD)
						ans.addGold += i.stackCount;
				}
				account(se).gem += ans.addGem;
				sa.gold += ans.addGold;
			}
			else
				ans.statusCode = HackedStatus;	// 이 서버가 준 적 없는 거래
			send(se, ProtocolNumber.PurchaseVerificationAns, ans);
		}

		//---------------------------------
		// 아이템
		private void OnComposeItem(Session se, ComposeItemReq r)
		{
			ComposeItemAns ans = new ComposeItemAns { itemIndex = r.itemIndex, itemType = r.itemType, useGem = r.useGem, errorCode = ComposeItemAns.Error.E_OK };
			if (r.useGem)
			{
				if (account(se).gem < ComposeGemPrice)
					ans.errorCode = ComposeItemAns.Error.E_NOT_ENOUGH_GEM;
				else
					account(se).gem -= ComposeGemPrice;
			}
			send(se, ProtocolNumber.ComposeItemAns, ans);
		}

		private void OnRemoveItem(Session se, RemoveItemReq r)
		{
			RemoveItemAns ans = new RemoveItemAns { iid = r.iid, type = r.type, errorCode = RemoveItemAns.Error.E_NO_ITEM };
			CharSyncData.PerCharData c;
			if (shop(se).chars.TryGetValue(r.charNo, out c) && c.items.RemoveAll(i => i.iid == r.iid && r.iid != 0) > 0)
				ans.errorCode = RemoveItemAns.Error.E_OK;
			send(se, ProtocolNumber.RemoveItemAns, ans);
		}

		//---------------------------------
		// 선물
		private void OnCheckOpGift(Session se, CheckOpGiftReq r)
		{
			OpGiftNoti noti = new OpGiftNoti();
			noti.gifts.AddRange(Gifts.Where(g => !shop(se).receivedGifts.Contains(g.giftId)));
			if (noti.gifts.Count > 0)
				send(se, ProtocolNumber.OpGiftNoti, noti);
		}

		private void OnOpRecvGift(Session se, OpRecvGiftReq r)
		{
			ShopAccount sa = shop(se);
			OpRecvGiftAns ans = new OpRecvGiftAns();
			OpGiftNoti.GiftInfo gift = Gifts.FirstOrDefault(g => g.giftId == r.giftId);
			if (gift != null && sa.receivedGifts.Add(gift.giftId))
			{
				ans.success = true;
				ans.items.AddRange(give(se, sa, character(sa, r.charNo, r.charName, r.classType, 0), gift.items));
			}
			send(se, ProtocolNumber.OpRecvGiftAns, ans);
		}

		//---------------------------------
		// 스킬, 부활
		private void OnBuySkill(Session se, BuySkillReq r)
		{
			Account a = account(se);
			ShopAccount sa = shop(se);
			BuySkillAns ans = new BuySkillAns { skillLevel = r.skillLevel, errorCode = BuySkillAns.Error.E_OK };

			// 그 스킬 레벨의 값: 1000 위는 패시브 스킬
			bool passive = r.skillIndex > 1000;
			CSVTableReader table = passive ? _passiveSkillTable : _skillTable;
			string tableName = passive ? "PassiveSkillLevelTable" : "SkillLevelTable";
			string[] columns = table.GetColumns(tableName);
			string race = ((TorchRaceContext.eRaceID)r.classType).ToString();
			string[] row = table.GetTable(tableName).FirstOrDefault(x => number(cell(columns, x, "SkillIndex")) == r.skillIndex
				&& number(cell(columns, x, "SkillLevel")) == r.skillLevel && (passive || cell(columns, x, "race") == race));

			CharSyncData.PerCharData c;
			sa.chars.TryGetValue(r.charNo, out c);
			JDSaveData_v1.PerSkillInfo known = c == null ? null : c.skills.FirstOrDefault(s => s.skillIndex == r.skillIndex);
			uint price = row == null ? 0 : number(cell(columns, row, r.useGem ? "Gem" : "BP"));
			if (row == null)
				ans.errorCode = BuySkillAns.Error.E_SYSTEM;
			else if (known != null && known.skillLevel + 1 < r.skillLevel)
			{
				ans.errorCode = BuySkillAns.Error.NEED_PREV_SKILL;
				ans.skillLevel = known.skillLevel;
			}
			else if (r.useGem && a.gem < price)
				ans.errorCode = BuySkillAns.Error.NOT_ENOUGH_GEM;
			else if (!r.useGem && sa.bp < price)
				ans.errorCode = BuySkillAns.Error.NOT_ENOUGH_BP;
			else
			{
				if (r.useGem)
					a.gem -= price;
				else
					sa.bp -= price;
				if (c != null)
				{
					if (known == null)
						c.skills.Add(known = new JDSaveData_v1.PerSkillInfo { skillIndex = r.skillIndex });
					known.skillLevel = r.skillLevel;
				}
			}
			ans.gem = a.gem;
			ans.bp = sa.bp;
			send(se, ProtocolNumber.BuySkillAns, ans);
		}

		private void OnResurrect(Session se, ResurrectReq r)
		{
			Account a = account(se);
			ResurrectNoti noti = new ResurrectNoti { objectId = r.objectId, targetObjectId = r.targetObjectId, gameType = r.gameType, resultHp = 0, resultMp = 0 };
			if (a.gem < ResurrectGemPrice)
				noti.errorCode = ResurrectNoti.Error.NOT_ENOUGH_GEM;
			else
			{
				a.gem -= ResurrectGemPrice;
				noti.errorCode = ResurrectNoti.Error.SUCCESS;	// HP, MP 0: 가득 채워 살린다
			}
			noti.resultGem = a.gem;
			send(se, ProtocolNumber.ResurrectNoti, noti);
		}

		//---------------------------------
		// 캐릭터, 저장 데이터
		private void OnCreateChar(Session se, CreateCharReq r)
		{
			ShopAccount sa = shop(se);
			for (uint no = 1; no <= MaxChars; ++no)
			{
				if (sa.chars.ContainsKey(no))
					continue;
				CharSyncData.PerCharData c = character(sa, no, r.charName, r.classType, r.level);
				c.exp = r.exp;
				c.slotNo = r.slotNo;
				break;
			}
			send(se, ProtocolNumber.CreateCharAns, new CreateCharAns());
		}

		private void OnDeleteChar(Session se, DeleteCharReq r)
		{
			shop(se).chars.Remove(r.charNo);
			send(se, ProtocolNumber.DeleteCharAns, new DeleteCharAns());
		}

		private void OnSaveCharData(Session se, SaveCharDataReq r)
		{
			if (r.data == null)
			{
				send(se, ProtocolNumber.SaveCharDataAns, new SaveCharDataAns { errorCode = SaveCharDataAns.Error.E_SYSTEM });
				return;
			}
			// 저장은 클라이언트의 데이터가 그대로 계정의 것이 된다
			ShopAccount sa = shop(se);
			account(se).gem = r.data.gem;
			sa.gold = r.data.gold;
			sa.bp = r.data.battlePoint;
			foreach (uint no in sa.chars.Keys.ToArray())
			{
				if (!r.data.existCharNos.Contains(no))
					sa.chars.Remove(no);
			}
			if (r.data.curChar != null)
				sa.chars[r.data.curChar.charNo] = r.data.curChar;
			sa.save = r.data;
			sa.saveId = r.id;
			sa.saveDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
			send(se, ProtocolNumber.SaveCharDataAns, new SaveCharDataAns { errorCode = SaveCharDataAns.Error.E_OK });
		}

		// one answer a character (curCharIndex 1..totalCharCount); one E_NO_DATA answer when there is no save data
		private void OnLoadCharData(Session se, LoadCharDataReq r)
		{
			ShopAccount sa = shop(se);
			if (sa.save == null || sa.chars.Count == 0)
			{
				send(se, ProtocolNumber.LoadCharDataAns, new LoadCharDataAns { errorCode = LoadCharDataAns.Error.E_NO_DATA, ver = r.ver ?? string.Empty, dataVer = r.dataVer });
				return;
			}
			uint index = 0;
			foreach (CharSyncData.PerCharData c in sa.chars.Values)
			{
				CharSyncData data = new CharSyncData { ver = sa.save.ver, gold = sa.gold, gem = account(se).gem, battlePoint = sa.bp, curChar = c,
					curCharNo = sa.save.curCharNo, curPurchaseId = sa.save.curPurchaseId, curItemSerial = sa.save.curItemSerial, lastRunDay = sa.save.lastRunDay };
				data.existCharNos.AddRange(sa.chars.Keys);
				send(se, ProtocolNumber.LoadCharDataAns, new LoadCharDataAns { errorCode = LoadCharDataAns.Error.E_OK, id = sa.saveId ?? string.Empty,
					ver = r.ver ?? string.Empty, dataVer = r.dataVer, date = sa.saveDate, charData = data, totalCharCount = (uint)sa.chars.Count, curCharIndex = ++index });
			}
		}

		// the device's save data moves to the account id (signed in with the platform's session key)
		private void OnMoveSaveData(Session se, SaveDataMoveRegisterReq r)
		{
			ShopAccount from = shop(se);
			Account to;
			SaveDataMoveRegisterAns ans = new SaveDataMoveRegisterAns { errorCode = SaveDataMoveRegisterAns.Error.E_OK, hackCharName = string.Empty };
			if (string.IsNullOrEmpty(r.id) || string.IsNullOrEmpty(r.sessionKey))
				ans.errorCode = SaveDataMoveRegisterAns.Error.E_INVALID_KEY;
			else if (from.save == null)
				ans.errorCode = SaveDataMoveRegisterAns.Error.E_NO_DATA;
			else if (_accounts.TryGetValue(r.id, out to) && shopAccount(to).save != null)
				ans.errorCode = SaveDataMoveRegisterAns.Error.E_ALREADY_REGISTER;
			else
			{
				if (to == null)
					to = newAccount(r.id);
				ShopAccount sa = shopAccount(to);
				to.gem = account(se).gem;
				sa.gold = from.gold;
				sa.bp = from.bp;
				sa.chars = from.chars;
				sa.save = from.save;
				sa.saveId = from.saveId;
				sa.saveDate = from.saveDate;
				from.chars = new SortedDictionary<uint, CharSyncData.PerCharData>();
				from.save = null;
			}
			send(se, ProtocolNumber.SaveDataMoveRegisterAns, ans);
		}

		//---------------------------------
		// 전체 채팅
		private void OnShopChat(Session se, ChatReq r)
		{
			if (se.chatRoom == 0 || r.chnlNo != se.chatRoom)
				return;
			foreach (Session other in _sessions)
			{
				if (other != se && other.shop && other.chatRoom == se.chatRoom)
					send(other, ProtocolNumber.ChatReq, r);
			}
		}

		private void OnSwitchChat(Session se, SwitchChatReq r)
		{
			se.chatRoom = r.onOff ? ChatRoomNo : 0;
			send(se, ProtocolNumber.SwitchChatAns, new SwitchChatAns { onOff = r.onOff, chatRoomNo = se.chatRoom });
		}
	}
}
