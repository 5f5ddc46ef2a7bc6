/*
 * Holds the ordered list of reference-data tables and loads them in one of two ways: a coroutine
 * that spreads the work over frames, or a single call that steps through the tables one at a time
 * and then runs a callback. Init must run first, because both load methods read the list it
 * builds. StartLoad2 empties and nulls that list, so any later load needs Init again. InitLogout
 * reaches every table through its singleton rather than the list, so it still works after
 * StartLoad2 has dropped it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MgrRefData
{
	public static MgrRefData Instance;

	/// <summary>
	/// Tables in load order, filled by Init and set to null at the end of StartLoad2.
	/// </summary>
	private List<RefBase> loadingList;

	/// <summary>
	/// Builds a new list on every call, so calling it twice does not duplicate tables. The order
	/// here is the load order for all 32 tables.
	/// </summary>
	public void Init()
	{
		loadingList = new List<RefBase>();
		loadingList.Add(BaseRefDataSingleton<RefWingsList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefModelList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefPrivilegeList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefLevelUpList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefTaskList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefRankList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefMusicList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefLanguageList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefPowerList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefWeaponList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefSkillList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefShopList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefGiftList>.Instance);
		loadingList.Add(BaseRefDataSingleton<AIConfigList>.Instance);
		loadingList.Add(BaseRefDataSingleton<AIDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefMedalRankLevelList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefLotteryList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefRandomNameList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefRuneSkillDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefElementRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefBuffRuneDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefSpecialRuneDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefFlyRuneDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefFlyPerformanceRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefRuneFxDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefPropertyRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefAreaRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefAreaPerformanceRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefPassiveDataList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefRuneList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance);
		loadingList.Add(BaseRefDataSingleton<RefCountryList>.Instance);
	}

	/// <summary>
	/// Coroutine meant for StartCoroutine. It loads one table per step and waits 0.05 s after each,
	/// so the 32 tables spend about 1.6 s waiting in total. Null entries are skipped but still cost
	/// their wait. Unlike StartLoad2, it leaves the list in place.
	/// </summary>
	public IEnumerator StartLoad()
	{
		for (int i = 0; i < loadingList.Count; i++)
		{
			RefBase curRef = loadingList[i];
			if (curRef != null)
			{
				LoadTable(curRef);
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Starts the first table, then spins until the current table reports IsLoaded before starting
	/// the next one; the last table is started but not waited on. With three tables, i goes 0, 1, 2
	/// and the loop exits at 2. The loop never yields, so the caller stays inside it until each
	/// table but the last is loaded. An empty list fails at index 0.
	/// </summary>
	public void StartLoad2(System.Action _ac)
	{
		int i = 0;
		RefBase curRef = loadingList[0];
		LoadTable(curRef);
		while (i < loadingList.Count - 1)
		{
			if (curRef.IsLoaded)
			{
				i++;
				curRef = loadingList[i];
				LoadTable(curRef);
			}
		}
		// Drops the list once every table has been started, then runs the optional callback; a
		// null _ac is simply skipped.
		loadingList.Clear();
		loadingList = null;
		_ac?.Invoke();
	}
	/// <summary>
	/// Resets the same 32 tables that Init lists, in a different order, calling each singleton
	/// directly.
	/// </summary>
	public void InitLogout()
	{
		BaseRefDataSingleton<RefModelList>.Instance.InitLogout();
		BaseRefDataSingleton<RefPrivilegeList>.Instance.InitLogout();
		BaseRefDataSingleton<RefLevelUpList>.Instance.InitLogout();
		BaseRefDataSingleton<RefTaskList>.Instance.InitLogout();
		BaseRefDataSingleton<RefLanguageList>.Instance.InitLogout();
		BaseRefDataSingleton<RefRankList>.Instance.InitLogout();
		BaseRefDataSingleton<RefMusicList>.Instance.InitLogout();
		BaseRefDataSingleton<RefSkillList>.Instance.InitLogout();
		BaseRefDataSingleton<RefShopList>.Instance.InitLogout();
		BaseRefDataSingleton<RefGiftList>.Instance.InitLogout();
		BaseRefDataSingleton<AIConfigList>.Instance.InitLogout();
		BaseRefDataSingleton<AIDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefMedalRankLevelList>.Instance.InitLogout();
		BaseRefDataSingleton<RefLotteryList>.Instance.InitLogout();
		BaseRefDataSingleton<RefRandomNameList>.Instance.InitLogout();
		BaseRefDataSingleton<RefRuneSkillDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefPowerList>.Instance.InitLogout();
		BaseRefDataSingleton<RefSpecialRuneDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefBuffRuneDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefElementRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefFlyRuneDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefFlyPerformanceRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefRuneFxDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefPropertyRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefAreaRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefAreaPerformanceRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefPassiveDataList>.Instance.InitLogout();
		BaseRefDataSingleton<RefRuneList>.Instance.InitLogout();
		BaseRefDataSingleton<RefWeaponList>.Instance.InitLogout();
		BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.InitLogout();
		BaseRefDataSingleton<RefWingsList>.Instance.InitLogout();

		BaseRefDataSingleton<RefCountryList>.Instance.InitLogout();
	}
	
	
	/// <summary>
	/// Loading a table means calling its Init; the per-table work lives in RefBase.
	/// </summary>
	private void LoadTable(RefBase _curRef)
	{
		_curRef.Init();
	}
}
