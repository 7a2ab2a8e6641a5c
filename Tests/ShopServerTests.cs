using System;
using System.Collections.Generic;
using System.IO;
using obritia.Game;
using obritia.Shop;
using StandIn;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

// The shop server's rules that the shop, purchase and save-data jobs rest on, through the server
// stand-in in-process and the client's own framing (SEPNetClient) and serializer.
[Collection("Engine")]
public class ShopServerTests : IDisposable
{
	static readonly MessageSerializer Serializer = new MessageSerializer();
	readonly GameServer.Server _server = new GameServer.Server();
	readonly SEPNetClient _sock = new SEPNetClient();

	public ShopServerTests()
	{
		// Reset before and after, so no engine state passes between tests.
		Engine.Reset();
		_server.Start(0, 0, 0);
		Assert.True(_sock.Connect("127.0.0.1", (ushort)_server.ShopPort, null));
	}

	public void Dispose()
	{
		_sock.Close();
		_server.Stop();
		Engine.Reset();
	}

	T Ask<T>(ProtocolNumber id, object req, ProtocolNumber answer) where T : class
	{
		MemoryStream s = new MemoryStream();
		Serializer.Serialize(s, req);
		Assert.True(_sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
		ushort type = 0;
		MemoryStream r = null;
		// Null until a whole packet has arrived; one request is asked at a time, so the next
		// packet is its answer.
		PlayerSession.RunUntil(() => (r = _sock.RecvPacket(ref type)) != null);
		Assert.Equal(answer, (ProtocolNumber)type);
		return (T)Serializer.Deserialize(r, null, typeof(T));
	}

	// a new device's account, its archer (charNo 1) known to the server
	void Login(string udid = "device-1")
	{
		ShopLoginAns login = Ask<ShopLoginAns>(ProtocolNumber.ShopLoginReq, new ShopLoginReq { udid = udid, id = udid, charNo = 1, charName = "하나",
			classType = 1, level = 3, logined = true, lang = Lang.en, phoneNumber = "", phoneModel = "", appVersion = "1.2.6", deviceId = udid }, ProtocolNumber.ShopLoginAns);
		Assert.Equal(ShopLoginAns.Error.OK, login.errorCode);
	}

	ProductBuyAns Buy(uint productCode, uint classType = 1)
	{
		return Ask<ProductBuyAns>(ProtocolNumber.ProductBuyReq, new ProductBuyReq { udid = "device-1", productCode = productCode, charName = "하나",
			classType = classType, charNo = 1, localDateTime = "", charLevel = 3 }, ProtocolNumber.ProductBuyAns);
	}

	[Fact]
	public void BuyTakesThePriceAndGivesTheItemsOrRefusesWhenShort()
	{
		Login();

		// gem: 30 to start, the rare chest costs 10 and goes to the character with an iid
		ProductBuyAns ans = Buy(1003);
		Assert.Equal(ProductBuyAns.Error.E_OK, ans.errorCode);
		// Gem counts follow the server's starting count: 30 - 10.
		Assert.Equal(GameServer.Server.StartGem - 10, ans.gem);
		Assert.Equal(301u, Assert.Single(ans.items).itemType);
		Assert.NotEqual(0ul, ans.items[0].iid);

		// short of gem (the legend chest is 30), of BP, of gold (1000: three potion sets of 300, not four)
		ans = Buy(1005);
		Assert.Equal(ProductBuyAns.Error.E_NOT_ENOUGH_GEM, ans.errorCode);
		// A refused buy takes no gem.
		Assert.Equal(GameServer.Server.StartGem - 10, ans.gem);
		Assert.Equal(ProductBuyAns.Error.E_NOT_ENOUGH_BP, Buy(1004).errorCode);
		// 1000 gold buys three 300-gold sets (900); a fourth would need 1200.
		for (int i = 0; i < 3; ++i)
			Assert.Equal(ProductBuyAns.Error.E_OK, Buy(1001).errorCode);
		Assert.Equal(ProductBuyAns.Error.E_PAYMENT_FAIL, Buy(1001).errorCode);

		// another class's product, a hidden one
		Assert.Equal(ProductBuyAns.Error.E_INVALID_CLASS, Buy(1004, 2).errorCode);
		Assert.Equal(ProductBuyAns.Error.E_INVALID_CODE, Buy(1099).errorCode);

		// the product list is the client's table: class 1 sees its weapon chest, class 2 does not
		ProductListAns list = Ask<ProductListAns>(ProtocolNumber.ProductListReq, new ProductListReq { classType = 2, lang = Lang.en }, ProtocolNumber.ProductListAns);
		Assert.DoesNotContain(list.products, p => p.productCode == 1004);
		Assert.Contains(list.products, p => p.productCode == 2001 && p.iapId == "daaf_7gem" && p.name == "7 Gems");
		// The list's gem count reflects the chest bought above.
		Assert.Equal(GameServer.Server.StartGem - 10, list.gemCount);
	}

	[Fact]
	public void StorePurchasesAnswerUnpaidAndOnlyAPaidOneIsVerifiedOnce()
	{
		Login();
		ProductBuyAns ans = Buy(2001);
		Assert.Equal(ProductBuyAns.Error.WaitIapAnswer, ans.errorCode);

		List<string> failed = new List<string>();
		List<GooglePurchase> paid = new List<GooglePurchase>();
		Action<string> onFailed = e => failed.Add(e);
		Action<GooglePurchase> onPaid = p => paid.Add(p);
		GoogleIABManager.purchaseFailedEvent += onFailed;
		GoogleIABManager.purchaseSucceededEvent += onPaid;
		try {
			// the store answers on a later frame: not paid
			GoogleIAB.purchaseProduct("daaf_7gem", ans.trid.ToString());
			PlayerSession.RunUntil(() => failed.Count > 0);
			Assert.Empty(paid);

			// only the test's own call makes it paid
			GoogleIAB.AnswerNextPurchasePaid();
			GoogleIAB.purchaseProduct("daaf_7gem", ans.trid.ToString());
			PlayerSession.RunUntil(() => paid.Count > 0);
			// The paid purchase does not also raise the failed event.
			Assert.Single(failed);
		}
		finally {
			// The store's events are static, so handlers are removed even if an assertion fails.
			GoogleIABManager.purchaseFailedEvent -= onFailed;
			GoogleIABManager.purchaseSucceededEvent -= onPaid;
		}

		// the paid purchase is verified once: 7 gems; the same order again adds nothing; a made-up one is refused
		GooglePurchase purchase = paid[0];
		Func<string, string, PurchaseVerificationAns> verify = (orderId, trid) => Ask<PurchaseVerificationAns>(ProtocolNumber.PurchaseVerificationReq,
			new PurchaseVerificationReq { iapId = purchase.productId, orderId = orderId, trid = trid, signature = purchase.signature, originalData = purchase.originalJson },
			ProtocolNumber.PurchaseVerificationAns);
		PurchaseVerificationAns first = verify(purchase.orderId, purchase.developerPayload);
		Assert.True(first.success);
		Assert.Equal(7u, first.addGem);
		PurchaseVerificationAns again = verify(purchase.orderId, purchase.developerPayload);
		Assert.True(again.success);
		// The same order is accepted again but adds no gem.
		Assert.Equal(0u, again.addGem);
		PurchaseVerificationAns madeUp = verify("GPA.made-up", "999");
		Assert.False(madeUp.success);
		Assert.NotEqual(0u, madeUp.statusCode);
	}

	[Fact]
	public void SavedDataLoadsBackOneAnswerACharacter()
	{
		Login();
		LoadCharDataAns none = Ask<LoadCharDataAns>(ProtocolNumber.LoadCharDataReq, new LoadCharDataReq { ver = "1.2.6", dataVer = 1 }, ProtocolNumber.LoadCharDataAns);
		// Nothing has been saved for this account yet.
		Assert.Equal(LoadCharDataAns.Error.SaveDataNotExists, none.errorCode);

		CharSyncData data = new CharSyncData { ver = 1, gold = 777, gem = 12, battlePoint = 40, curCharNo = 1,
			curChar = new CharSyncData.PerCharData { charNo = 1, name = "하나", level = 7, classType = 1 } };
		data.existCharNos.Add(1);
		SaveCharDataAns saved = Ask<SaveCharDataAns>(ProtocolNumber.SaveCharDataReq, new SaveCharDataReq { id = "install-1", ver = "1.2.6", dataVer = 1, data = data },
			ProtocolNumber.SaveCharDataAns);
		Assert.Equal(SaveCharDataAns.Error.E_OK, saved.errorCode);

		LoadCharDataAns loaded = Ask<LoadCharDataAns>(ProtocolNumber.LoadCharDataReq, new LoadCharDataReq { ver = "1.2.6", dataVer = 1 }, ProtocolNumber.LoadCharDataAns);
		Assert.Equal(LoadCharDataAns.Error.None, loaded.errorCode);
		Assert.Equal(new object[] { 1u, 1u, "install-1", 777u, 12u, 40u, 7u },
			new object[] { loaded.curCharIndex, loaded.totalCharCount, loaded.id, loaded.charData.gold, loaded.charData.gem, loaded.charData.battlePoint, loaded.charData.curChar.level });

		// what was saved is what the shop now counts: 12 gems do not buy the 30-gem chest
		Assert.Equal(ProductBuyAns.Error.E_NOT_ENOUGH_GEM, Buy(1005).errorCode);
	}
}
