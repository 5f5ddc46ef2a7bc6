/// <summary>
/// One hero of RefModelList. Gold amounts are texts with a unit suffix ("1.5k").
/// </summary>
public class ModelData
{
	/// <summary>
	/// Hero id and level.
	/// </summary>
	public int Id;
	/// <summary>
	/// Prefab name of the 3D model.
	/// </summary>
	public string ModelName;
	/// <summary>
	/// Sprite name of the icon.
	/// </summary>
	public string IconName;
	/// <summary>
	/// Highest hero level the player needs before this hero can be bought with gold.
	/// </summary>
	public int UnLockLvl;
	/// <summary>
	/// The hero offered for a video while this hero is the player's highest.
	/// </summary>
	public int FreeModelId;
	/// <summary>
	/// Gold price of the first purchase.
	/// </summary>
	public string CurrencyGD;
	/// <summary>
	/// Diamond price of the first purchase.
	/// </summary>
	public int CurrencyCT;
	/// <summary>
	/// Price growth per purchase: price = first price * ProgParams ^ purchases.
	/// </summary>
	public float ProgParams;
	/// <summary>
	/// Gold the hero earns per second on the board.
	/// </summary>
	public string SecondGDIncome;
	/// <summary>
	/// Seconds between two income pulses of the hero on the board.
	/// </summary>
	public float FrequencyCount;
	/// <summary>
	/// Diamonds for unlocking the hero.
	/// </summary>
	public int RewardCT;
	/// <summary>
	/// Player experience for merging two of these heroes.
	/// </summary>
	public int LvlUpExp;
	/// <summary>
	/// RefWeaponList id the hero fights with.
	/// </summary>
	public int WeaponId;
	/// <summary>
	/// Skill id of the hero's move skill.
	/// </summary>
	public string MoveSkillId;
	public int NameId;
	public int DescId;
	public int CatchwordId;

	public string GetName()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(NameId);
	}

	public string GetDesc()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(DescId);
	}

	/// <summary>
	/// The line the hero says in the main menu.
	/// </summary>
	public string GetCatchword()
	{
		return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(CatchwordId);
	}
}
