// Stand-in for the Android Native plugin's device calls: gallery save and share intent write what they got to standard error.
using System;
using UnityEngine;

public class AndroidCamera {
	public static int SaveCount;
	static AndroidCamera instance;
	public static AndroidCamera Instance { get { if (instance == null) instance = new AndroidCamera(); return instance; } }

	public void SaveImageToGallery(Texture2D image, string name) {
		SaveCount++;
		Console.Error.WriteLine("Gallery: save image '" + name + "'" + (image ? "" : " (no texture)"));
	}
}

public static class AndroidSocialGate {
	public static int ShareCount;

	public static void StartShareIntent(string caption, string message, Texture2D image, string packageNamePattern) {
		ShareCount++;
		Console.Error.WriteLine("Share intent: '" + caption + "', '" + message + "'" + (image ? " with image" : "") + " to " + packageNamePattern);
	}
}
