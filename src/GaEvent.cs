/*
 * Collects event name strings as public constants, grouped into regions by feature, so callers
 * pass a named constant instead of a literal. As const fields, their values are compiled into
 * every caller, so a changed value reaches only the code that is rebuilt with it.
 */
using UnityEngine;

public class GaEvent
{
	#region Login

	/// <summary>
	/// The value Ui_Load differs from the constant's name, so search by value when tracing where
	/// this event is sent.
	/// </summary>
	public const string Ev_Login = "Ui_Load";
	public const string Ev_ChangeName_Ads = "ChangeName_Ads";
	/// <summary>
	/// Many events come in a pair: a base name and a variant ending in _Before, _BeforeAds or
	/// _Ads_Before; the suffix form differs between groups, so match the existing one when adding a
	/// pair.
	/// </summary>
	public const string Ev_ChangeName_Ads_Before = "ChangeName_Ads_Before";
	public const string Ev_DailySignIn_Total = "DailySignIn_Total";
	public const string Ev_Guide_CombatStart = "Guide_CombatStart";
	public const string Ev_Guide_CombatGuide = "Guide_CombatGuide";
	public const string Ev_Guide_CombetEnd = "Guide_CombetEnd";
	public const string Ev_Guide_HeroPurchase = "Guide_HeroPurchase";
	public const string Ev_Guide_HeroCombine = "Guide_HeroCombine";

	#endregion

	#region AirDrop

	/// <summary>
	/// AirDrop has two ad pairs, the plain one and the Gold one, each with its own _Before variant.
	/// </summary>
	public const string Ev_AirDrop_Ads = "AirDrop_Ads";
	public const string Ev_AirDrop_Gold_Ads = "AirDrop_Gold_Ads";
	public const string Ev_AirDrop_Ads_Before = "AirDrop_Ads_Before";
	public const string Ev_AirDrop_Gold_Ads_Before = "AirDrop_Gold_Ads_Before";
	public const string Ev_AirDrop_Diamond = "AirDrop_Diamond";
	/// <summary>
	/// HeroHighestLevel sits in the AirDrop region although its name refers to heroes; Ranking
	/// holds the similar HeroMaxLevel.
	/// </summary>
	public const string Ev_HeroHighestLevel = "HeroHighestLevel";

	#endregion

	#region HeroBag

	/// <summary>
	/// HeroBag, Shop and Sign-in share a three-way pattern: an ad event, its _Before variant and a
	/// NoAds event.
	/// </summary>
	public const string Ev_ExtraLevel_Ads = "ExtraLevel_Ads";
	public const string Ev_ExtraLevel_Ads_Before = "ExtraLevel_Ads_Before";
	public const string Ev_ExtraLevel_NoAds = "ExtraLevel_NoAds";

	#endregion

	#region Shop

	public const string Ev_NewHero_Ads = "NewHero_Ads";
	public const string Ev_NewHero_Ads_Before = "NewHero_Ads_Before";
	public const string Ev_NewHero_NoAds = "NewHero_NoAds";
	public const string Ev_Shop_FreeHero = "Shop_FreeHero";
	public const string Ev_Shop_FreeHero_BeforeAds = "Shop_FreeHero_BeforeAds";

	#endregion

	#region SpeedUp

	/// <summary>
	/// Speed-up has one diamond event and one ad pair.
	/// </summary>
	public const string Ev_Speedup_Diamond = "Speedup_Diamond";
	public const string Ev_Speedup_Ads = "Speedup_Ads";
	public const string Ev_Speedup_Ads_Before = "Speedup_Ads_Before";
	#endregion

	#region Combat_Normal

	/// <summary>
	/// Normal and endless combat use parallel names, e.g. Combat_Norm_Revive and
	/// Combat_Endless_Revive, each with a _BeforeAds variant.
	/// </summary>
	public const string Ev_Combat_Norm_TotalPlayed = "Combat_Norm_TotalPlayed";
	public const string Ev_Combat_Norm_Result_NoAds = "Combat_Norm_Result_NoAds";
	public const string Ev_Combat_Norm_Result_Ads = "Combat_Norm_Result_Ads";
	public const string Ev_Combat_Norm_Result_BeforeAds = "Combat_Norm_Result_BeforeAds";
	/// <summary>
	/// The All variants carry no mode segment, unlike the Norm and Endless names around them.
	/// </summary>
	public const string Ev_Combat_All_Result_Ads = "Combat_All_Result_Ads";
	public const string Ev_Combat_All_Result_BeforeAds = "Combat_All_Result_BeforeAds";
	public const string Ev_Combat_Norm_Revive = "Combat_Norm_Revive";
	public const string Ev_Combat_Norm_Revive_BeforeAds = "Combat_Norm_Revive_BeforeAds";
	public const string Ev_Combat_Norm_Victory = "Combat_Norm_Victory";
	public const string Ev_Combat_Norm_Kills = "Combat_Norm_Kills";
	public const string Ev_Combat_Norm_PlayTime = "Combat_Norm_PlayTime";
	public const string Ev_Combat_Norm_Rank = "Combat_Norm_Rank";

	#endregion

	#region Combat_Endless

	public const string Ev_Combat_Endless_Result_Ads = "Combat_Endless_Result_Ads";
	public const string Ev_Combat_Endless_Result_BeforeAds = "Combat_Endless_Result_BeforeAds";
	public const string Ev_Combat_Endless_HighestKills = "Combat_Endless_HighestKills";
	public const string Ev_Combat_Endless_TotalPlayed = "Combat_Endless_TotalPlayed";
	public const string Ev_Combat_Endless_Revive = "Combat_Endless_Revive";
	public const string Ev_Combat_Endless_Revive_BeforeAds = "Combat_Endless_Revive_BeforeAds";
	public const string Ev_Combat_Endless_Kills = "Combat_Endless_Kills";
	public const string Ev_Combat_Endless_PlayTime = "Combat_Endless_PlayTime";

	#endregion

	#region Draw

	public const string Ev_Roll_Times = "Roll_Times";
	public const string Ev_Roll_ADS = "Roll_ADS";
	public const string Ev_Roll_ADS_Before = "Roll_ADS_Before";
	public const string Ev_Roll_UseDiamond = "Roll_UseDiamond";
	public const string Ev_Roll_1_Times_1_6 = "Roll_1_Times_1_6";

	#endregion

	#region Sign-in

	public const string Ev_SignIn_NoAds = "SignIn_NoAds";
	public const string Ev_SignIn_Ads = "SignIn_Ads";
	public const string Ev_SignIn_Ads_Before = "SignIn_Ads_Before";

	#endregion

	#region Ranking

	public const string Ev_Ui_Leadboard = "Ui_Leadboard";
	public const string Ev_PlayerLevel = "PlayerLevel";
	public const string Ev_HeroMaxLevel = "HeroMaxLevel";

	#endregion

	#region Challenge

	public const string Ev_Combat_Challenge_Start = "Combat_Challenge_Start";
	public const string Ev_Combat_Challenge_DoubleReward = "Combat_Challenge_DoubleReward";
	public const string Ev_Combat_Challenge_DoubleReward_BeforeAds = "Combat_Challenge_DoubleReward_BeforeAds";

	#endregion

	#region StartBuff

	public const string Ev_StartBuff_ADS = "StartBuff_ADS";
	public const string Ev_StartBuff_ADS_Before = "StartBuff_ADS_Before";

	#endregion

	#region AllMatchCount

	/// <summary>
	/// This region holds a single constant.
	/// </summary>
	public const string Ev_All_Match_Count = "All_Match_Count";

	#endregion

	/// <summary>
	/// These four reward and energy constants sit outside any region and have no _Before variant.
	/// </summary>
	public const string Ev_Offline_Reward_Ads = "Offline_Reward_Ads";
	public const string Ev_Eggs_Reward_Ads = "Eggs_Reward_Ads";
	public const string Ev_Potion_Reward_Ads = "Potion_Reward_Ads";
	public const string Ev_Energy_Add_Ads = "Energy_Add_Ads";

}
