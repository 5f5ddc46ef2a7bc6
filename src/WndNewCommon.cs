/*
 * Drives the shared top layer of the main screen: energy, start-buff countdown, auto-combine
 * timer, the 3D hero preview and safe-area layout. OnInit(GameObject) registers broadcast
 * handlers, wires three buttons and sets the initial start-buff and auto-combine state. Most
 * handlers just forward to WndNewMain. After login or resume, OnData closes the waiting window
 * opened by the parameterless OnInit and may open the offline-income window. It then refreshes
 * every main-screen section in a fixed order and, on login only, starts gift checks.
 * UpdateHeroModel owns the model and wingsModel instances and destroys them before each rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 通用
/// </summary>
public class WndNewCommon : BaseWndSingleton<WndNewCommon, WndNewCommonMono>
{
    /// <summary>
    /// Current preview instance under objHeroParanct; replaced on each UpdateHeroModel call and
    /// searched by OnTrigger for an Animator.
    /// </summary>
    public GameObject model;          //模型

    /// <summary>
    /// Wings instance parented under the model's MaskRoot; destroyed along with the model on each
    /// rebuild.
    /// </summary>
    private GameObject wingsModel;      //翅膀模型

    /// <summary>
    /// Cooldown compared against the difference of two GetIntTime values in
    /// RefreshStartBuffCountDown; with 10, a buff taken 3 units ago shows 00:07.
    /// </summary>
    public const int startbuffCD = 10;        //起始Buff计时
    #region 初始化
    /// <summary>
    /// ui初始化
    /// </summary>
    /// <param name="_wnd"></param>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        //添加事件监听
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRedDot, UpdateRedDot);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRedFree, UpdateRedFree);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshBattleRecords, UpdatePlayerBattleRecords);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshRights, UpdatePlayerRights);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonLanguage, UpdateLanguage);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerRankData, UpdatePlayerRankData);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency, UpdateCurrency);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerLevelUp, SetPlayerLevelUp);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshBestToBuyModelData, SetBestToBuyModelData);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCombineData, SetCombineData);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshModelsData, SetModelsData);
        //货币相关
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency2, UpdateCurrency2);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonCurrency3, UpdateCurrency3);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshCommonHero, UpdateHero);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshEnergy, UpdateEnergy);

        //礼品初始化
        GiftThrower.instance.onTriggerSecTimer = 9f;

        CommonFunction.SetButtonClick(mono.addEnergyBtn, (GameObject go) =>
        {
            BaseWndSingleton<WndNewEnergy, WndNewEnergyMono>.Instance.OnOpen();
        });

        CommonFunction.SetButtonClick(mono.startbuffBtn, (GameObject go) =>
        {
            BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.OnOpen();
        });

        CommonFunction.SetButtonClick(mono.autoCombineBtn, (GameObject go) =>
        {
            // Taps are ignored while an auto-combine period is still running; otherwise time is
            // bought only inside the reward video's completion callback.
            if (AutoSystem.AutoTime > 0)
                return;
            AdsManager.instance.ShowRewardVideo(ADType.NO_20, delegate
            {
                AutoSystem.Ins.BuyTime();
            });
        });

        // Sets the start-buff and auto-combine widgets once here so they are correct before the
        // first broadcast arrives.
        RefreshStartBuffUI();
        RefreshAutoTimeUI();
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    /// <summary>
    /// 显示输入框
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayShowInput()
    {
        yield return new WaitForSeconds(0.3f);

    }

    public override void OnClose()
    {
        base.OnClose();

    }

    public void RefreshStartBuffUI()
    {
        RefreshStartBuffCountDown();

        // Buff type 0 or below hides the whole small object; 1 to 3 pick one icon, and any higher
        // value shows the object with no icon.
        CommonFunction.SetObjActive(mono.StartBuffSmallObj, GameDataManager.PlayerBattleBuffType>0);
        CommonFunction.SetObjActive(mono.StartBuffSmallObj_Icon1, GameDataManager.PlayerBattleBuffType == 1);
        CommonFunction.SetObjActive(mono.StartBuffSmallObj_Icon2, GameDataManager.PlayerBattleBuffType == 2);
        CommonFunction.SetObjActive(mono.StartBuffSmallObj_Icon3, GameDataManager.PlayerBattleBuffType == 3);
    }
    #endregion

    #region 接收广播
    /// <summary>
    /// 初始化
    /// </summary>
    public void OnInit()
    {
        // This overload takes no window and only opens the waiting window; OnData closes it once
        // player data arrives.
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnOpen();

    }

    private void UpdateLanguage(params object[] _temp)
    {

    }

    private void UpdateEnergy(params object[] _temp)
    {
        // The start-buff countdown is re-evaluated on every energy broadcast, which is what keeps
        // its mm:ss text moving here.
        RefreshStartBuffCountDown();

        // Payload must be three boxed ints in this order: rest time, current energy, maximum
        // energy; e.g. 125, 3, 5 shows 3/5 and 02:05, and at full energy the timer is hidden.
        int _restTime = (int)_temp[0];
        int _energyCount = (int)_temp[1];
        int _energyMax = (int)_temp[2];

        CommonFunction.SetText(mono.energyCount, _energyCount + "/" + _energyMax);

        if (_energyCount < _energyMax)
        {
            if (!mono.nowRecoverTimeCount.gameObject.activeSelf)
                CommonFunction.SetObjActive(mono.nowRecoverTimeCount.gameObject, true);
            CommonFunction.SetText(mono.nowRecoverTimeCount, String.Format("{0:D2}:{1:D2}", _restTime / 60, _restTime % 60));
        }
        else
        {
            if (mono.nowRecoverTimeCount.gameObject.activeSelf)
                CommonFunction.SetObjActive(mono.nowRecoverTimeCount.gameObject, false);
        }
    }

    private void RefreshStartBuffCountDown()
    {
        // Three states: nothing when today's count is 0 or less; the red dot when ready (no stored
        // time, or cooldown elapsed); otherwise an mm:ss countdown of startbuffCD minus elapsed.
        if(WndNewStartBuff.GetTodayCount()<=0)
        {
            CommonFunction.SetObjActive(mono.startBuffCountDown_Root, false);
            CommonFunction.SetObjActive(mono.startBuff_Reddot, false);
        }
        else
        {
            var lastTime = GameDataManager.PlayerLastStartBuffTime;

            if (lastTime == 0)
            {
                CommonFunction.SetObjActive(mono.startBuffCountDown_Root, false);
                CommonFunction.SetObjActive(mono.startBuff_Reddot, true);
            }
            else
            {
                var curTime = CommonFunction.GetIntTime(DateTime.Now);
                var deltaTime = curTime - lastTime;
                if (deltaTime >= startbuffCD)
                {
                    // Clearing the stored time once the cooldown has passed sends later calls
                    // straight into the lastTime == 0 branch.
                    GameDataManager.PlayerLastStartBuffTime = 0;

                    CommonFunction.SetObjActive(mono.startBuffCountDown_Root, false);
                    CommonFunction.SetObjActive(mono.startBuff_Reddot, true);
                }
                else
                {
                    var totalSec = startbuffCD - deltaTime;
                    CommonFunction.SetObjActive(mono.startBuffCountDown_Root, true);
                    CommonFunction.SetObjActive(mono.startBuff_Reddot, false);
                    CommonFunction.SetText(mono.startBuffCountDown_Text, String.Format("{0:D2}:{1:D2}", totalSec / 60, totalSec % 60));
                }
            }

            // Keeps an open start-buff window's own countdown in step with this one.
            if(BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.isOpen)
            {
                BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.RefreshCountDown();
            }
        }
    }

    /// <summary>
    /// 刷新ui角色相关数据
    /// </summary>
    /// <param name="_isLogin">是否是登录请求</param>
    /// <param name="_isPause"></param>
    /// <param name="_sec"></param>
    public void OnData(bool _isLogin, bool _isPause, long _sec = 0)
    {

        // Safe-area anchors are reapplied on every data refresh, not only at init.
        OnSelfAdaption();

        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnClose();

        if (_isLogin)
        {
            // Offline income is only considered on login and once the guide level is at least 4;
            // the player level is first read from the stored level-up JSON into GiftThrower.
            if (GameDataManager.HandGuideLevel >= 4)
            {
                JsonValue value = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
                GiftThrower.instance.PlayerLvl = value.Get("Level").GetInt();


                // The window opens only for a gap of at least 300 with non-empty income text;
                // larger gaps are capped, so 20000 becomes 14400 while 1000 stays 1000.
                long deltaTime = _sec - GameDataManager.PlayerLastIncomeTimeStamp;
                string modelincome = CommonFunction.GetModelIncomeGD(false);

                if (deltaTime >= 300 && !string.IsNullOrEmpty(modelincome))
                {
                    if (deltaTime > 14400)
                    {
                        deltaTime = 14400;
                    }

                    // The timestamp moves to _sec only when the window opens, so shorter gaps keep
                    // accumulating toward 300.
                    GameDataManager.PlayerLastIncomeTimeStamp = _sec;

                    BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnOpen();
                    BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnData(deltaTime);
                }

            }
        }



        //设置玩家名
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerName();

        //刷新段位数据
        UpdatePlayerRankData();
        //刷新战绩数据
        UpdatePlayerRights();
        //刷新战绩数据
        UpdatePlayerBattleRecords();
        //刷新红点
        UpdateRedDot();
        //刷新free红点
        UpdateRedFree();
        //设置当前模型
        UpdateHero();
        //设置拥有的货币
        UpdateCurrency();
        //设置升级成功显示信息
        SetPlayerLevelUp();
        //设置BestToBuyModel数据
        SetBestToBuyModelData();


        // Skipped on resume from pause; otherwise the pet item dictionary is emptied right before
        // SetCombineData so that call starts from an empty dictionary.
        if (!_isPause)
        {
            //清楚dic
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList.Clear();
            //设置合成数据
            SetCombineData();
        }


        // Runs only while GiftThrower.needCheckOffline is false; the combine-checked flag below is
        // set either way.
        if (!GiftThrower.needCheckOffline)
        {
            //获得当前root--离线收入
            CommonFunction.GetIncomeFormLastTimeToNow();
        }
        //设置已经检查
        MgrNewMain.instance._hasCheckCombine = true;


        // Gift checking starts last, after every main-screen section has been refreshed, and only
        // for login calls.
        if (_isLogin)
        {
            GiftThrower.instance.StartGiftCheck();
        }
    }


    /// <summary>
    /// 刘海屏适配
    /// </summary>
    private void OnSelfAdaption()
    {
        // Converts the pixel safe area into normalized anchors; e.g. on a 1125x2436 screen with
        // safe area y 102 and height 2202, the y anchors become about 0.042 and 0.946.
        Rect safeArea = Screen.safeArea; // 安全区域
        Vector2 anchorMin = safeArea.position;          // a
        Vector2 anchorMax = safeArea.position + safeArea.size;          // b
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        // 2. 如何对 UI 进行安全区域适配？ 对屏幕四个角上的 UI 的位置进行调整。
        RectTransform rt = MgrNewMain.instance.wndMono.gameObject.GetComponent<RectTransform>();
        rt.anchorMin = anchorMin;
        rt.anchorMax = anchorMax;
    }

    /// <summary>
    /// These forwarding handlers ignore their payload, so OnData can call them with no arguments.
    /// </summary>
    private void UpdatePlayerRights(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshPlayerRights();
    }

    private void UpdatePlayerBattleRecords(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerBattleRecords();
    }

    private void UpdatePlayerRankData(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerRankData();
    }

    private void UpdateRedDot(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetRedDot();
    }

    private void UpdateRedFree(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetRedFree();
    }

    /// <summary>
    /// 设置当前模型
    /// </summary>
    /// <param name="_temp"></param>
    private void UpdateHero(params object[] _temp)
    {

        // If the id has no RefModelList entry nothing changes, and the previous model and texts
        // stay.
        int _id = GameDataManager.PlayerCurrModelId;


        var currentModel = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_id);

        if (currentModel != null)
        {
            CommonFunction.SetText(mono.heroCatchwordText, currentModel.GetCatchword());
            UpdateHeroModel(currentModel.ModelName);

            CommonFunction.SetText(mono.txtModelName, currentModel.GetName());
        }
    }

    /// <summary>
    /// Old instances are destroyed before the prefab is requested; all rebuilding happens inside
    /// the GetModelObj callback, which assigns model and wingsModel.
    /// </summary>
    private void UpdateHeroModel(string _modelName)
    {
        //哪怕是空也要删除
        Destroy(model);
        if (wingsModel != null)
        {
            Destroy(wingsModel);
        }


        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_modelName, delegate (UiModelItem item)
        {
            // Works on a copy of the provided object and strips gameplay components from that
            // copy.
            model = Instantiate(item.obj);

            //删除UI部分的组件
            model = RemoveAllComponent(model);

            //设置位置
            model.transform.SetParent(mono.objHeroParanct.transform);

            // Every transform, inactive ones included, is collected first; the last one named
            // MaskRoot becomes the wings parent.
            List<Transform> trList = new List<Transform>();
            Transform maskTranform = null;

            //设置子节点layer
            foreach (Transform tr in model.GetComponentsInChildren<Transform>(true))
            {
                trList.Add(tr);

                if (tr.name == "MaskRoot")
                {
                    maskTranform = tr;
                }
            }
            foreach (Transform go in trList)
            {
                // Layer 5 is Unity's built-in UI layer; the wings get the same layer below.
                go.gameObject.layer = 5;
            }

            //设置位置
            model.transform.localPosition = new Vector3(0, 150, -200);
            model.transform.localRotation = new Quaternion(0, 180, 0, 0);
            model.transform.localScale = Vector3.one * 60f;


            //实例化翅膀
            if (GameDataManager.PlayerCurrWingsId > 0)
            {
                var wingsData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(GameDataManager.PlayerCurrWingsId);
                if (wingsData != null)
                {
                    // Wings come from GamePool once it has finished loading; before that they are
                    // loaded from Resources under ZX_Skill/NewEffect.
                    if (GamePool.LoadFinish)
                    {
                        wingsModel = GamePool.instance.GetGO(wingsData.GetResName(), true);
                    }
                    else
                    {
                        var obj = Resources.Load<GameObject>("ZX_Skill/NewEffect/" + wingsData.GetResName());
                        wingsModel = Instantiate(obj);
                    }

                    // The local transform is reset so the wings sit exactly on MaskRoot, with
                    // custom depth 100.
                    wingsModel.transform.SetParent(maskTranform);
                    wingsModel.transform.localPosition = new Vector3(0f, 0f, 0f);
                    wingsModel.transform.localScale = Vector3.one;
                    wingsModel.transform.localRotation = Quaternion.identity;
                    CommonFunction.SetObjLayer(wingsModel, 5);
                    CommonFunction.SetObjCustomDepth(wingsModel, 100);
                }
            }

        });

    }

    public void OnTrigger()
    {
        // Plays Attack with SkillNum 4 on the first Animator that FindChild finds in the current
        // model.
        Transform p = FindChild(model.transform);
        if (p != null)
        {
            var _animator = p.GetComponent<Animator>();
            _animator.SetTrigger("Attack");

            _animator.SetInteger("SkillNum", 4);
        }
    }

    private Transform FindChild(Transform trans)
    {
        // Walks the model hierarchy root first, inactive objects included, and returns the first
        // transform carrying an Animator, or null.
        foreach (Transform tr in model.GetComponentsInChildren<Transform>(true))
        {
            if (tr.GetComponent<Animator>() != null)
                return tr;
        }

        return null;
    }
    /// <summary>
    /// 删除不用的组件
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private GameObject RemoveAllComponent(GameObject obj)
    {
        // String lookups reach components by type name. Unity's Destroy is deferred to the end of
        // the frame, so the returned object still carries these components until then.
        List<Component> list_comp = new List<Component>();
        list_comp.Add(obj.GetComponent<CharacterController>());
        list_comp.Add(obj.GetComponent("PlayerCtrl"));
        list_comp.Add(obj.GetComponent<Rigidbody>());
        list_comp.Add(obj.GetComponent("PhotonTransformView"));
        list_comp.Add(obj.GetComponent("PhotonView"));
        list_comp.Add(obj.GetComponent("PhotonReceive"));

        foreach (Component comp in list_comp)
        {
            Destroy(comp);
        }
        return obj;
    }

    /// <summary>
    /// 刷新货币
    /// </summary>
    /// <param name="_temp"></param>
    private void UpdateCurrency(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCurrencyCT();
    }

    /// <summary>
    /// 刷新合成数据
    /// </summary>
    /// <param name="_temp"></param>
    private void SetCombineData(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCombineData();
    }

    private void SetModelsData(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetModelsData();
    }

    /// <summary>
    /// 刷新升级信息
    /// </summary>
    /// <param name="_temp"></param>
    private void SetPlayerLevelUp(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerLevelUp();
    }

    private void SetBestToBuyModelData(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetBestToBuyModelData();
    }
    /// <summary>
    /// 刷新货币
    /// </summary>
    /// <param name="_temp"></param>
    private void UpdateCurrency2(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCurrencyCT2();
    }
    /// <summary>
    /// 刷新钻石
    /// </summary>
    /// <param name="_temp"></param>
    private void UpdateCurrency3(params object[] _temp)
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetCurrencyCT3();
    }

    #endregion

    #region 操作

    /// <summary>
    /// 修改3DCamera相机旋转
    /// </summary>
    /// <param name="_retationY"></param>
    public void Update3DCameraRotation(float _retationY)
    {
        // tranpTime is divided by 1000, so 500 gives a 0.5 second tween.
        float sec = mono.tranpTime / 1000f;
        float _angleY = mono.obj3DCamera.transform.localRotation.eulerAngles.y;

        // Tweens a local copy of the current Y angle toward the target and writes it back on each
        // update as a pure Y rotation, dropping X and Z.
        DOTween.To(() => { return _angleY; }, x => _angleY = x, _retationY, sec)
            .OnUpdate(() =>
            {
                Vector3 _a = new Vector3(0f, _angleY, 0f);
                Quaternion _q = Quaternion.Euler(_a);
                mono.obj3DCamera.transform.localRotation = _q;
            });
    }

    public void OnShowModel(bool b)
    {
        CommonFunction.SetObjActive(mono.objHeroParanct, b);
    }

    public void AddBattleBuff( Action _ac )
    {
        // The buff is granted at most once through HadBattleBuffFormAds: if it is already set, _ac
        // is not called; with IsRemoveAds == 1 it runs at once; otherwise a WndNewConfirmation2
        // prompt offers a reward video.
        if( LaunchManager.instance.HadBattleBuffFormAds )
        {
        }
        else if( GameDataManager.IsRemoveAds == 1 )
        {
            LaunchManager.instance.HadBattleBuffFormAds = true;

            if( _ac != null )
                _ac.Invoke();
        }
        else
        {
            BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.Show(
                BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(200108),
                delegate
                {
                    AdsManager.instance.ShowRewardVideo(ADType.NONE,
                        delegate
                        {
                            // After the video the prompt is closed and its public _clickOK
                            // cleared, since WndNewConfirmation2 keeps the callback after OK.
                            BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.OnClose();

                            BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance._clickOK = null;

                            LaunchManager.instance.HadBattleBuffFormAds = true;

                            if( _ac != null )
                                _ac.Invoke();
                        }
                    );
                }
            );
        }
    }
    
    public void SetCatchwordObjActive()
    {
        // Switches CatchwordObj off and straight back on; if SetObjActive passes through to
        // SetActive, its disable and enable callbacks fire again.
        CommonFunction.SetObjActive(mono.CatchwordObj, false);
        CommonFunction.SetObjActive(mono.CatchwordObj, true);
    }

    public void InitLogout()
    {
        // Only the energy broadcast is unregistered; the other handlers stay registered.
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshEnergy);
    }

    
    public void RefreshAutoTimeUI()
    {
        // While AutoTime is positive an mm:ss countdown replaces the name and tip, e.g. 90 gives
        // 01:30; at 0 or below the name and tip return.
        var _time = AutoSystem.AutoTime;
        if (_time > 0)
        {
            CommonFunction.SetObjActive(mono.autoCombineName_Root, false);
            CommonFunction.SetObjActive(mono.autoCombineText_Root, true);
            CommonFunction.SetObjActive(mono.autoCombineTip_Root, false);
            CommonFunction.SetText(mono.autoCombineText, String.Format("{0:D2}:{1:D2}", _time / 60, _time % 60));
        }
        else
        {
            CommonFunction.SetObjActive(mono.autoCombineName_Root, true);
            CommonFunction.SetObjActive(mono.autoCombineText_Root, false);
            CommonFunction.SetObjActive(mono.autoCombineTip_Root, true);
        }
    }


    #endregion
}
