/*
 * Controls one hero item on the main window's merge grid. It periodically refreshes its income
 * label and handles pointer input that moves the item to an empty slot, merges it with a
 * same-level item, swaps levels with another item, or deletes it at the delete button. The static
 * isCanDrag is a lock, so only one item, or the scripted path, moves at a time. A press runs
 * OnPointerDown, then OnBeginDrag and OnDrag, then OnPointerUp, which releases the lock, calls
 * OnEndDrag and settles the drop; OnAutoDown, OnAutoUp and AutoReturn reach the same outcomes
 * without a pointer.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class PetItemMoveMono : PetItemBase, IBeginDragHandler, IDragHandler, IEndDragHandler,
	IPointerDownHandler, IPointerUpHandler
{
	public int itemId;
	public int itemLvl;
	public Text txtLvl;
	public Text txtGdIncome;
	public Animator objAni;
	private bool isDrag = false, isReturn = false;
	private Vector3 offset = Vector3.zero;
	[HideInInspector]
	public System.Action _action;
	/// <summary>
	/// Seconds between income refreshes. It starts at 5 and is replaced by the model's
	/// FrequencyCount divided by the income speed.
	/// </summary>
	private float frequencyCount = 5.0f;
	private float nowTimes = 0f;
	/// <summary>
	/// Lifts the item 7.5 units above the pointer while it is held.
	/// </summary>
	private Vector3 vector3Offset = new Vector3(0f,7.5f,0f);
	/// <summary>
	/// Timer that hides the income animation; it is kept so a newer refresh or a delete can cancel
	/// it.
	/// </summary>
	private TimerSystem.Timer _currTimer;
	/// <summary>
	/// Set while the delete button's 100-delay restore is pending, so leaving the delete area plays
	/// the end animation only once.
	/// </summary>
	private bool deleteTween;
	private DG.Tweening.Tweener scaleTweener;
	void Start()
	{
	}
	
	void Update()
	{
		// When the interval elapses, it is recomputed for the current level. For example,
		// FrequencyCount 4 at IncomeSpeedFloat 2 gives 2 s until the next refresh.
		nowTimes += Time.deltaTime;
		if (nowTimes >= frequencyCount)
		{
			ModelData data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(itemLvl);
			if (data != null){
				frequencyCount = data.FrequencyCount;
				frequencyCount = frequencyCount / GiftThrower.IncomeSpeedFloat;
			}
			nowTimes = 0f;
			CommonFunction.SetText(txtGdIncome, "+" + CommonFunction.GetModelIncome(itemLvl));
			// The label turns gold when either the speed or the percent boost is above 2, and
			// white otherwise.
			if (GiftThrower.IncomeSpeedFloat > 2.0f || GiftThrower.IncomePercentFloat > 2.0f)
			{
				txtGdIncome.color = CommonFunction.HexToColor("FFC300FF");
			}
			else
			{
				txtGdIncome.color = CommonFunction.HexToColor("FFFFFFFF");
			}
            // With a positive network time, cancels any pending hide, calls
            // GetIncomeFormLastTimeToNow and shows the animation. After 1500 the animation is
            // hidden, but only if LaunchManager.nowLevel is then 0.
            if(GiftThrower.instance._nowNetWebTime > 0){
                if(_currTimer != null){
                    TimerSystem.Inst.Remove(_currTimer);
                    CommonFunction.SetObjActive(objAni.gameObject , false);
                }
                CommonFunction.GetIncomeFormLastTimeToNow();
                CommonFunction.SetObjActive(objAni.gameObject , true);
                _currTimer = TimerSystem.Inst.AddTimer(1500 , new Callback(()=>{
                    if(LaunchManager.nowLevel == 0){
                        CommonFunction.SetObjActive(objAni.gameObject , false);
                    }
                }));
            }
		}
		// Return to the slot: each frame halves the local offset, so 40 goes to 20, 10, then 5. At
		// 5, which is under 9, it snaps to exactly zero.
		if (isReturn)
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			rectTransform.localPosition = Vector3.Lerp(rectTransform.localPosition, Vector3.zero, 0.5f);
			if (rectTransform.localPosition.magnitude < 9)
			{
				isReturn = false;
				if (rectTransform.localPosition != Vector3.zero)
				{
					rectTransform.localPosition = Vector3.zero;
				}
			}
		}
	}
	/// <summary>
	/// True only when no item and no scripted move holds the lock.
	/// </summary>
	public bool CanDragNow
	{
		get { return isCanDrag == -1; }
	}
	/// <summary>
	/// Lock value: -1 means free, an item's index means a pointer holds that item, and 999 means
	/// the scripted path holds it.
	/// </summary>
	public static int isCanDrag = -1;

	/// <summary>
	/// Scripted press: claims the lock with 999, but only if it is free. It then raises the
	/// CustomDepth order to 200; the order is 100 at rest.
	/// </summary>
	public void OnAutoDown()
	{
		if (isCanDrag == -1)
		{
			isCanDrag = 999;
		}
		else
		{
			return;
		}

		isDrag = false;
		isReturn = false;
		GetComponent<CustomDepth>().order = 200;
		GetComponent<CustomDepth>().OnRefresh();
	}
    /// <summary>
    /// Scripted release: frees the lock unconditionally and settles against the item keyed by
    /// _baseItemId. Matching levels below the table count merge: the target levels up and this item
    /// is destroyed. Otherwise the two items swap levels, so two items both at level refList.Count
    /// swap instead of merging.
    /// </summary>
    public void OnAutoUp(int _baseItemId){
		isCanDrag = -1;
		GetComponent<CustomDepth>().order = 100;
		GetComponent<CustomDepth>().OnRefresh();
		GridBaseMono _gridMono = null;
		int _count = CommonFunction.GetCombineCount(out _gridMono);

		if (_gridMono != null && BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.ContainsKey(_baseItemId))
		{
			PetItemBase _oldItem = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList[_baseItemId];
			if (_oldItem.itemType == PetItemType.HERO)
			{
				PetItemMoveMono _curItem = (PetItemMoveMono) _oldItem;
				if (_curItem.itemLvl == itemLvl
					&& itemLvl < BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
				{
					_curItem.OnRefreshDataLevelUp();
					AutoDestoryModel(itemId, gameObject);
				}
				else
				{
					int oldItemLvl = itemLvl;
					int curItemLvl = _curItem.itemLvl;

					OnRefreshReplace(curItemLvl);
					ScaleAniBegin();

					_curItem.OnRefreshReplace(oldItemLvl);
					_curItem.ScaleAniBegin();
				}
			}
		}
	}
	/// <summary>
	/// Scripted cancel: frees the lock and lets Update slide the item back to its slot.
	/// </summary>
	public void AutoReturn()
	{
		isCanDrag = -1;
		GetComponent<CustomDepth>().order = 100;
		GetComponent<CustomDepth>().OnRefresh();
		isReturn = true;
	}
	/// <summary>
	/// 开始移动
	/// </summary>
	/// <param name="eventData"></param>
	public void OnBeginDrag(PointerEventData eventData)
	{
		// Runs only when the lock is free or held by this index. isDrag is cleared first, so the
		// position call below does not move the item yet.
		if (isCanDrag != -1 && isCanDrag != index)
		{
			return;
		}
		isDrag = false;
		isReturn = false;
		GetComponent<CustomDepth>().order = 200;
		GetComponent<CustomDepth>().OnRefresh();
		SetDragObjPostion(eventData);
	}
	/// <summary>
	/// 移动
	/// </summary>
	/// <param name="eventData"></param>
	public void OnDrag(PointerEventData eventData)
	{
		// Same lock check as OnBeginDrag; from here on, SetDragObjPostion makes the item follow
		// the pointer.
		if (isCanDrag != -1 && isCanDrag != index)
		{
			return;
		}
		isDrag = true;
		RefreshDeleteObj();
		SetDragObjPostion(eventData);
	}
	/// <summary>
	/// While the item is within 10 units of the delete button and the guide mask is hidden, swaps
	/// the delete button for its selected version. The swap requires btnDelete to still be active,
	/// so it runs once per entry.
	/// </summary>
	private void RefreshDeleteObj()
	{
		Vector3 deletePos = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete.transform.position;
		Vector3 itemPos = transform.position;
		float len = CommonFunction.GetDistance(itemPos.x, itemPos.y, deletePos.x, deletePos.y);
		if (len < 10.0f
			&& !BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.GetComponent<CombineGuideLogic>().ImageMask.activeSelf)
		{
			if (BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete.activeSelf)
			{
				CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete, false);
				CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect, true);
				BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect.GetComponent<BtnScaleMono>().PlayerDeleteScaleAnimStart();
			}
		}
		else
		{
			// On leaving the area, plays the end animation once and restores both buttons after
			// 100.
			if (!BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete.activeSelf
			&& !deleteTween)
			{
				BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect.GetComponent<BtnScaleMono>().PlayerDeleteScaleAnimEnd();
				deleteTween = true;
				TimerSystem.Inst.AddTimer(100, new Callback(() =>
				{
					deleteTween = false;
					CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete, true);
					CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect, false);
				}));

			}
		}
	}
	/// <summary>
	/// 移动结束
	/// </summary>
	/// <param name="eventData"></param>
	public void OnEndDrag(PointerEventData eventData)
	{
		// Moves the item to the final pointer spot while isDrag is still set from OnDrag, then
		// starts the return to its slot.
		SetDragObjPostion(eventData);
		isDrag = false;
		isReturn = true;
		GetComponent<CustomDepth>().order = 100;
		GetComponent<CustomDepth>().OnRefresh();
	}

	/// <summary>
	/// On resume after a pause, any in-flight press is abandoned: the lock is freed, the item
	/// returns, the delete buttons are restored and every slot's highlight is hidden.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			isCanDrag = -1;
			isDrag = false;
			isReturn = true;
			GetComponent<CustomDepth>().order = 100;
			GetComponent<CustomDepth>().OnRefresh();
			
			BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect.GetComponent<BtnScaleMono>().PlayerDeleteScaleAnimEnd();
			TimerSystem.Inst.AddTimer(100, new Callback(() =>
			{
				CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete, true);
				CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect, false);
			}));
			GridBaseMono _gridMono = null;
			int _count = CommonFunction.GetCombineCount(out _gridMono);
			if (_gridMono != null){
				for (int i = 0, imax = _gridMono._list.Count; i < imax; i++)
				{
					Transform _itemParent = _gridMono._list[i].itemObj.transform;
					if(_itemParent.childCount > 0){
						_itemParent.GetChild(0).gameObject.SetActive(false);
					}
				}
			}

		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Claims the lock with this index; a press while another item holds the lock is ignored.
		if (isCanDrag == -1)
		{
			isCanDrag = index;
		}
		else
		{
			return;
		}

		// Start point that OnPointerUp uses to measure how far the item travelled.
		FirstPos = transform.position;

		GridBaseMono _gridMono = null;
		int _count = CommonFunction.GetCombineCount(out _gridMono);
		if (_gridMono != null)
		{
			for (int i = 0, imax = _gridMono._list.Count; i < imax; i++)
			{
				Transform _itemParent = _gridMono._list[i].itemParent.transform;
				if(_itemParent.childCount > 0){
					PetItemMoveMono pet = _itemParent.GetComponentInChildren<PetItemMoveMono>();
					// Highlights slots whose item shows the same level text, scaling the marker
					// from 1 to 1.1 over 0.5 s.
					if (pet != null && pet != this && pet.txtLvl.text.Equals(txtLvl.text))
					{
						GameObject _imgIcon = _gridMono._list[i].itemObj.transform.GetChild(0).gameObject;
						_imgIcon.transform.localScale = Vector3.one;
						_imgIcon.SetActive(true);
						_imgIcon.transform.DOScale(Vector3.one * 1.1f,0.5f);
					}
				}
			}
		}
		RectTransform canvasRect = GetComponent<RectTransform>();
		// Calls SetCombineShadow with the start position and this sprite's name, then lifts the
		// item to the pointer plus the 7.5 offset.
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCombineShadow(true,canvasRect.position, GetComponent<Image>().sprite.name);
		Vector3 globalMousePos;
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRect, eventData.position, eventData.pressEventCamera, out globalMousePos))
		{
			canvasRect.position = globalMousePos + vector3Offset;
		}
		isDrag = false;
		isReturn = false;
		GetComponent<CustomDepth>().order = 100;
		GetComponent<CustomDepth>().OnRefresh();


	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Ignored when another index holds the lock. Otherwise releases the lock and ends the
		// drag; OnEndDrag has already set isReturn.
		if (isCanDrag != -1 && isCanDrag != index)
		{
			return;
		}
		isCanDrag = -1;
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCombineShadow(false,Vector3.zero, string.Empty);
		OnEndDrag(eventData);
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect.GetComponent<BtnScaleMono>().PlayerDeleteScaleAnimEnd();
		TimerSystem.Inst.AddTimer(100, new Callback(() =>
		{
			CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete, true);
			CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDeleteSelect, false);
		}));
		RectTransform _tran = GetComponent<RectTransform>();
		Vector3 _pos = _tran.position;
		GridBaseMono _gridMono = null;
		int _count = CommonFunction.GetCombineCount(out _gridMono);
		if (_gridMono != null){
			for (int i = 0, imax = _gridMono._list.Count; i < imax; i++)
			{
				Transform _itemParent = _gridMono._list[i].itemObj.transform;
				if(_itemParent.childCount > 0){
					_itemParent.GetChild(0).gameObject.SetActive(false);
				}
			}

			// Distance from this item to every other occupied slot's item, keyed by slot id; the
			// item's own slot is skipped.
			Dictionary<int, float> _dicLength = new Dictionary<int, float>();
			foreach (MyBaseItem _grid in _gridMono._list)
			{
				if(itemId == _grid.itemId){
					continue;
				}
				bool _has = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.ContainsKey(_grid.itemId);
				if (_has)
				{
					Vector3 _hitV3 = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList[_grid.itemId].transform.position;
					Vector3 _pos1 = transform.position;
					float _len = CommonFunction.GetDistance(_pos1.x, _pos1.y, _hitV3.x, _hitV3.y);
					if (!_dicLength.ContainsKey(_grid.itemId))
					{
						_dicLength.Add(_grid.itemId, _len);

					}
				}
				else
				{
					// Once HandGuideLevel reaches 4, a drop within 15 units of an empty slot moves
					// the item there: it is re-keyed under the new slot, its saved data is moved,
					// it is reparented, and the method stops. The return set by OnEndDrag then
					// slides it to the new slot's origin.
					if(GameDataManager.HandGuideLevel >= 4){
						Vector3 _hitV3 = _grid.itemParent.transform.position;
						Vector3 _pos1 = transform.position;
						float _len = CommonFunction.GetDistance(_pos1.x, _pos1.y, _hitV3.x, _hitV3.y);
						if(_len < 15){
							BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.Remove(itemId);
                            CommonFunction.SetPlayerModelsData(itemId,itemLvl,false);
							itemId = _grid.itemId;
							BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.Add(itemId, this);
                            CommonFunction.SetPlayerModelsData(itemId,itemLvl,true);
							transform.SetParent(_grid.itemParent.transform);
							return;
						}
					}
				}
			}
			bool _isTrue = false;
			int _keyMax = 0;
			// Picks the nearest item closer than 17; because _maxF starts at 100, the first hit
			// always wins the first comparison. For distances {3: 12, 5: 9, 7: 20}, slot 5 is
			// chosen at 9.
			float _maxF = 100;
			foreach (KeyValuePair<int, float> _item in _dicLength)
			{
				if (_item.Value < 17)//Union拖拽距离
				{
					_isTrue = true;
					if (_item.Value < _maxF)
					{
						_keyMax = _item.Key;
						_maxF = _item.Value;
					}

				}
			}
			Vector3 _pos2 = transform.position;
			float _len1 = CommonFunction.GetDistance(_pos2.x, _pos2.y, FirstPos.x, FirstPos.y);
			// Refuses the merge if the target is farther away than the distance the item moved
			// from FirstPos. For example, a move of 5 with the nearest target at 9 means no merge.
			if (_maxF > _len1)
			{
				_isTrue = false;
			}
			if (_isTrue)
			{
				if (BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.ContainsKey(_keyMax))
				{
					PetItemBase _curItem = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList[_keyMax];
					if (_curItem.itemType == PetItemType.HERO)
					{
						PetItemMoveMono _oldItem = (PetItemMoveMono) _curItem;
						// Same rules as OnAutoUp: merge below the top level, otherwise swap
						// levels.
						if (_oldItem.itemLvl == itemLvl
							&& itemLvl < BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
						{
							_oldItem.OnRefreshDataLevelUp();
							AutoDestoryModel(itemId, gameObject);
						}
						else
						{
							int curItemLvl = itemLvl;
							int oldItemLvl = _oldItem.itemLvl;

							OnRefreshReplace(oldItemLvl);
							ScaleAniBegin();

							_oldItem.OnRefreshReplace(curItemLvl);
							_oldItem.ScaleAniBegin();
						}
					}
				}
			}



			else
			{
				// No merge: a drop within 10 units of the delete button deletes the item. If the
				// guide mask is up, the item just returns.
				Vector3 _deletePos = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnDelete.transform.position;
				Vector3 _itemPos = transform.position;
				float len = CommonFunction.GetDistance(_itemPos.x, _itemPos.y, _deletePos.x, _deletePos.y);
				if (len < 10.0f)
				{
					if(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.GetComponent<CombineGuideLogic>().ImageMask.activeSelf){
                        return;
                    }
					// Deleting the last remaining item asks for confirmation first; cancelling
					// sends it back to its slot.
					if(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.Count ==1){
						BaseWndSingleton<WndNewLastHero, WndNewLastHeroMono>.Instance.OnData(itemLvl, new System.Action(()=>{
							MgrMusic.Instance.PlaySound(Vector3.zero, "BuyHero", 1f, MgrMusic.SoundType.Sound2D);
							AutoDestoryModel(itemId, gameObject,true);
						}),()=>{
							isReturn = true;
						});
					}
					else{
						MgrMusic.Instance.PlaySound(Vector3.zero, "BuyHero", 1f, MgrMusic.SoundType.Sound2D);
						AutoDestoryModel(itemId, gameObject,true);
					}
				}
			}

		}
	}

	/// <summary>
	/// Removes an item after a merge or delete. It cancels the income timer, optionally shows a
	/// delete effect for 1500, destroys the object, and removes the item from the grid dictionary
	/// and the saved models before rechecking waiting gifts. The itemId parameter hides the field.
	/// </summary>
	public void AutoDestoryModel(int itemId, GameObject obj,bool isActive = false)
	{
		if(_currTimer != null){
			TimerSystem.Inst.Remove(_currTimer);
		}
        if(isActive){
            var objDeleteEffect = GameObject.Instantiate(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.deleteModelEffect);
            objDeleteEffect.transform.SetParent(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.objDeleteParentEffect.transform);
            objDeleteEffect.transform.localPosition = new Vector3(0f,0f,0f);
            objDeleteEffect.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            TimerSystem.Inst.AddTimer(1500,new Callback(()=>{
                GameObject.Destroy(objDeleteEffect);
            }));
        }
		Destroy(obj);
		BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.Remove(itemId);
		CommonFunction.SetPlayerModelsData(itemId,itemLvl,false);
		GiftThrower.instance.CheckWaittingGift();
		MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedFree);
	}

	/// <summary>
	/// Projects the pointer onto this rect's plane and moves the item there, plus both offsets,
	/// only while isDrag is set.
	/// </summary>
	private void SetDragObjPostion(PointerEventData eventData)
	{

		RectTransform canvasRect = GetComponent<RectTransform>();

		Vector3 globalMousePos;
		bool _result ;
		_result = RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRect, eventData.position,
			eventData.pressEventCamera, out globalMousePos);
		if (_result && isDrag)
		{
			canvasRect.position = globalMousePos + offset + vector3Offset;
		}

	}
	/// <summary>
	/// Merge result: the level rises at once, but icon, text, saved data and experience are applied
	/// in the upAniMono callback. The experience comes from the old level's LvlUpExp. If the new
	/// level passes PlayerMaxModelId, for example 8 over 7, the new maximum is stored and the
	/// unlock window opens.
	/// </summary>
	public void OnRefreshDataLevelUp(){
        if(GameDataManager.HandGuideLevel == 2){
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.GetComponent<CombineGuideLogic>().Hide();
        }
		int _oldItemLvl = itemLvl;
		ModelData _oldData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(itemLvl);

		itemLvl = itemLvl + 1;
		GameObject _obj = CommonFunction.GetItemWnd(transform.parent.gameObject, BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.UpAniResultSHine);
		_obj.transform.localPosition = Vector3.zero;

		UpAniMono _upAniMono = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.upAniMono;
		_upAniMono.transform.parent = this.transform.parent;
		_upAniMono.OnData(_oldItemLvl, () =>
		{
			CommonFunction.SetObjActive(_obj, true);
			TimerSystem.Inst.AddModeTimer(1500, new Callback(() =>
			{
				Destroy(_obj);
			}));

			MgrMusic.Instance.PlaySound(Vector3.zero, "Combine", 1f, MgrMusic.SoundType.Sound2D);

			OnRefreshReplace(itemLvl);
			CommonFunction.SetPlayerModelRecordsByModelId(itemLvl.ToString(),ModelType.SYNTHESIS);
            CommonFunction.SetPlayerModelsData(itemId,itemLvl,true);
			CommonFunction.RefreshAddLevelUpExp(_oldData.LvlUpExp);
			MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedDot);
			MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerRankData);
		});
		int _maxId = GameDataManager.PlayerMaxModelId;
		bool _isNew = false;
		if (_maxId < itemLvl)
		{
			_maxId = itemLvl;
			GameDataManager.PlayerMaxModelId = _maxId;
			_isNew = true;
		}
		if (_isNew)
		{
			BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.OnSetData(_maxId);
		}
	}

	/// <summary>
	/// 设置物品等级
	/// </summary>
	/// <param name="_lvl"></param>
	public void OnRefreshReplace(int _lvl)
	{
		// Clamps the level to the range 1 through the table count, so 0 becomes 1 and Count+3
		// becomes Count. It then saves the level and refreshes the icon, level text and interval
		// when data exists.
		itemLvl = _lvl;
		if (itemLvl <= 0)
		{
			itemLvl = 1;
		}
		else if (itemLvl > BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
		{
			itemLvl = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;
		}
        
        CommonFunction.SetPlayerModelsData(itemId,itemLvl,true);
		ModelData _itemData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(itemLvl);
		if (_itemData != null)
		{
			CommonFunction.SetIcon(this.gameObject.GetComponent<Image>(), _itemData.IconName);
			CommonFunction.SetText(txtLvl, _itemData.Id.ToString());
			frequencyCount = _itemData.FrequencyCount;
			frequencyCount = frequencyCount / GiftThrower.IncomeSpeedFloat;
		}
	}

	/// <summary>
	/// Restarts a pop: kills a running grow tween, resets the scale, grows to 1.2 over 0.2 s, then
	/// shrinks back to 1 over 0.1 s.
	/// </summary>
	public void ScaleAniBegin()
	{
		
		if (scaleTweener != null && scaleTweener.IsPlaying())
		{
			scaleTweener.Kill();
		}
		transform.localScale = Vector3.one;

		scaleTweener = transform.DOScale(Vector3.one * 1.2f, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
		{
			transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear);
		});
	}

	/// <summary>
	/// World position at pointer down.
	/// </summary>
	private Vector3 FirstPos;
}
