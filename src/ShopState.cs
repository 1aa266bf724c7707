/*
 * Holds persistent shop and progress state as a serializable singleton: owned items keyed by name,
 * consumables, timestamps, counters and the coin balance. The constructor sets the defaults for a
 * new state, including 2000 coins and timestamps taken from UnbiasedTime. Every write to Coins,
 * including += and -= from other classes, calls UiCoins.Shake so the coin counters animate.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

[Serializable]
public class ShopState : SerializableSingleton<ShopState>
{
	public static string DEF_3 = "bnYVwQlxNynw2mI";

	// wear items
	public SerializableDictionary<string,string> WearItems;
	public HashSet<string> SeenWearItems;

	// travel items
	public SerializableDictionary<string, TravelItem> TravelItems;

	//boo medicine
	public SerializableDictionary<string, ConsumableItem> DoctorItems;

	// Boo's food
	public SerializableDictionary<string, ConsumableItem> FoodItems;

	//WearItem last effect time
	public SerializableDictionary<string, DateTime> WearItemLastEffect;

	//last food bought time
	public DateTime LastFoodBought;

	//BoughtFood history
	public SerializableDictionary<string, ConsumableItem> FoodBoughtList; 

	public string LastFood;

	public int FacebookShare;

	public bool UnlockAllItems;

	public int PlayedWithBoo;

	public int PlayedWithBooDay;

	public int SelfieCount = 0;
	
	public DateTime ShopStarted;

	public bool SpecialOfferShown;

	public string User;
	
	private double coins;
	
	/// <summary>
	/// Stored as a double, while UiCoins formats it with "0", so any fractional balance is
	/// displayed rounded.
	/// </summary>
	public double Coins
	{
		get { return coins; }
		set{
			coins = value;
			UiCoins.Shake();
			}

	}

	/// <summary>
	/// LastFood and the counters other than SelfieCount are not set here and keep their C# defaults
	/// of null, 0 and false.
	/// </summary>
	public ShopState()
	{
		ShopStarted = UnbiasedTime.UtcNow;
		WearItems = new SerializableDictionary<string, string>();
		SeenWearItems = new HashSet<string>();
		TravelItems = new SerializableDictionary<string, TravelItem>();
		FoodItems = new SerializableDictionary<string, ConsumableItem>();
		DoctorItems = new SerializableDictionary<string, ConsumableItem>();
		coins = 2000;
		FoodBoughtList = new SerializableDictionary<string, ConsumableItem>();
		LastFoodBought = UnbiasedTime.UtcNow;
		WearItemLastEffect = new SerializableDictionary<string, DateTime>();
		UnlockAllItems = false;
		SpecialOfferShown = false;
		User = null;
	}
}
