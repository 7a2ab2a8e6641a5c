/*
 * Runs in-app purchases through the GoogleIAB plugin and keeps a record of purchases the server
 * has not yet confirmed. Plugin callbacks, wired in OnEnable, write into the shared _tr
 * transaction and its state. The Process_IAP coroutine polls that state every 0.1 seconds to move
 * through purchase, server verification via ShopClient, and consume. Each purchase the plugin
 * reports is copied into _saveTrs and written to tr.jd, encrypted with the install id, so
 * FinishUncompletedPurchaseTransaction can finish it later. Awake must run before Flush, because
 * reading the file is what sets the path Flush writes to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Shop;
using ProtoBuf;
using System.IO;

/// <summary>
/// Singleton kept across scene loads: Awake restores saved transactions and Init starts the plugin,
/// while the public flags are set later, asynchronously, by the plugin callbacks.
/// </summary>
public class IAPManager : MonoBehaviour {

	/// <summary>
	/// Store listing entry built from plugin SKU info in queryInventorySucceededEvent; _price keeps
	/// the plugin's price string as given.
	/// </summary>
	public class Product
	{
		public string	_id;
		public string	_name;
		public string	_desc;
		public string	_price;
	};
	
	/// <summary>
	/// _isSuccess and _errorString report the outcome of the latest plugin callback; _errorString
	/// also supplies the text of error popups.
	/// </summary>
	[HideInInspector] public bool	_isSuccess = false;
	[HideInInspector] public string _errorString = string.Empty;
	
	/// <summary>
	/// Products keyed by product id; a later inventory query never overwrites an id that is already
	/// present.
	/// </summary>
	private Dictionary<string, Product>	_map = new Dictionary<string, Product>();
	private bool			_canPurchase;
	
	/// <summary>
	/// Ids collected by AddProductId for QueryInventory; duplicates are kept.
	/// </summary>
	private List< string >			skus_ = new List< string >();
	private bool					_inited = false;
	
	/// <summary>
	/// Persisted transactions awaiting server verification; Awake replaces it with the contents of
	/// tr.jd when that file decrypts and deserializes.
	/// </summary>
	private SavedTransactions		_saveTrs;
	
	/// <summary>
	/// Transaction in progress, shared by the plugin callbacks and Process_IAP through its _state
	/// field.
	/// </summary>
	public Transaction				_tr = new Transaction();
	
	private string					_transactionDataFilePath;
	
	private MessageSerializer		_serializer = new MessageSerializer();
	
	/// <summary>
	/// Set whenever _saveTrs changes; Flush writes only while it is set.
	/// </summary>
	private bool					_dirty = false;
	
	/// <summary>
	/// True while a Process_IAP coroutine runs; every exit path of the coroutine sets it back to
	/// false.
	/// </summary>
	private bool					_inIapProcess = false;
	
	private static IAPManager _instance=null;
	/// <summary>
	/// Returns the instance registered in Awake, or falls back to a scene search; this can be null
	/// if no IAPManager exists.
	/// </summary>
	public static IAPManager Instance
	{
		get
		{
			if(_instance ==null)
			{
				_instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;
			}
			
			return _instance;
		}
	}

	
	/// <summary>
	/// Starts from an empty version-1 list. If tr.jd is read and decrypted, its deserialized
	/// content replaces that list. If deserialization throws, the empty list stays in place and the
	/// file is left as is until the next Flush overwrites it.
	/// </summary>
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this.transform.gameObject);
		DontDestroyOnLoad(this);
		
		_saveTrs = new SavedTransactions();
		_saveTrs.ver = 1;
		
		// Besides reading, this call sets _transactionDataFilePath, which Flush depends on.
		MemoryStream ms = readTrDataToMemoryStream();
		if(ms != null)
		{
			SavedTransactions savTrs = null;
			
			try
			{
				savTrs = _serializer.Deserialize(ms, null, typeof(SavedTransactions)) as SavedTransactions;
			}
			catch(System.Exception)
			{
				TorchLogger.Log("IAPManager: saved transaction file is corrupted!!");
				return;
			}
			
			_saveTrs = savTrs;
		}
	}

	/// <summary>
	/// Starts the plugin; the answer arrives later through billingSupportedEvent or
	/// billingNotSupportedEvent, which set _inited. Also resets _tr to s_notyet.
	/// </summary>
	public void Init () {
		const string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(base64EncodedPublicKey);
		
		ClearTransaction();
	}

	public bool IsInited() { return _inited; }
	public bool CanPurchase() { return _canPurchase; }
	
	public void AddProductId(string productId)
	{
		skus_.Add(productId);
	}
	
	/// <summary>
	/// Asks for details of every id added so far; the result arrives in
	/// queryInventorySucceededEvent or queryInventoryFailedEvent.
	/// </summary>
	public void QueryInventory()
	{
		GoogleIAB.queryInventory(skus_.ToArray());
	}
	
	public Transaction.State GetTransactionState() { return _tr._state; }
	
	/// <summary>
	/// Copies field by field, so a saved entry keeps its values when _tr is later reset by
	/// ClearTransaction or refilled by a callback.
	/// </summary>
	Transaction CloneTransaction(Transaction tr)
	{
		Transaction ret = new Transaction();
		
		ret._developerPayload = tr._developerPayload;
		ret._orderId = tr._orderId;
		ret._productId = tr._productId;
		ret._originalJson = tr._originalJson;
		ret._signature = tr._signature;
		ret._state = tr._state;
		
		return ret;
	}
	
	/// <summary>
	/// Adds a copy of _tr unless an entry with the same product id and order id is already saved,
	/// then writes the file at once.
	/// </summary>
	public void SaveTransaction()
	{
		foreach(var tr in _saveTrs.trs)
		{
			if(tr._productId == _tr._productId && tr._orderId == _tr._orderId)
			{
				TorchLogger.Log(string.Format("[IAP] already saved transaction. productId - {0}, orderId - {1}", _tr._productId, _tr._orderId));
				return;
			}
		}
		_saveTrs.trs.Add(CloneTransaction(_tr));
		_dirty = true;
		
		TorchLogger.Log(string.Format("transaction saved. productId - {0}, orderId - {1}", _tr._productId, _tr._orderId));
		
		Flush();
	}
	
	/// <summary>
	/// Returns the first saved entry, or null when the list is empty.
	/// </summary>
	public Transaction GetSavedTransaction()
	{
		if(_saveTrs.trs.Count == 0)
			return null;
		
		return _saveTrs.trs[0];
	}
	
	/// <summary>
	/// Returns the live list rather than a copy, so a caller's changes affect what Flush writes.
	/// </summary>
	public List<Transaction> GetSavedTransactions() { return _saveTrs.trs; }
	
	/// <summary>
	/// Removes the first entry matching both product id and order id; trId plays no part in the
	/// match. Marks the list dirty and flushes even when nothing matched, which rewrites the file
	/// unchanged.
	/// </summary>
	public void RemoveSavedTransaction(string productId, string orderId, string trId)
	{
		Transaction	tr = null;
		foreach(Transaction i in _saveTrs.trs)
		{
			if(i._productId == productId && i._orderId == orderId)
			{
				tr = i;
				TorchLogger.Log(string.Format("[IAP] saved-transaction is removed. productId - {0}, orderId - {1}", _tr._productId, _tr._orderId));
				break;
			}
		}
		
		if(tr != null)
			_saveTrs.trs.Remove(tr);
		
		_dirty = true;
		Flush();
	}
	
	/// <summary>
	/// Removes by reference without setting _dirty or flushing, so the change reaches disk only
	/// when a later change sets _dirty and Flush runs.
	/// </summary>
	public void RemoveSavedTransaction(Transaction savedTr)
	{
		_saveTrs.trs.Remove(savedTr);
	}
	
	/// <summary>
	/// Serializes the list, encrypts it with the install id, and replaces the file. The delete
	/// comes first because File.OpenWrite does not truncate, so a shorter write would otherwise
	/// leave old bytes at the end.
	/// </summary>
	public void Flush()
	{
		if(!_dirty)
			return;
		
		MemoryStream ms = new MemoryStream();
		
		_serializer.Serialize(ms, _saveTrs);
		
		byte[] encBuffer = AESCrypto.EncryptString(ms.ToArray(), PridaRix.JDGameData.GetInstallId());
		
		if(File.Exists(_transactionDataFilePath))
			File.Delete(_transactionDataFilePath);
		
		FileStream	fs = File.OpenWrite(_transactionDataFilePath);
		fs.Write(encBuffer, 0, encBuffer.Length);
		TorchLogger.Log(string.Format("SaveTransaction: write tr.jd [size={0}]", fs.Length));
		fs.Close();
		
		_dirty = false;
	}
	
	/// <summary>
	/// Resets _tr in place rather than replacing it, so any object that _tr currently refers to is
	/// cleared too.
	/// </summary>
	public void ClearTransaction()
	{
		_tr._state = Transaction.State.s_notyet;
		_tr._orderId = string.Empty;
		_tr._productId = string.Empty;
		_tr._signature = string.Empty;
		_tr._developerPayload = string.Empty;
		_tr._originalJson = string.Empty;
	}
	
	/// <summary>
	/// The state is set before the plugin call so that Process_IAP's first wait loop holds until a
	/// purchase callback changes it. FinishUncompletedPurchaseTransaction passes a saved developer
	/// payload in the trid slot.
	/// </summary>
	public void PurchaseProduct(string productId, string trid)
	{
		_tr._state = Transaction.State.s_purchasing;
		GoogleIAB.purchaseProduct(productId, trid);
	}
	
	/// <summary>
	/// Consumes the product held in _tr; Process_IAP waits on s_consuming until a consume callback
	/// replaces it.
	/// </summary>
	public void ConsumePurchase()
	{
		GoogleIAB.consumeProduct(_tr._productId);
		_tr._state = Transaction.State.s_consuming;
	}
	
	/// <summary>
	/// Handles the server's reply for _tr; a reply for any other product or order sets
	/// s_verification_error and leaves the saved list untouched. On success, gems are granted if
	/// addGem &gt; 0, otherwise addGold is added. For example, addGem 0 and addGold 500 adds 500
	/// gold and shows the auto-save dialog for account-based data. A reply with both amounts at
	/// zero gives s_verification_done_dummy instead. Success or a nonzero statusCode drops the
	/// saved entry; statusCode 0 keeps it for a later retry.
	/// </summary>
	public void SetVerificationResult(string productId, string orderId, string trId, bool success, uint statusCode, uint addGem, uint addGold)
	{
		if(_tr._productId != productId || _tr._orderId != orderId)
		{
			_tr._state = Transaction.State.s_verification_error;
			TorchLogger.LogError(string.Format("[IAP_LOG] fatal error!! recv invalid verification result. - {0}, {1} / {2}, {3}", _tr._productId, productId, _tr._orderId, orderId));
			return;
		}
		
		TorchLogger.Log(string.Format("[IAP_LOG] success = {0}, gold = {1}, gem = {2}", success, addGem, addGold));
		
		
		if(success)
		{
			if(addGem > 0)
			{
				PridaRix.JDGameData.Gem += addGem;
			}
			else
			{
				PridaRix.JDGameData.Gold += addGold;
				if(PridaRix.JDGameData.IsAccountBased())  AutoSaveManager.Instance.Show(true);
			}
			
			MenuManager.Instance.UpdateUI_Gold();
			GoldGemBPController.Instance.UpdateUI();
			PridaRix.JDGameData.Flush();
			
			if(addGem == 0 && addGold == 0)
			{
				_tr._state = Transaction.State.s_verification_done_dummy;
			}
			else
			{
				_tr._state = Transaction.State.s_verification_done;
			}
			
			RemoveSavedTransaction(productId, orderId, trId);
		}
		else if(statusCode > 0)
		{
			_errorString = string.Format(TorchStringTable.Instance.GetString("not_expected_error"), statusCode);
			_tr._state = Transaction.State.s_verification_hacked;
			
			RemoveSavedTransaction(productId, orderId, trId);
		}
		else
		{
			_tr._state = Transaction.State.s_verification_error;
		}
	}
	
	/// <summary>
	/// Returns null for any id that no successful inventory query has reported.
	/// </summary>
	public Product GetProduct(string productId)
	{
		if(_map.ContainsKey(productId))
			return _map[productId];
		return null;
	}
	
	public bool CheckHackDevice()
	{
		return false;
	}
	
	/// <summary>
	/// Ignores the call when productId or productName is null; trid is not checked.
	/// </summary>
	public void StartPurchaseTransaction(string productId, string trid, string productName)
	{
		if(productId == null || productName == null) return;
		
		StartCoroutine(Process_IAP(productId, trid, productName, null));
	}
	
	/// <summary>
	/// Resumes a saved transaction at the verification step, passing its developer payload as trid.
	/// </summary>
	public void FinishUncompletedPurchaseTransaction(Transaction savedTr, string productName)
	{
		if(savedTr == null)
			return;
		
		StartCoroutine(Process_IAP(savedTr._productId, savedTr._developerPayload, productName, savedTr));
	}
	
	/// <summary>
	/// Tells the user the purchase was kept for later; the saved entry stays on disk while _tr is
	/// reset.
	/// </summary>
	private void showPurchaseIncompleted()
	{				
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("purchase_save_transaction");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		
		Instance.ClearTransaction();
		TorchSpinner.Instance.ShowSpinner(false);
		dialog.Show(true);
	}
	
	private void showPurchaseErrorPopup(string message)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("error");
		dialog._textMessage.Text = message;
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;

		Instance.ClearTransaction();
		TorchSpinner.Instance.ShowSpinner(false);
		dialog.Show(true);
	}
	
	public bool IsInProcess_IAP()
	{
		return _inIapProcess;
	}
	
	/// <summary>
	/// Runs one purchase. A new purchase (savedTr null) starts with PurchaseProduct and waits for
	/// the plugin, while a saved one goes straight to verification. It then waits for
	/// SetVerificationResult, consumes the purchase, and shows a completion dialog.
	/// </summary>
	IEnumerator Process_IAP(string productId, string trid, string productName, Transaction savedTr)
	{
		_inIapProcess = true;
		
		if(savedTr == null)
		{		
			Instance.PurchaseProduct(productId, trid);
			
			while(Instance.GetTransactionState() == Transaction.State.s_purchasing)
			{
				yield return new WaitForSeconds(0.1f);
			}
			
			if(Instance.GetTransactionState() == Transaction.State.s_purchase_failed)
			{
				TorchLogger.LogError("[IAP_LOG] purchase failed - error " + Instance._errorString);
				
				showPurchaseErrorPopup(Instance._errorString);
				_inIapProcess = false;
				yield break;
			}
			else if(Instance.GetTransactionState() == Transaction.State.s_purchase_canceled)
			{
				TorchLogger.LogError("[IAP_LOG] purchase canceled - error " + Instance._errorString);
				
				Instance.ClearTransaction();
				TorchSpinner.Instance.ShowSpinner(false);
				_inIapProcess = false;
				yield break;
			}
			
			TorchLogger.Log("[IAP_LOG] purchase OK. start verification...");
		}
		else
		{
			// _tr now refers to the saved object itself, so the closing ClearTransaction also
			// empties that object's fields.
			Instance._tr = savedTr;
		}
		
		
		// With retryCount 1 the loop body runs once; both s_verification_done (break) and the
		// fall-through after the one-second wait lead on to consume.
		int retryCount = 1;
		bool alreadyRecved = false;
		for(int i=0;i<retryCount;i++)
		{
			// If the request cannot be sent, a new purchase shows the saved-for-later popup while
			// a resumed one only logs; either way the saved entry remains.
			if(!ShopClient.Instance.SendPurchaseVerification(Instance._tr))
			{
				if(savedTr == null)
				{
					showPurchaseIncompleted();
				}
				else
				{
					TorchLogger.Log(string.Format("[IAP] re-verification failed. productId - {0}, orderId - {1}", savedTr._productId, savedTr._orderId));
				}
				_inIapProcess = false;
				yield break;
			}

			// The wait holds while the state stays s_verification_sending, which the purchase
			// callbacks and saved entries carry. elapsed grows by the frame delta on each resume,
			// and once it passes 10 the coroutine gives up and keeps the entry.
			float elapsed = 0.0f;
			while(Instance.GetTransactionState() == Transaction.State.s_verification_sending)
			{
				yield return new WaitForSeconds(0.1f);
				
				elapsed += Time.deltaTime;
				if(elapsed > 10.0f)
				{
					showPurchaseIncompleted();
					_inIapProcess = false;
					yield break;
				}
			}

			if(Instance.GetTransactionState() == Transaction.State.s_verification_error)
			{
				TorchLogger.LogError("[IAP_LOG] verification failed - error " + Instance._errorString);
				
				showPurchaseIncompleted();
				_inIapProcess = false;
				yield break;
			}
			
			if(Instance.GetTransactionState() == Transaction.State.s_verification_hacked)
			{
				TorchLogger.LogError("[IAP_LOG] verification hacked - error " + Instance._errorString);
				
				showPurchaseErrorPopup(Instance._errorString);
				Instance.ClearTransaction();
				_inIapProcess = false;
				yield break;
			}
			
			if(Instance.GetTransactionState() == Transaction.State.s_verification_done)
			{
				break;
			}
			
			// The server granted nothing, so the completion dialog is skipped later, but the
			// purchase is still consumed.
			if(Instance.GetTransactionState() == Transaction.State.s_verification_done_dummy)
			{
				alreadyRecved = true;
			}
			
			yield return new WaitForSeconds(1.0f);
		}
		
		
		Instance.ConsumePurchase();

		TorchLogger.Log("[IAP_LOG][Android] start consume...");
		
		while(Instance.GetTransactionState() == Transaction.State.s_consuming)
		{
			yield return new WaitForSeconds(0.1f);
		}

		// A failed consume is reported to the server with SendLogReq, the saved entry is dropped,
		// and the plugin's error is shown.
		if(Instance.GetTransactionState() == Transaction.State.s_consume_failed)
		{
			TorchLogger.LogError("[IAP_LOG] consume failed - error " + Instance._errorString);
			
			ShopClient.Instance.SendLogReq(1, Instance._errorString);
			
			RemoveSavedTransaction(_tr._productId, _tr._orderId, _tr._developerPayload);
			showPurchaseErrorPopup(Instance._errorString);
			
			_inIapProcess = false;
			yield break;
		}
		else
		{
			// For a purchase already verified, SetVerificationResult has removed the entry, so
			// this usually matches nothing and only rewrites the file.
			RemoveSavedTransaction(_tr._productId, _tr._orderId, _tr._developerPayload);
		}
		
		TorchLogger.Log("[IAP_LOG] consume OK, transaction success.");

		TorchSpinner.Instance.ShowSpinner(false);
		
		if(!alreadyRecved)
		{		
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("buy");
			dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("buy_complete_a"), productName);
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			dialog._flag = ModalDialogController.MB_OK;
			dialog.Show(true);
		}
		
		
		Instance.ClearTransaction();
		_inIapProcess = false;
	}
	
	/// <summary>
	/// Reads the whole file, decrypts it with the install id, and returns a stream of the decrypted
	/// bytes positioned at 0. Any exception, such as a missing file, is logged and yields null.
	/// </summary>
	MemoryStream readTrDataToMemoryStream()
	{
		_transactionDataFilePath = Application.persistentDataPath + "/tr.jd";
		MemoryStream ms = new MemoryStream();
		
		try
		{
			FileStream fs = File.OpenRead(_transactionDataFilePath);
			// SetLength sizes the underlying buffer so the file can be read straight into
			// GetBuffer(); the length is cast to int.
			ms.SetLength(fs.Length);
			fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
			ms.Position = 0;
			TorchLogger.Log(string.Format("readTrDataToMemoryStream: load tr.jd [file size={0}][ms size={1}][ms_buf size={2}]", fs.Length, ms.Length, ms.GetBuffer().Length));
			fs.Close();
			
			int outDecryptedContentLength = 0;
			byte[] buf = AESCrypto.DecryptString(ms.ToArray(), PridaRix.JDGameData.GetInstallId(), ref outDecryptedContentLength);
			
			ms = new MemoryStream();
			// Only the first outDecryptedContentLength bytes of buf are content.
			ms.Write(buf, 0, outDecryptedContentLength);
			ms.Position = 0;
			
			return ms;
		}
		catch (System.Exception e)
		{
			TorchLogger.Log(string.Format("readTrDataToMemoryStream: exception {0}", e.Message));
		}

		return null;
	}

	/// <summary>
	/// Subscribes to the plugin's static events; OnDisable removes the same handlers so a disabled
	/// instance receives no callbacks.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	void billingSupportedEvent()
	{
		TorchLogger.Log("billingSupportedEvent");
		_canPurchase = true;
		_isSuccess = true;
		_errorString = string.Empty;
		_inited = true;
	}
	

	/// <summary>
	/// _inited is set here as well, so IsInited means an answer arrived, not that billing works.
	/// </summary>
	void billingNotSupportedEvent(string error)
	{
		TorchLogger.Log("billingNotSupportedEvent: " + error);
		_canPurchase = false;
		_isSuccess = false;
		_errorString = error;
		_inited = true;
	}
	

	/// <summary>
	/// Adds products not yet in _map. Each owned purchase the plugin returns is loaded into _tr at
	/// s_verification_sending and saved, leaving the last one in _tr. This is how unconsumed
	/// purchases from earlier runs reach FinishUncompletedPurchaseTransaction.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		TorchLogger.Log("queryInventorySucceededEvent");
		
		foreach(var item in skus)
		{
			if(_map.ContainsKey(item.productId))
				continue;
			
			Product product = new Product();
			product._id = item.productId;
			product._name = item.title;
			product._desc = item.description;
			product._price = item.price;
			_map.Add(item.productId, product);
		}
		
		foreach(var item in purchases)
		{
			_tr._state = Transaction.State.s_verification_sending;
			_tr._productId = item.productId;
			_tr._orderId = item.orderId;
			_tr._developerPayload = item.developerPayload;
			_tr._signature = item.signature;
			_tr._originalJson = item.originalJson;
			
			SaveTransaction();
		}
		
		_isSuccess = true;
		_errorString = string.Empty;
	}
	

	void queryInventoryFailedEvent(string error)
	{
		TorchLogger.Log("queryInventoryFailedEvent: " + error);
		_isSuccess = false;
		_errorString = error;
	}
	

	/// <summary>
	/// Only logs; the state moves on through purchaseSucceededEvent.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		TorchLogger.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	/// <summary>
	/// Moving _tr to s_verification_sending releases Process_IAP's purchase wait, and the purchase
	/// is saved before verification so it survives a restart.
	/// </summary>
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		TorchLogger.Log("purchaseSucceededEvent: " + purchase);
		
		_tr._state = Transaction.State.s_verification_sending;
		
		_tr._productId = purchase.productId;
		_tr._orderId = purchase.orderId;
		_tr._developerPayload = purchase.developerPayload;
		_tr._signature = purchase.signature;
		_tr._originalJson = purchase.originalJson;
		
		SaveTransaction();
		
		_isSuccess = true;
		_errorString = string.Empty;
	}

	/// <summary>
	/// s_purchase_failed ends the purchase wait, and Process_IAP then shows _errorString.
	/// </summary>
	void purchaseFailedEvent(string error)
	{
		TorchLogger.Log("purchaseFailedEvent: " + error);
		_tr._state = Transaction.State.s_purchase_failed;
		
		_isSuccess = false;
		_errorString = error;
		
		if(error.EndsWith("already been purchased."))
		{
			// 이미 구매했던 아이템일 경우.
			_errorString = TorchStringTable.Instance.GetString("already_purchased_product");
		}
	}
	
	/// <summary>
	/// s_consume_done ends the consume wait in Process_IAP, which then goes on to complete the
	/// purchase.
	/// </summary>
	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		TorchLogger.Log("consumePurchaseSucceededEvent: " + purchase);
		
		_tr._state = Transaction.State.s_consume_done;
		
		_isSuccess = true;
		_errorString = string.Empty;
	}

	/// <summary>
	/// s_consume_failed ends the consume wait and sends Process_IAP into its consume-failure path.
	/// </summary>
	void consumePurchaseFailedEvent(string error)
	{
		TorchLogger.Log("consumePurchaseFailedEvent: " + error);
		_tr._state = Transaction.State.s_consume_failed;
		
		_isSuccess = false;
		_errorString = error;
	}
	
}
