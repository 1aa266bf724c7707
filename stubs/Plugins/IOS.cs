// Stand-in for the iOS Native plugin types the scripts name (StoreKit, social sharing, local notifications): called members only.
using System;
using System.Collections.Generic;
using SA.Common.Models;

#pragma warning disable 0067 // the iOS events are never raised here

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSProductTemplate {
	public string Id;
	public float Price;
	public string CurrencyCode;
}

public class IOSStoreKitResult {
	public InAppPurchaseState State;
	public string ProductIdentifier;
	public string Receipt;
}

public class IOSInAppPurchaseManager {
	public static event Action<Result> OnStoreKitInitComplete;
	public static IOSInAppPurchaseManager Instance = new IOSInAppPurchaseManager();

	public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

	public IOSProductTemplate GetProductById(string id) { return Products.Find(p => p.Id == id); }
}

public class IOSSocialManager {
	public static event Action<Result> OnFacebookPostResult;
}

public class ISN_LocalNotification {
	public DateTime Date;
	public string Message;
	public ISN_LocalNotification(DateTime date, string message) { Date = date; Message = message; }
}

public class ISN_LocalNotificationsController {
	static ISN_LocalNotificationsController instance;
	public static ISN_LocalNotificationsController Instance { get { if (instance == null) instance = new ISN_LocalNotificationsController(); return instance; } }

	public List<ISN_LocalNotification> Scheduled = new List<ISN_LocalNotification>();

	/// <summary>
	/// This only logs the notification and keeps it in the list; the iOS plugin hands it to the
	/// system to show on the device.
	/// </summary>
	public void ScheduleNotification(ISN_LocalNotification notification) {
		Console.Error.WriteLine("Local notification at " + notification.Date + ": " + notification.Message);
		Scheduled.Add(notification);
	}

	public void CancelAllLocalNotifications() {
		Console.Error.WriteLine("Local notifications: cancel all (" + Scheduled.Count + ")");
		Scheduled.Clear();
	}
}
