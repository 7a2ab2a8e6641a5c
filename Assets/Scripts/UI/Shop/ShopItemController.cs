/*
 * Displays one shop product inside a list row. Init reads the product from the list container's
 * data, lays out up to four item images in the item holder, adds a plus sign for packs with more
 * than one image, and runs setUI once. After that, LateUpdate calls refreshUI every frame, which
 * rewrites the price, stats, level requirement, owned count and tag marks from the stored product.
 * Sale and bonus percentages are drawn as two digit quads, and CalculateNumberTextureOffset
 * supplies their texture offsets.
 */
using System.Collections.Generic;
using UnityEngine;

using TorchItemDef;
using obritia.Game;
using obritia.Shop;

public class ShopItemController : ItemBaseController
{
	/// <summary>
	/// Size of one digit cell in the number texture, which is four columns by three rows.
	/// CalculateNumberTextureOffset steps through the sheet in these units.
	/// </summary>
	private const float _numberTilingX = 0.25f;
	private const float _numberTilingY = 0.33333f;

	public UIButton		_btnLens;
	public UIButton		_btnItem;
	public SpriteText	_textOwns;		// 보유수량
	public SpriteText	_textLevelReq;	// 제한레벨
	
	// 태그 이미지
	public UIButton		_newMark;

	// 세일 상품 이미지
	public UIButton		_salesMark;
	/// <summary>
	/// Tens and units digit quads for the sale percentage; refreshUI moves their texture offsets to
	/// show a digit.
	/// </summary>
	public UIButton		_salePctFirst;
	public UIButton		_salePctSecond;

	// 보너스 상품 이미지
	public UIButton		_bonusMark;
	/// <summary>
	/// Tens and units digit quads for the bonus percentage; the tens quad is hidden when that digit
	/// is 0.
	/// </summary>
	public UIButton		_bonusPctFirst;
	public UIButton		_bonusPctSecond;
	public SpriteText	_bonusDesc;		// "골드 10만 +5만 증정" 설명글

	// new, event, hot 마크 머티리얼
	// __0 ~ event, __1 ~ new, __2 ~ hot 순서
	public Material[]	_newEventHotMark;



	public GameObject	_prefabPlus;

	/// <summary>
	/// Instance of _prefabPlus, created the first time a product with more than one image is shown.
	/// Later Init calls reuse it, and OnDestroy destroys it.
	/// </summary>
	private GameObject		_imgPlus;


	private UIListItemContainer		_listItem;
	private ProductInfo				_product;
	/// <summary>
	/// Owned-item record for a single non-equipable product. It is looked up only while null, so
	/// once found, the same object's stackCount is read every frame.
	/// </summary>
	private JDSaveData_v1.PerItemInfo _itemInfo;

	/// <summary>
	/// Scratch offset that CalculateNumberTextureOffset fills through ref before each
	/// SetTextureOffset call.
	/// </summary>
	Vector2 _numOffset = Vector2.zero;

	void OnDestroy()
	{
		if (null != _imgPlus)
		{
			Destroy(_imgPlus);
		}	
	}


	public void Init( UIListItemContainer listItem, List<GameObject> itemImgs )
	{
		// Base initialisation runs before the product is read.
		Init();

		_listItem = listItem;
		// The container's Data must hold a ProductInfo. If it is null, the method returns before
		// any UI or image setup, and every later refreshUI also exits at once.
		_product = (ProductInfo)_listItem.Data;
		if(_product == null) return;

		setUI();
		refreshUI();

		// Only indices 0 to 3 are placed; with five or more images the extras are not reparented.
		// The layout depends on the total count: one image sits centred; two sit left and right at
		// 0.8 and 0.65 scale; three put one larger image on the left and two half-size images
		// stacked on the right; four or more use a 2-by-2 grid at half scale.
		for( int i=0; itemImgs.Count>i; i++ )
		{
			if( i > 3 )
				break;

			GameObject			go = itemImgs[i];
			if( null == go )
				continue;

			go.transform.parent = _itemImgHolder.transform;
			
			switch( itemImgs.Count )
			{
			case 1:
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				break;
			
			case 2:
				{
					if( 0 == i )
					{
						go.transform.localPosition = Vector3.left * 50 + Vector3.down * 20;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.8f;
					}
					else if( 1 == i )
					{
						go.transform.localPosition = Vector3.right * 60 + Vector3.down * 20;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.65f;
					}
				}
				break;
				
			case 3:
				{
					if( 0 == i )
					{
						go.transform.localPosition = Vector3.left * 50 + Vector3.down * 20;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.8f;
					}
					else if( 1 == i )
					{
						go.transform.localPosition = Vector3.right * 60 + Vector3.up * 30;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
					else if( 2 == i )
					{
						go.transform.localPosition = Vector3.right * 60 + Vector3.down * 70;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
				}
				break;
				
			default:
				{
					if( 0 == i )
					{
						go.transform.localPosition = Vector3.left * 50 + Vector3.up * 30;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
					else if( 1 == i )
					{
						go.transform.localPosition = Vector3.left * 50 + Vector3.down * 70;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
					else if( 2 == i )
					{
						go.transform.localPosition = Vector3.right * 60 + Vector3.up * 30;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
					else if( 3 == i )
					{
						go.transform.localPosition = Vector3.right * 60 + Vector3.down * 70;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = go.transform.localScale * 0.5f;
					}
				}
				break;
			}
			
			// Each placed image takes the holder's layer.
			go.layer = _itemImgHolder.gameObject.layer;
		}


		// 팩인 경우, 이미지가 2개 이상이면..
		if( itemImgs.Count > 1 )
		{
			if( null == _imgPlus )
			{
				_imgPlus = GameObject.Instantiate( _prefabPlus ) as GameObject;
			}

			_imgPlus.transform.parent = _btnItem.transform;
			_imgPlus.transform.localPosition = Vector3.forward * -0.1f + Vector3.down * 20;
			_imgPlus.transform.localRotation = Quaternion.identity;
		}		
		
		// Runs only after every image and the plus sign have been reparented under the row.
		_listItem.ScanChildren();
		_listItem.Unclip();	
	}

	void LateUpdate()
	{
		refreshUI();
	}

	/// <summary>
	/// Called once from Init. It sets the name, and on the first equipable ANCIENT item in the
	/// product it switches the item button to the ancient material; items missing from the table
	/// are skipped.
	/// </summary>
	void setUI()
	{
		_textItemName.Text = _product.name;

		// 아이템 중 고대 등급 착용 아이템이 있으면 전용 머티리얼 적용
		foreach(ItemInfo item in _product.items)
		{
			ItemData data = PridaRix.JDItemTable.GetItemData((ItemType)item.itemType);
			
			if( data!=null && data.IsEquipable() && data.grade == ItemData.Grade.ANCIENT )
			{
				_btnItem.SetMaterial(_matAcient);
				break;
			}
		}
	}

	/// <summary>
	/// Price uses the first currency that applies, in this order: a non-empty cash price, then
	/// piece, gem and BP, and otherwise gold, even when the gold price is zero.
	/// </summary>
	void refreshUI()
	{
		if(_product == null) return;

		// 상품의 대표 가격을 출력하자.
		if(_product.cashPrice.Length > 0)
		{
			_itemPrice.SetPrice_Cash(_product.cashPrice);
		}
		else if(_product.piecePrice > 0)
		{
			_itemPrice.SetPrice_Piece(_product.piecePrice);
		}
		else if(_product.gemPrice > 0)
		{
			_itemPrice.SetPrice_Gem(_product.gemPrice);
		}
		else if(_product.bpPrice > 0)
		{
			_itemPrice.SetPrice_BP(_product.bpPrice);
		}
		else
		{
			_itemPrice.SetPrice_Gold(_product.goldPrice);
		}


		// With exactly one item, that item's own stats are shown. Any other count goes to the pack
		// branch below, which treats items[0] as the main item.
		if( _product.items.Count == 1 )
		{
			// 대표 아템을 출력하자
			ItemInfo item = _product.items[0];
			ItemData data = PridaRix.JDItemTable.GetItemData((ItemType)item.itemType);

			// 착용아이템은 강화레벨과 내구도를 보여준다.
			if(data != null && data.IsEquipable())
			{
				// 강화 레벨
				if(data.allowEnchant)
				{
					// Shows the maximum enchant level for this item type at its item level, after
					// the localised "max" label.
					uint data_maxLevel  = TorchItemEnchantTable.GetMaxEnchantLevel((ItemType)item.itemType, data.level);
					_textEnchantLevel.Text = TorchStringTable.Instance.GetString("max", true)+" "+data_maxLevel;
				}
				_textEnchantLevel.gameObject.SetActiveRecursively(data.allowEnchant);

				// 공격력 또는 방어력
				if(data.IsWeapon())
				{
					_imgAttDef.gameObject.active = true;
					_imgAttDef.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					// Weapons show the average value rounded half up, so 12.5 becomes 13 and 12.4
					// becomes 12. Cloth shows the minimum value with the icon in its disabled
					// state.
					_textMainStat.Text = ((uint)(data.unionValueAvg+0.5f)).ToString();
				}
				else if( data.IsCloth() )
				{
					_imgAttDef.gameObject.active = true;
					_imgAttDef.SetControlState(UIButton.CONTROL_STATE.DISABLED);
					_textMainStat.Text = data.unionValueMin.ToString();
				}
				else
				{
					_imgAttDef.gameObject.active = false;
					_textMainStat.Text = string.Empty;
				}

				// 제한레벨
				_textStackCount.gameObject.active = false;
				_textOwns.Text = string.Empty;

				// The requirement appears only when it is above the character's level; a
				// requirement equal to the level is hidden.
				if(data.req.levelReq > PridaRix.JDGameData.Level)
				{
					_textLevelReq.gameObject.SetActiveRecursively(true);
					_textLevelReq.Text = TorchStringTable.Instance.GetString("levelcap", true)+" "+data.req.levelReq;
				}
				else
				{
					_textLevelReq.gameObject.SetActiveRecursively(false);
				}

				_btnLens.gameObject.SetActiveRecursively(true);	// 돋보기 보이게
			}
			else	// 착용 아이템 아닌 경우
			{
				_textEnchantLevel.gameObject.SetActiveRecursively(false);
				_textMainStat.gameObject.active = false;
				_imgAttDef.gameObject.active = false;
				
				_textLevelReq.gameObject.SetActiveRecursively(false);

				// ex) 팩 상품 중 스톤
				if( data != null && data.category != ItemCategory.Gem &&
				    data.category != ItemCategory.Gold )
				{
					// For items other than gold and gem, the stack text shows the quantity this
					// product gives. The owns text shows the player's current count, which is 0
					// when no record is found.
					uint	inventUseItemSlotCount = 0;
					if(_itemInfo == null)
					{
						_itemInfo = PridaRix.JDGameData.GetSelCharItem(data.id);	
					}
					if(_itemInfo != null)
					{
						inventUseItemSlotCount = _itemInfo.stackCount;
					}

					// 잠재력, 부스터
					_textStackCount.gameObject.active = true;
					_textStackCount.Text = "x "+item.stackCount;
					
					// 포션
					if( data.category == ItemCategory.HealthPotion ||
					    data.category == ItemCategory.ManaPotion ||
						data.category == ItemCategory.Booster )
					{
						// Potions and boosters also show the cap; for example, owning 3 with a max
						// stack size of 10 gives the label followed by "3/10".
						_textOwns.Text = TorchStringTable.Instance.GetString("possession", true)+" "+inventUseItemSlotCount+"/"+data.maxStackSize;
					}
					else
					{
						_textOwns.Text = TorchStringTable.Instance.GetString("possession", true)+" "+inventUseItemSlotCount;
					}

					_btnLens.gameObject.SetActiveRecursively(true);
				}
				else
				{
					// Gold and gem items, and items missing from the table, get no counts and no
					// lens button.
					_textStackCount.Text = string.Empty;
					_textOwns.Text = string.Empty;

					_btnLens.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else	// 다수의 아템 지정된 경우
		{
			_textEnchantLevel.gameObject.SetActiveRecursively(false);
			_imgAttDef.gameObject.active = false;
			_textMainStat.gameObject.active = false;
			_textStackCount.gameObject.active = false;
			_textOwns.Text = string.Empty;

			// 가장 큰 제한 레벨을 출력한다.
			int	maxLevelReq = 0;
			// Only equipable items count toward the highest requirement. If none are equipable,
			// maxLevelReq stays 0, which hides the label for any level of 0 or more.
			foreach(ItemInfo item in _product.items)
			{
				ItemData data = PridaRix.JDItemTable.GetItemData((ItemType)item.itemType);
				if(data!=null && data.IsEquipable())
				{
					maxLevelReq = Mathf.Max(maxLevelReq, data.req.levelReq);
				}
			}
			if(maxLevelReq > PridaRix.JDGameData.Level)
			{
				_textLevelReq.gameObject.SetActiveRecursively(true);
				_textLevelReq.Text = TorchStringTable.Instance.GetString("levelcap", true)+" "+maxLevelReq;
			}
			else
			{
				_textLevelReq.gameObject.SetActiveRecursively(false);
			}


			// 대표 아템
			ItemInfo mainItem = _product.items[0];
			// The main stat follows items[0] only. If that item is neither a weapon nor cloth, the
			// stat and icon stay hidden by the resets above.
			ItemData mainData = PridaRix.JDItemTable.GetItemData((ItemType)mainItem.itemType);

			// 대표 스탯 출력 (착용 아이템 없는 경우 최초 아템을 대표로)
			if(mainData != null && mainData.IsWeapon())
			{
				_imgAttDef.gameObject.active = true;
				_imgAttDef.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				_textMainStat.Text = ((uint)(mainData.unionValueAvg+0.5f)).ToString();
				_textMainStat.gameObject.active = true;
			}
			else if( mainData != null && mainData.IsCloth() )
			{
				_imgAttDef.gameObject.active = true;
				_imgAttDef.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				_textMainStat.Text = mainData.unionValueMin.ToString();
				_textMainStat.gameObject.active = true;
			}
			_btnLens.gameObject.SetActiveRecursively(true);	// 돋보기 보이게
		}


		// 태그
		_newMark.gameObject.SetActiveRecursively(false);
		// All three marks are hidden first, and then the flag turns on at most one of them. Flags
		// 0, 4 and 100 or more show no mark.
		_salesMark.gameObject.SetActiveRecursively(false);
		_bonusMark.gameObject.SetActiveRecursively(false);			// 보너스 골드가 있을 때

		// 머티리얼 정의: *주의* 0:event, 1:new, 2:hot 순서임.
		if(_product.flag == 1)
		{
			_newMark.SetMaterial(_newEventHotMark[0]);
			_newMark.gameObject.SetActiveRecursively(true);
		}
		else if(_product.flag == 2)
		{
			_newMark.SetMaterial(_newEventHotMark[1]);
			_newMark.gameObject.SetActiveRecursively(true);
		}
		else if(_product.flag == 3)
		{
			_newMark.SetMaterial(_newEventHotMark[2]);
			_newMark.gameObject.SetActiveRecursively(true);
		}
		// 세일(할인율): flag 값 5 ~ 99
		else if(_product.flag >= 5 && _product.flag < 100)
		{
			// 캐쉬 상품인 경우
			if( _product.iapId.Length > 0 )
			{
				// For cash products the bonus percent starts as the flag value. It is replaced
				// below when the database quantity is positive and smaller than the quantity being
				// sold.
				int percent = (int)(_product.flag);	// 일반적인 경우는 설정된 % 값을 보여주고 단순 할인의 경우를 걸러낸 후 단계별로 %를 표시한다.
				ProductInfo		inDBProductInfo = ShopClient.Instance.GetCashProduct(_product.iapId);	// DB 상의 (원본)상품 정보를 얻는다.
				
				// SKU가 DB 상에 존재하고 아이템이 하나 이상 있는 경우 추가로 증가된 골드량을 %로 보여줘야 하는지 판단한다.
				_bonusMark.gameObject.SetActiveRecursively(true);
				if(inDBProductInfo != null && inDBProductInfo.items.Count > 0)
				{
					uint	origStackCount = inDBProductInfo.items[0].stackCount;			// 원본 수량
					uint	realPayStackCount = _product.items[0].stackCount;				// 실제 결제 될 수량
						
					// 아이템이 골드, 다이아몬드인 경우이나 원본 수량이 실 결제 수량보다 작아야만 한다.
					if(origStackCount > 0 && origStackCount < realPayStackCount)
					{
						uint	itemType = _product.items[0].itemType;
						
						// Integer bonus ratio. For example, an original quantity of 100000 and a
						// paid quantity of 150000 give 50000*100/100000 = 50 percent, drawn as the
						// digits 5 and 0.
						percent = (int)((realPayStackCount-origStackCount)*100/origStackCount);
						
						// Only these two item types set the description text; other types leave
						// the text as it was.
						switch( itemType )
						{
						// 보너스 다이아몬드 퍼센트
						case 900006:
							_bonusDesc.Text = string.Format(TorchStringTable.Instance.GetString("bonus_gem_desc", true), origStackCount, realPayStackCount-origStackCount);
							break;

						// 보너스 골드 퍼센트
						case 900005:
							_bonusDesc.Text = string.Format(TorchStringTable.Instance.GetString("bonus_gold_desc", true), origStackCount, realPayStackCount-origStackCount);
							break;
						}
					}
					else
					{
						_bonusDesc.Text = string.Empty;
						_bonusDesc.gameObject.SetActiveRecursively(false);
					}
				}
				else
				{
					_bonusDesc.Text = string.Empty;
					_bonusDesc.gameObject.SetActiveRecursively(false);
				}


				//	보너스 태그 관련.
				int numFirst = percent/10;
				// The tens digit hides its quad when it is 0, so 8 percent shows only "8". The
				// units digit is always drawn.
				int numSecond = percent%10;
	
				if(numFirst == 0)
				{
					_bonusPctFirst.gameObject.SetActiveRecursively(false);
				}
				else
				{
					_bonusPctFirst.gameObject.SetActiveRecursively(true);
					CalculateNumberTextureOffset(numFirst, ref _numOffset.x, ref _numOffset.y);
					_bonusPctFirst.transform.renderer.material.SetTextureOffset("_MainTex", _numOffset);
				}
				
				//	보너스 태그 관련.
				CalculateNumberTextureOffset(numSecond, ref _numOffset.x, ref _numOffset.y);
				_bonusPctSecond.transform.renderer.material.SetTextureOffset("_MainTex", _numOffset);
				
			}
			else
			{
				//	세일 태그 관련.
				_salesMark.gameObject.SetActiveRecursively(true);
				// Sale digits come straight from the flag, so 35 gives 3 and 5. For flags 5 to 9
				// the tens quad stays visible and shows the 0 cell.
				int numFirst = (int)(_product.flag/10);
				int numSecond = (int)(_product.flag%10);
				
				CalculateNumberTextureOffset(numFirst, ref _numOffset.x, ref _numOffset.y);
				_salePctFirst.transform.renderer.material.SetTextureOffset("_MainTex", _numOffset);
				
				CalculateNumberTextureOffset(numSecond, ref _numOffset.x, ref _numOffset.y);
				_salePctSecond.transform.renderer.material.SetTextureOffset("_MainTex", _numOffset);
			}
		}

		// 상세보기 돋보기
		_btnLens.methodToInvoke = "OnDetail";
		// Reassigned every frame so the lens button calls OnDetail on this controller.
		_btnLens.scriptWithMethodToInvoke = this;
	}

	/// <summary>
	/// Maps a digit to its cell offset in the 4-by-3 number sheet. Digits 1 to 9 fill the sheet row
	/// by row from the top, four to a row: 7 gives numY 1 and numX 2, so the offset is (0.5,
	/// 0.33333). Digit 0 is a special case at (0.25, 0), beside 9 at (0, 0).
	/// </summary>
	void CalculateNumberTextureOffset(int number, ref float offsetX, ref float offsetY)
	{
		if(number == 0)
		{
			offsetX = _numberTilingX;
			offsetY = 0.0f;
		}
		else
		{
			int numY = (number-1)/4;
			int numX = (number-1)%4;
			
			offsetX = _numberTilingX*numX;
			offsetY = _numberTilingY*(2-numY);
		}
	}

	/// <summary>
	/// On detail
	/// </summary>
	void OnDetail()
	{
		// Passes the whole list row, not only the product, to the inventory menu to open the
		// detail view.
		InvenMenuController.Instance.OnShopDetailItem(_listItem);
	}
}
