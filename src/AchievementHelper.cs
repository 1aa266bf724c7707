/*
 * Turns the player's saved progress in ShopState into Google Play achievement unlocks through
 * BooGameCenterManager.SubmitAchievement. Each static method is meant to run right after its game
 * event. Several recount a ShopState collection from scratch on each call. PlayedWithBoo,
 * SelfieMade, FacebookPost and FoodBought also update counters or lists in ShopState before
 * checking thresholds. Checks that use >= can submit the same achievement again on every later
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SA.Common.Pattern;

public class AchievementHelper {
    public AchievementHelper() {}

    /// <summary>
    /// Counts how many worn items share each WearItems value, then checks the spread across those
    /// values and two totals.
    /// </summary>
    public static void NewFashionItemBought() {
        Dictionary<string, int> tagCounter = new Dictionary<string, int>();
        foreach (string title in SerializableSingleton<ShopState>.instance.WearItems.Values) {
            if (tagCounter.ContainsKey(title)) {
                tagCounter[title]++;
            } else {
                tagCounter[title] = 1;
            }
        }
        
        // With at least five distinct values, count becomes the smallest per-value tally, capped
        // at 3 by its start value. Every tally is at least 1, so one of the two achievements below
        // always fires. Example: tallies {3,4,3,5,3} give 3 and FASHION_FREAK; {1,2,3,3,3} give 1
        // and FASHION_ROOKY.
        if (tagCounter.Keys.Count >= 5) {
            int count = 3;
            foreach (int c in tagCounter.Values) {
                if (c < count) {
                    count = c;
                }
            }
        
            if (count >= 3) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_FASHION_FREAK, 100);
            } else if (count >= 1) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_FASHION_ROOKY, 100);
            }
        }
    
        // The ContainsKey guard is needed because reading a missing key through the indexer would
        // throw.
        if (tagCounter.ContainsKey("foots")) {
            if (tagCounter["foots"] >= 5) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_SHOE_MANIAC, 100);
            }
        }
    
        // Counts every entry in WearItems, not distinct values.
        if (SerializableSingleton<ShopState>.instance.WearItems.Count >= 20) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_FASHION_GURU, 100);
        }
    }
    
    /// <summary>
    /// The visited item is used only for the name check. The tag and city tallies cover every item
    /// in ShopState.TravelItems.
    /// </summary>
    public static void LocationVisited(TravelItem travelItem) {
        if (travelItem.name == "Antarctica Ice") {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_EXPLORER, 100);
        }
    
        Dictionary<string, int> tagCounter = new Dictionary<string, int>();
        int cityCounter = 0;
        foreach (TravelItem item in SerializableSingleton<ShopState>.instance.TravelItems.Values) {
            if (tagCounter.ContainsKey(item.tag)) {
                tagCounter[item.tag]++;
            } else {
                tagCounter[item.tag] = 1;
            }
        
            if (item.city) cityCounter++;
        }
        // The else branch means one call submits only the higher tier: five or more tags give
        // GLOBETROTTER alone, and three or four give BACKPACKER.
        if (tagCounter.Keys.Count >= 5) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_GLOBETROTTER, 100);
        } else if (tagCounter.Keys.Count >= 3) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_BACKPACKER, 100);
        }
    
        // The same tiering applies to city-flagged items: 3 or 4 give URBAN_EXPLORER, and 5 or
        // more give CITY_FREAK.
        if (cityCounter >= 5) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_CITY_FREAK, 100);
        } else if (cityCounter >= 3) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_URBAN_EXPLORER, 100);
        }
    }
    
    /// <summary>
    /// Checks two scopes: first the distinct tags over all stored FoodItems, then the tags over the
    /// foods bought today, held in FoodBoughtList.
    /// </summary>
    public static void FoodBought(ConsumableItem foodItem) {
        Dictionary<string, int> tagCounter = new Dictionary<string, int>();
        foreach (ConsumableItem item in SerializableSingleton<ShopState>.instance.FoodItems.Values) {
            if (tagCounter.ContainsKey(item.tag)) {
                tagCounter[item.tag]++;
            } else {
                tagCounter[item.tag] = 1;
            }
        }
        if (tagCounter.Keys.Count >= 5) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_GOURMET, 100);
        }
        
        DateTime now = UnbiasedTime.UtcNow;
        // Clears today's list when the day of year differs from that of the last purchase. This
        // must run before LastFoodBought is overwritten below, or the comparison would always see
        // today's date.
        if (now.DayOfYear != SerializableSingleton<ShopState>.instance.LastFoodBought.DayOfYear) {
            SerializableSingleton<ShopState>.instance.FoodBoughtList = new SerializableDictionary<string, ConsumableItem>();
        }
        
        SerializableSingleton<ShopState>.instance.LastFoodBought = UnbiasedTime.UtcNow;
        // The list is keyed by item name, so buying the same food twice on one day keeps a single
        // entry and counts its tag once.
        SerializableSingleton<ShopState>.instance.FoodBoughtList[foodItem.name] = foodItem;
        
        tagCounter = new Dictionary<string, int>();
        foreach (ConsumableItem item in SerializableSingleton<ShopState>.instance.FoodBoughtList.Values) {
            if (tagCounter.ContainsKey(item.tag)) {
                tagCounter[item.tag]++;
            } else {
                tagCounter[item.tag] = 1;
            }
        }
        
        // Example: a day's list tagged Fruit, Fruit, Sweets and Meat has three distinct tags and
        // unlocks FANCIFUL_FOOD.
        if (tagCounter.Count >= 3) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_FANCIFUL_FOOD, 100);
        }
        
        if (tagCounter.ContainsKey("Fruit")) {
            if (tagCounter["Fruit"] >= 4) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_HEALTHY_EATER, 100);
            }
        }
    
        if (tagCounter.ContainsKey("Sweets")) {
            if (tagCounter["Sweets"] >= 4) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_SWEET_TONGUE, 100);
            }
        }
    }
    
    /// <summary>
    /// Counts plays per day. The counter resets when the day of year changes, and the exact ==
    /// checks make each tier fire once per day, at counts 5, 10 and 20.
    /// </summary>
    public static void PlayedWithBoo() {
        if (UnbiasedTime.UtcNow.DayOfYear != SerializableSingleton<ShopState>.instance.PlayedWithBooDay) {
            SerializableSingleton<ShopState>.instance.PlayedWithBooDay = UnbiasedTime.UtcNow.DayOfYear;
            SerializableSingleton<ShopState>.instance.PlayedWithBoo = 0;
        }
        
        SerializableSingleton<ShopState>.instance.PlayedWithBoo++;
        if (SerializableSingleton<ShopState>.instance.PlayedWithBoo == 5) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_BOO_LOVER, 100);
        }
        if (SerializableSingleton<ShopState>.instance.PlayedWithBoo == 10) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_DOGS_DREAM, 100);
        }
        if (SerializableSingleton<ShopState>.instance.PlayedWithBoo == 20) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_BOO_LOVES_YOU, 100);
        }
    }
    
    /// <summary>
    /// SelfieCount is not reset here, so each tier fires once, on the third, sixth and tenth
    /// selfie.
    /// </summary>
    public static void SelfieMade() {
        SerializableSingleton<ShopState>.instance.SelfieCount++;
        if (SerializableSingleton<ShopState>.instance.SelfieCount == 3) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_CUTIE, 100);
        }
        if (SerializableSingleton<ShopState>.instance.SelfieCount == 6) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_HANDSOME, 100);
        }
        if (SerializableSingleton<ShopState>.instance.SelfieCount == 10) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_STAR, 100);
        }
    }
    
    /// <summary>
    /// Matches exact, case-sensitive item names.
    /// </summary>
    public static void FoodEaten(ConsumableItem foodItem) {
        if (foodItem.name == "Milk") {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_BOO_IS_NOT_A_CAT, 100);
        }
        if (foodItem.name == "Sushi") {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_YUMMY, 100);
        }
    }
    
    /// <summary>
    /// Submits one tier per call: shares 1 to 3 submit SOCIAL_DOGGIE, 4 to 6 submit SOCIAL_FREAK,
    /// and 7 onward submit SOCIAL_CELEBRITY.
    /// </summary>
    public static void FacebookPost() {
        SerializableSingleton<ShopState>.instance.FacebookShare++;
        if (SerializableSingleton<ShopState>.instance.FacebookShare >= 7) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_SOCIAL_CELEBRITY, 100);
        } else if (SerializableSingleton<ShopState>.instance.FacebookShare >= 4) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_SOCIAL_FREAK, 100);
        } else if (SerializableSingleton<ShopState>.instance.FacebookShare >= 1) {
            BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_SOCIAL_DOGGIE, 100);
        }
    }
    
    public static void DoctorUsed() {
        Dictionary<string, int> tagCounter = new Dictionary<string, int>();
        foreach (ConsumableItem item in SerializableSingleton<ShopState>.instance.DoctorItems.Values) {
            if (tagCounter.ContainsKey(item.tag)) {
                tagCounter[item.tag]++;
            } else {
                tagCounter[item.tag] = 1;
            }
        }
        // Uses the same scheme as the fashion check, with a cap of 5. Example: tallies {5,6,5,7,5}
        // give DR_HOUSE, {3,4,5,3,9} give MEDIC, and {1,5,5,5,5} give DOC_SISTER.
        if (tagCounter.Keys.Count >= 5) {
            int count = 5;
            foreach (int c in tagCounter.Values) {
                if (c < count) {
                    count = c;
                }
            }
        
            if (count >= 5) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_DR_HOUSE, 100);
            } else if (count >= 3) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_MEDIC, 100);
            } else if (count >= 1) {
                BooGameCenterManager.SubmitAchievement(BooGameCenterManager.ACHIEVEMENT_DOC_SISTER, 100);
            }
        }
    }
}
