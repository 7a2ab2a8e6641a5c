// The shop server's part of the server stand-in: what ShopClient sends on the shop port, answered
// from a small state kept for each account: gold, gem (the account's) and BP, the characters with
// their items and skills, the save data, the received gifts, the in-app purchase transactions, the
// chat room. Buying takes the price (gold, gem or BP) or refuses when it is short; what is bought goes
// to the character (gold, gem and BP items to the money). Products come from the product table the
// client ships (Resources/ShopProductTable.txt), skill prices from its skill level tables. Items are
// enchanted, composed, sold, broken into pieces and random boxes opened by the client's item table and
// enchant table (Resources/ItemTable.txt, ItemEnchantTable.txt); a CPI gift is paid once to a device.
// A backup restores once a day, not to a client of an older data version, nor when a character is of no
// class; a device's data moves to an account whose name has the right length, signed in with the
// platform's session key, with no item or skill its characters could not have got.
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
		// the gem of a CPI campaign (an install from an ad) by device, paid once (CheckGiftReq)
		public readonly Dictionary<string, uint> CpiGifts = new Dictionary<string, uint>();

		private class ShopAccount
		{
			public uint gold = StartGold;
			public uint bp = StartBP;
			public uint purchaseId;			// 받은 오프라인 구매 기록의 마지막 번호
			public SortedDictionary<uint, CharSyncData.PerCharData> chars = new SortedDictionary<uint, CharSyncData.PerCharData>();
			public CharSyncData save;		// 마지막 저장 (돈과 캐릭터는 위의 것)
			public string saveId;			// 저장한 설치의 id
			public string saveDate;
			public uint saveDataVer;		// 저장한 클라이언트의 데이터 버전
			public DateTime restoredDay;	// 저장 데이터로 마지막 복구한 날 (복구는 하루 한 번)
			public HashSet<uint> receivedGifts = new HashSet<uint>();
			public HashSet<string> gemSkills = new HashSet<string>();	// 젬으로 배운 스킬 레벨 (캐릭터/스킬/레벨): 캐릭터 레벨 위라도 된다
			public Dictionary<ulong, uint> iapTransactions = new Dictionary<ulong, uint>();	// trid -> product code
			public Session session;			// 로그인한 상점 세션
		}

		private class Product
		{
			public uint code, classType, bpPrice, gemPrice, goldPrice, dollarPrice, piecePrice;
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
		private HashSet<string> _paidCpi = new HashSet<string>();
		private CSVTableReader _itemTable, _enchantTable;

		private void registerShop()
		{
			loadProducts();
			_skillTable = readResource("SkillLevelTable");
			_passiveSkillTable = readResource("PassiveSkillLevelTable");
			_itemTable = readResource("ItemTable");
			_enchantTable = readResource("ItemEnchantTable");

			OpGiftNoti.GiftInfo welcome = new OpGiftNoti.GiftInfo { giftId = 1, desc = "Welcome gift" };
			welcome.items.Add(new ItemInfo { itemType = GEM, stackCount = 5 });
			welcome.items.Add(new ItemInfo { itemType = 101, stackCount = 3 });
			Gifts.Add(welcome);
			Notices[NoticeType.e_LocMain] = new List<string> { "Welcome to Torch! (the server stand-in)" };

			onShop<ShopLoginReq>(ProtocolNumber.ShopLoginReq, OnShopLogin);
			onShop<ProductListReq>(ProtocolNumber.ProductListReq, OnProductList);
			onShop<ProductBuyReq>(ProtocolNumber.ProductBuyReq, OnProductBuy);
			onShop<EnchantItemReq>(ProtocolNumber.EnchantItemReq, OnEnchantItem);
			onShop<ComposeItemReq>(ProtocolNumber.ComposeItemReq, OnComposeItem);
			onShop<RemoveItemReq>(ProtocolNumber.RemoveItemReq, OnRemoveItem);
			onShop<CheckOpGiftReq>(ProtocolNumber.CheckOpGiftReq, OnCheckOpGift);
			onShop<OpRecvGiftReq>(ProtocolNumber.OpRecvGiftReq, OnOpRecvGift);
			onShop<OpenGachaReq>(ProtocolNumber.OpenGachaReq, OnOpenGacha);
			onShop<CheckGiftReq>(ProtocolNumber.CheckGiftReq, OnCheckGift);
			onShop<SaveCharDataReq>(ProtocolNumber.SaveCharDataReq, OnSaveCharData);
			onShop<LoadCharDataReq>(ProtocolNumber.LoadCharDataReq, OnLoadCharData);
			onShop<LoadDataCompleteReq>(ProtocolNumber.LoadDataCompleteReq, delegate(Session se, LoadDataCompleteReq r) { shop(se).restoredDay = DateTime.Today; });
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
					goldPrice = number(cell(columns, row, "PriceGold")), dollarPrice = number(cell(columns, row, "PriceDollar")), piecePrice = number(cell(columns, row, "PricePiece")),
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
				iapId = p.iapId, dollarPrice = p.dollarPrice, cashPrice = string.Empty, piecePrice = p.piecePrice };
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
					// a stackable item onto its stack; equipment with its base stats
					CharSyncData.PerItemInfo stack = number(itemCell(i.itemType, "maxStack")) > 1 ? c.items.FirstOrDefault(x => x.itemType == i.itemType) : null;
					if (stack != null)
					{
						stack.stackCount += g.stackCount;
						g.iid = stack.iid;
					}
					else
					{
						g.iid = _nextIid++;
						c.items.Add(new CharSyncData.PerItemInfo { itemType = g.itemType, stackCount = g.stackCount, iid = g.iid,
							minVal = number(itemCell(i.itemType, "min")), maxVal = number(itemCell(i.itemType, "max")) });
					}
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
			else if (p.piecePrice > 0 && pieces(sa, r.charNo) < p.piecePrice)
				ans.errorCode = ProductBuyAns.Error.E_NOT_ENOUGH_PIECE;
			else if (p.gemPrice == 0 && p.bpPrice == 0 && p.goldPrice == 0 && p.piecePrice == 0)
				ans.errorCode = ProductBuyAns.Error.E_NO_PRICE;
			else
			{
				a.gem -= p.gemPrice;
				sa.bp -= p.bpPrice;
				sa.gold -= p.goldPrice;
				takeItems(sa.chars.ContainsKey(r.charNo) ? sa.chars[r.charNo] : null, (uint)TorchItemDef.ItemType.PIECE, p.piecePrice);
				ans.items.AddRange(give(se, sa, character(sa, r.charNo, r.charName, r.classType, r.charLevel), p.items));
				ans.errorCode = ProductBuyAns.Error.E_OK;
			}
			ans.gem = a.gem;
			ans.bp = sa.bp;
			ans.piece = pieces(sa, r.charNo);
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
		// two of the item (or one and gem for the other) become the item its composeTo names
		private void OnComposeItem(Session se, ComposeItemReq r)
		{
			ComposeItemAns ans = new ComposeItemAns { itemIndex = r.itemIndex, itemType = r.itemType, useGem = r.useGem, errorCode = ComposeItemAns.Error.E_OK };
			CharSyncData.PerCharData c;
			shop(se).chars.TryGetValue(r.charNo, out c);
			uint composeTo = itemType(itemCell(r.itemType, "composeTo"));
			List<CharSyncData.PerItemInfo> materials = c == null ? new List<CharSyncData.PerItemInfo>()
				: c.items.Where(i => i.itemType == r.itemType).OrderBy(i => i.enchantLevel).Take(r.useGem ? 1 : 2).ToList();
			if (composeTo == 0 || materials.Count < (r.useGem ? 1 : 2))
				ans.errorCode = ComposeItemAns.Error.E_INVALID_ITEM;
			else if (r.useGem && account(se).gem < ComposeGemPrice)
				ans.errorCode = ComposeItemAns.Error.E_NOT_ENOUGH_GEM;
			else
			{
				if (r.useGem)
					account(se).gem -= ComposeGemPrice;
				foreach (CharSyncData.PerItemInfo m in materials)
					c.items.Remove(m);
				ItemInfo got = give(se, shop(se), c, new[] { new ItemInfo { itemType = composeTo, stackCount = 1 } })[0];
				ans.itemType = got.itemType;
				ans.iid = got.iid;
			}
			ans.gem = account(se).gem;
			send(se, ProtocolNumber.ComposeItemAns, ans);
		}

		// to the next enchant level, for gold or gem (the enchant table's price), up to the table's highest
		private void OnEnchantItem(Session se, EnchantItemReq r)
		{
			Account a = account(se);
			ShopAccount sa = shop(se);
			EnchantItemAns ans = new EnchantItemAns { itemIndex = r.itemIndex, iid = r.iid, errorCode = EnchantItemAns.Error.E_INVALID_ITEM };
			CharSyncData.PerCharData c;
			CharSyncData.PerItemInfo item = sa.chars.TryGetValue(r.charNo, out c) ? c.items.FirstOrDefault(i => i.iid == r.iid && r.iid != 0) : null;
			string[] columns = _enchantTable.GetColumns("ItemEnchantTable");
			string[] row = item == null || itemCell(item.itemType, "enchant") != "1" ? null
				: _enchantTable.GetTable("ItemEnchantTable").LastOrDefault(x => number(cell(columns, x, "ItemLevel")) <= number(itemCell(item.itemType, "level")));
			if (row != null)
			{
				uint level = item.enchantLevel + 1;
				uint price = level * number(cell(columns, row, r.useGem ? "Gem" : "Gold"));
				if (item.enchantLevel >= number(cell(columns, row, "MaxEnchant")))
					ans.errorCode = EnchantItemAns.Error.E_MAX_LEVEL;
				else if (r.useGem && a.gem < price)
					ans.errorCode = EnchantItemAns.Error.E_NOT_ENOUGH_GEM;
				else if (!r.useGem && sa.gold < price)
					ans.errorCode = EnchantItemAns.Error.E_NOT_ENOUGH_GOLD;
				else
				{
					if (r.useGem)
						a.gem -= price;
					else
						sa.gold -= price;
					uint statUp = number(cell(columns, row, "StatUp"));
					uint min = number(itemCell(item.itemType, "min")), max = number(itemCell(item.itemType, "max"));
					item.enchantLevel = level;
					item.minVal = min + min * statUp * level / 100;
					item.maxVal = max + max * statUp * level / 100;
					ans.errorCode = EnchantItemAns.Error.E_OK;
				}
			}
			if (item != null)
			{
				ans.enchantLevel = item.enchantLevel;
				ans.minVal = item.minVal;
				ans.maxVal = item.maxVal;
			}
			ans.gem = a.gem;
			send(se, ProtocolNumber.EnchantItemAns, ans);
		}

		// one of the character's boxes opens: an item for its class of at least the box's grade (a weapon or armor box: of that kind)
		private void OnOpenGacha(Session se, OpenGachaReq r)
		{
			ShopAccount sa = shop(se);
			OpenGachaAns ans = new OpenGachaAns { itemType = r.itemType };
			CharSyncData.PerCharData c;
			CharSyncData.PerItemInfo box = sa.chars.TryGetValue(r.charNo, out c) ? c.items.FirstOrDefault(i => i.itemType == r.itemType) : null;
			string boxName = ((TorchItemDef.ItemType)r.itemType).ToString();
			string kind = boxName == "WeaponRandomBox" ? "Weapon" : boxName == "ClothRandomBox" ? "Cloth" : null;
			string[] columns = _itemTable.GetColumns("ItemTable");
			List<string[]> held = _itemTable.GetTable("ItemTable").Where(x => (cell(columns, x, "category") == "Weapon" || cell(columns, x, "category") == "Cloth")
				&& (kind == null || cell(columns, x, "category") == kind) && grade(cell(columns, x, "grade")) >= grade(itemCell(r.itemType, "grade"))
				&& classType(cell(columns, x, "class")) == r.classType).ToList();
			if (box != null && itemCell(r.itemType, "category") == "RandomBox" && held.Count > 0)
			{
				takeItems(c, r.itemType, 1);
				string[] got = held[_random.Next(held.Count)];
				ans.items.AddRange(give(se, sa, c, new[] { new ItemInfo { itemType = itemType(cell(columns, got, "type")), stackCount = 1 } }));
				ans.success = true;
			}
			send(se, ProtocolNumber.OpenGachaAns, ans);
		}

		//---------------------------------
		// 아이템 표

		// a cell of the item type's row of the item table; null when the table has none
		private string itemCell(uint itemType, string column)
		{
			string[] columns = _itemTable.GetColumns("ItemTable");
			string name = ((TorchItemDef.ItemType)itemType).ToString();
			string[] row = _itemTable.GetTable("ItemTable").FirstOrDefault(x => cell(columns, x, "type") == name);
			return row == null ? null : cell(columns, row, column);
		}

		private static uint itemType(string name)
		{
			TorchItemDef.ItemType t;
			return Enum.TryParse(name, out t) ? (uint)t : 0;
		}

		private static int grade(string name)
		{
			TorchItemDef.ItemData.Grade g;
			return Enum.TryParse(name, out g) ? (int)g : 0;
		}

		private static uint classType(string name)
		{
			TorchItemDef.CharClass c;
			return Enum.TryParse(name, out c) ? (uint)c : 0;
		}

		// the character's count of that item
		private uint pieces(ShopAccount sa, uint charNo)
		{
			CharSyncData.PerCharData c;
			return sa.chars.TryGetValue(charNo, out c) ? (uint)c.items.Where(i => i.itemType == (uint)TorchItemDef.ItemType.PIECE).Sum(i => i.stackCount) : 0;
		}

		// count of the character's items of that type go
		private static void takeItems(CharSyncData.PerCharData c, uint itemType, uint count)
		{
			if (c == null)
				return;
			foreach (CharSyncData.PerItemInfo i in c.items.Where(x => x.itemType == itemType).ToList())
			{
				uint taken = Math.Min(count, i.stackCount);
				i.stackCount -= taken;
				count -= taken;
				if (i.stackCount == 0)
					c.items.Remove(i);
			}
		}

		private void OnRemoveItem(Session se, RemoveItemReq r)
		{
			RemoveItemAns ans = new RemoveItemAns { iid = r.iid, type = r.type, errorCode = RemoveItemAns.Error.E_NO_ITEM };
			CharSyncData.PerCharData c;
			CharSyncData.PerItemInfo item = shop(se).chars.TryGetValue(r.charNo, out c) ? c.items.FirstOrDefault(i => i.iid == r.iid && r.iid != 0) : null;
			if (item != null && c.items.Remove(item))
			{
				ans.errorCode = RemoveItemAns.Error.E_OK;
				// sold: its price in gold; broken: its pieces
				if (r.type == RemoveItemReq.Type.SELL)
					shop(se).gold += number(itemCell(item.itemType, "sell")) * item.stackCount;
				else if (number(itemCell(item.itemType, "pieces")) > 0)
					ans.items.AddRange(give(se, shop(se), c, new[] { new ItemInfo { itemType = (uint)TorchItemDef.ItemType.PIECE, stackCount = number(itemCell(item.itemType, "pieces")) } }));
			}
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

		// the CPI campaign's gem for the device in the request, once
		private void OnCheckGift(Session se, CheckGiftReq r)
		{
			System.Text.RegularExpressions.Match udid = System.Text.RegularExpressions.Regex.Match(r.jsonData ?? string.Empty, "\"udid\":\"([^\"]*)\"");
			uint gem;
			CheckGiftAns ans = new CheckGiftAns { success = false };
			if (udid.Success && CpiGifts.TryGetValue(udid.Groups[1].Value, out gem) && _paidCpi.Add(udid.Groups[1].Value))
			{
				account(se).gem += gem;
				ans.success = true;
				ans.giftGem = gem;
			}
			send(se, ProtocolNumber.CheckGiftAns, ans);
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
				if (r.useGem)
					sa.gemSkills.Add(r.charNo + "/" + r.skillIndex + "/" + r.skillLevel);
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
				bossRaidResurrected(a);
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
			bool deleted = shop(se).chars.Remove(r.charNo);
			send(se, ProtocolNumber.DeleteCharAns, new DeleteCharAns { errorCode = deleted ? DeleteCharAns.Error.Success : DeleteCharAns.Error.NoCharacter });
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
			CharSyncData.PerCharData before;
			if (r.data.curChar != null && sa.chars.TryGetValue(r.data.curChar.charNo, out before))
			{
				// an account's client sends only its equipped active skills: the others learned here (BuySkillReq) stay, unequipped
				foreach (JDSaveData_v1.PerSkillInfo s in before.skills.Where(s => !r.data.curChar.skills.Any(c => c.skillIndex == s.skillIndex)))
					r.data.curChar.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = s.skillIndex, skillLevel = s.skillLevel, equiped = false });
			}
			if (r.data.curChar != null)
				sa.chars[r.data.curChar.charNo] = r.data.curChar;
			sa.save = r.data;
			sa.saveId = r.id;
			sa.saveDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
			sa.saveDataVer = r.dataVer;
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
			// 오늘 이미 복구했다, 이 클라이언트가 읽지 못하는 (더 새) 버전이다, 캐릭터가 말이 되지 않는다
			LoadCharDataAns.Error refused = sa.restoredDay == DateTime.Today ? LoadCharDataAns.Error.E_ALREADY_SAME_DAY_DATA
				: sa.saveDataVer > r.dataVer ? LoadCharDataAns.Error.E_WRONG_VERSION
				: sa.chars.Values.Any(corrupted) ? LoadCharDataAns.Error.E_CORRUPTED_DATA : LoadCharDataAns.Error.E_OK;
			if (refused != LoadCharDataAns.Error.E_OK)
			{
				send(se, ProtocolNumber.LoadCharDataAns, new LoadCharDataAns { errorCode = refused, ver = r.ver ?? string.Empty, dataVer = r.dataVer });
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

		public const int MinAccountName = 4, MaxAccountName = 24;	// 계정 (Ralratia id) 이름의 길이

		// the device's save data moves to the account id (signed in with the platform's session key)
		private void OnMoveSaveData(Session se, SaveDataMoveRegisterReq r)
		{
			ShopAccount from = shop(se);
			Account to;
			SaveDataMoveRegisterAns ans = new SaveDataMoveRegisterAns { errorCode = SaveDataMoveRegisterAns.Error.E_OK, hackCharName = string.Empty };
			CharSyncData.PerCharData hacked;
			if (r.id == null || r.id.Length < MinAccountName || r.id.Length > MaxAccountName)
				ans.errorCode = SaveDataMoveRegisterAns.Error.NAME_LENGTH;
			else if (!Ralratia.RalratiaPlatform.IsSessionOf(r.id, r.sessionKey))
				ans.errorCode = SaveDataMoveRegisterAns.Error.WRONG_SESSIONKEY;
			else if (from.save == null)
				ans.errorCode = SaveDataMoveRegisterAns.Error.UNSATISFIED_DATA;
			else if (_accounts.TryGetValue(r.id, out to) && shopAccount(to).save != null)
				ans.errorCode = SaveDataMoveRegisterAns.Error.E_ALREADY_REGISTER;
			else if ((hacked = from.chars.Values.FirstOrDefault(c => hackItem(c) != null)) != null)
			{
				ans.errorCode = SaveDataMoveRegisterAns.Error.HACK_ITEM;
				ans.hackItemType = hackItem(hacked).itemType;
				ans.hackCharName = hacked.name;
			}
			else if ((hacked = from.chars.Values.FirstOrDefault(c => hackSkill(from, c) != null)) != null)
			{
				ans.errorCode = SaveDataMoveRegisterAns.Error.HACK_SKILL;
				ans.hackSkillType = hackSkill(from, hacked).skillIndex;
				ans.hackCharName = hacked.name;
			}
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
				sa.saveDataVer = from.saveDataVer;
				from.chars = new SortedDictionary<uint, CharSyncData.PerCharData>();
				from.save = null;
				_devices.Remove(account(se).id);	// the device's data is gone: its next start is account-based
			}
			send(se, ProtocolNumber.SaveDataMoveRegisterAns, ans);
		}

		// a saved character that makes no sense: of no class (TorchRaceContext.eRaceID)
		private static bool corrupted(CharSyncData.PerCharData c)
		{
			return c.classType == 0 || !Enum.IsDefined(typeof(TorchRaceContext.eRaceID), (int)c.classType);
		}

		// an item the character cannot have got: one the item table lacks, or equipped below its level to equip (levelReq)
		private CharSyncData.PerItemInfo hackItem(CharSyncData.PerCharData c)
		{
			return c.items.FirstOrDefault(i => itemCell(i.itemType, "type") == null || (i.equiped && number(itemCell(i.itemType, "levelReq")) > c.level));
		}

		// a learned skill the character cannot have got: one its class's skill table (or the passive one, above 1000) lacks at
		// that level, or one above the character's level (PCLevelCap) not learned with gem (the skill menu sells only that above it)
		private JDSaveData_v1.PerSkillInfo hackSkill(ShopAccount sa, CharSyncData.PerCharData c)
		{
			string race = ((TorchRaceContext.eRaceID)c.classType).ToString();
			return c.skills.FirstOrDefault(s => {
				if (s.skillLevel == 0)
					return false;
				bool passive = s.skillIndex > 1000;
				CSVTableReader table = passive ? _passiveSkillTable : _skillTable;
				string tableName = passive ? "PassiveSkillLevelTable" : "SkillLevelTable";
				string[] columns = table.GetColumns(tableName);
				string[] row = table.GetTable(tableName).FirstOrDefault(x => number(cell(columns, x, "SkillIndex")) == s.skillIndex
					&& number(cell(columns, x, "SkillLevel")) == s.skillLevel && (passive || cell(columns, x, "race") == race));
				return row == null || (number(cell(columns, row, "PCLevelCap")) > c.level && !sa.gemSkills.Contains(c.charNo + "/" + s.skillIndex + "/" + s.skillLevel));
			});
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
