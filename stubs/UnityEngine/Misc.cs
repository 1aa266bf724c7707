// Stand-in for the rest of UnityEngine the scripts name: ScriptableObject, Analytics, WWW.EscapeURL.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)System.Activator.CreateInstance(typeof(T), true); }
	}

	public static class WWW {
		// Percent-encodes UTF-8 like Unity, spaces as '+'.
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}

namespace UnityEngine.Analytics {
	// Each event is written as one line to standard error.
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.Error.WriteLine("Analytics: " + customEventName + " {" + (eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))) + "}");
		}
		public static void Transaction(string productId, decimal amount, string currency) { Transaction(productId, amount, currency, null, null); }
		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Console.Error.WriteLine("Analytics: transaction " + productId + " " + amount + " " + currency);
		}
	}
}
