/*
 * Keeps the player's equipped rifle and skin, and which of them are owned, in PlayerPrefs, as one
 * instance that survives scene loads. Equipped items are stored as enum ints, and ownership is
 * stored as strings such as "1;0;0" indexed by enum value. Each change raises the static
 * OnRestoreItemsSkin or OnRestoreItemsRifle event with the full owned array and the equipped
 * index. UpdateStore raises both events again at the end of the frame. A purchase equips the item,
 * marks it owned, saves, and then reloads from prefs.
 */
using UnityEngine;
using System.Collections;

public class CustomizationSettings : Singleton<CustomizationSettings>
{
	private const string RifleSkinPref = "SelectedRifleSkin";
	private const string RiflePref = "SelectedRifle";

	/// <summary>
	/// These keys hold the strings built by ParseToString, while the two keys above hold plain enum
	/// ints.
	/// </summary>
	private const string RifleSkinAvailablePref = "AvailableSkins";
	private const string RifleAvailablePref = "AvailableRifles";
	
	/// <summary>
	/// Enum order is storage order: each value's int is both its saved equip value and its index in
	/// availableSkins, so reordering or inserting members changes what saved data means.
	/// </summary>
	public enum RifleSkin {RifleSkinOriginal, RifleSkinWood1, RifleSkinWood2, RifleSkinWhy, RifleSkinDali, RifleSkinDigi,
							RifleSkinWinter, RifleSkinWinter2, RifleSkinWoodland, RifleSkinCarbonFiber, RifleSkinPixelInferno} 
	
	[SerializeField] RifleSkin equipedRifleSkin;
	public RifleSkin EquipedRifleSkin { get { return equipedRifleSkin; } } 
	
	public enum RifleType{BiathlonRifle, RifleWinchester}
	[SerializeField] RifleType equipedRifle;
	public RifleType EquipedRifle { get{ return equipedRifle; } }
	
	/// <summary>
	/// Handlers receive the whole ownership array, indexed by enum int, plus the equipped item's
	/// int.
	/// </summary>
	public delegate void RestoreItems(bool[] boughtItems, int equippedItem);
	public static event RestoreItems OnRestoreItemsSkin;
	public static event RestoreItems OnRestoreItemsRifle;
	
	[SerializeField] bool[] availableSkins;
	[SerializeField] bool[] availableRifles;
	
	void Awake()
	{
		if(InstanceIsNull())
		{
			Singleton<CustomizationSettings>.Instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy (this);
		}
		
		// The equipped values load first because LoadAvailableSkin and LoadAvailableRifle pass
		// them to the events they raise.
		equipedRifleSkin = LoadActiveRifleSkin();
		equipedRifle = LoadActiveRifle();
		
		LoadAvailableSkin();
		LoadAvailableRifle();
	}
	
	
	void Start()
	{
	}
	
	public void EquipRifleSkin(RifleSkin item)
	{
		PlayerPrefs.SetInt(RifleSkinPref, (int)item);
		equipedRifleSkin = item;
		
		// The array sent here is its current state, so inside BuyRifleSkin the new skin is not yet
		// marked owned; the reload in SaveAvailableSkins raises the event again with it marked.
		if(OnRestoreItemsSkin != null)
			OnRestoreItemsSkin.Invoke(availableSkins, (int)equipedRifleSkin);
	}
	
	public void EquipRifle(RifleType item)
	{
		PlayerPrefs.SetInt(RiflePref, (int)item);
		equipedRifle = item;
		
		if(OnRestoreItemsRifle != null)
			OnRestoreItemsRifle.Invoke(availableRifles, (int)equipedRifle);
		
	}
	
	public void UpdateStore()
	{
		StartCoroutine(wait());
	}
	
	/// <summary>
	/// Raising after WaitForEndOfFrame means handlers that subscribed later in the same frame still
	/// receive the current state.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForEndOfFrame();
    	if(OnRestoreItemsSkin != null)
			OnRestoreItemsSkin.Invoke(availableSkins, (int)equipedRifleSkin);
		if(OnRestoreItemsRifle != null)
			OnRestoreItemsRifle.Invoke(availableRifles, (int)equipedRifle);
	}
	
	
	/// <summary>
	/// This marks the skin owned in memory only; nothing is written to PlayerPrefs until
	/// SaveAvailableSkins.
	/// </summary>
	public void UpdateAvaiableSkins(RifleSkin skin)
	{
		availableSkins[(int)skin] = true;
	}
	
	public void UpdateAvaiableRifle(RifleType skin)
	{
		availableRifles[(int)skin] = true;
	}
	
	void SetAvailableSkin(RifleSkin skin)
	{
		availableSkins[(int)skin] = true;
	}
	
	void SetAvailableRifle(RifleType rifle)
	{
		availableRifles[(int)rifle] = true;
	}
	
	void LoadAvailableSkin()
	{
		availableSkins = new bool[11] {false, false, false, false, false, false, false, false, false, false, false};
		for(int i = 0; i < availableSkins.Length; i++)
		{
			availableSkins[i] = false;
		}
		availableSkins[0] = true;
		// The length comes from the enum's member count, 11 for RifleSkin, so it tracks enum
		// changes.
		availableSkins = ParseStringToBoolArray(PlayerPrefs.GetString(RifleSkinAvailablePref), System.Enum.GetNames(typeof(RifleSkin)).Length);
		
		if(OnRestoreItemsSkin != null)
			OnRestoreItemsSkin.Invoke(availableSkins, (int)equipedRifleSkin);
	}
	
	void LoadAvailableRifle()
	{
		availableRifles = new bool[2] {false, false};
		for(int i = 0; i < availableRifles.Length; i++)
		{
			availableRifles[i] = false;
		}
		availableRifles[0] = true;
		availableRifles = ParseStringToBoolArray(PlayerPrefs.GetString(RifleAvailablePref), System.Enum.GetNames(typeof(RifleType)).Length);
		
		if(OnRestoreItemsRifle != null)
			OnRestoreItemsRifle.Invoke(availableRifles, (int)equipedRifle);
	}
	
	/// <summary>
	/// The method writes and then reloads, so the array becomes the parsed form of what was saved
	/// and the skin event is raised.
	/// </summary>
	public void SaveAvailableSkins()
	{
		PlayerPrefs.SetString(RifleSkinAvailablePref, ParseToString(availableSkins));
		LoadAvailableSkin();
	}
	
	public void SaveAvailableRifles()
	{
		PlayerPrefs.SetString(RifleAvailablePref, ParseToString(availableRifles));
		LoadAvailableRifle();
	}
	
	public void BuyRifleSkin(RifleSkin item)
	{
		EquipRifleSkin(item);
		SetAvailableSkin(item);
		SaveAvailableSkins();
	}
	
	public void BuyRifle(RifleType item)
	{
		EquipRifle(item);
		SetAvailableRifle(item);
		SaveAvailableRifles();
	}
	
	RifleSkin LoadActiveRifleSkin()
	{
		// GetInt returns the default when the key is absent, so a fresh install equips
		// RifleSkinOriginal (0).
		return (RifleSkin)PlayerPrefs.GetInt(RifleSkinPref, (int)RifleSkin.RifleSkinOriginal);
	}
	
	RifleType LoadActiveRifle()
	{
		return (RifleType)PlayerPrefs.GetInt(RiflePref, (int)RifleType.BiathlonRifle);
	}
	
	/// <summary>
	/// Example: {true, false, true} becomes "1;0;1", with no trailing separator.
	/// </summary>
	string ParseToString(bool[] skins)
	{
		string parsed = string.Empty;
		for(int i = 0; i < skins.Length; i++)
		{
			parsed += skins[i] ? "1" : "0";
			if(i < skins.Length-1)
				parsed += ";";
		}
		return parsed;
	}
	
	/// <summary>
	/// An empty pref splits to one element, fails the &gt; 1 check, and yields only index 0 true,
	/// so the first item starts owned. Example: "1;0;1" with length 3 gives {true, false, true}.
	/// </summary>
	bool[] ParseStringToBoolArray(string s, int length)
	{
		bool[] tr = new bool[length];
		
		tr[0] = true;
		
		string[] parse = s.Split(';');
		if(parse.Length > 1)
		{
			for(int i = 0; i < parse.Length; i++)
			{
				tr[i] = parse[i] == "1" ? true : false; 
			}
		}
		
		return tr;
	}
	
	/// <summary>
	/// This runs from the component's inspector context menu; after deleting all four keys it
	/// reloads, so the fields and listeners return to the defaults.
	/// </summary>
	[ContextMenu("Delete prefs")]
	void DeletePrefs()
	{
		PlayerPrefs.DeleteKey(RifleSkinAvailablePref);
		PlayerPrefs.DeleteKey(RifleSkinPref);
		PlayerPrefs.DeleteKey(RifleAvailablePref);
		PlayerPrefs.DeleteKey(RiflePref);
		
		equipedRifleSkin = LoadActiveRifleSkin();
		equipedRifle = LoadActiveRifle();
		
		LoadAvailableSkin();
		LoadAvailableRifle();
		
		Debug.Log("delete prefs");
		
	}
}
