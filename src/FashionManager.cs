/*
 * Dresses the character from the GameState.CurrentWear map of tag to WearItem by building mesh
 * objects tagged with that tag. Items tagged body, foots or neck are skinned meshes rebuilt on the
 * RootBone skeleton; face and head items are prefabs attached to a named bone. Wear and UnWear
 * change CurrentWear and the meshes together, while Preview only changes meshes and Update
 * restores a saved copy of the outfit after three seconds. Before an item goes on,
 * ClearFashionDependencies takes off items it conflicts with in either direction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FashionManager : MonoBehaviour 
{
	public Transform RootBone;

	private float previewTimer = -1.0f;
	private SerializableDictionary<string, WearItem> previewBackedItems = null;

	private Dictionary<string, string> tag2bone = new Dictionary<string, string>() {
		{ "face", "skin_head" },
		{ "head", "skin_head" }
	};

	void Start () 
	{
		suitUp ();
	}

	private void suitUp() {
		// Only head, neck and face are cleared here; body and foots are replaced below, and
		// ReplaceMesh clears its own tag first.
		DestroyGameObjects ("head");
		DestroyGameObjects ("neck");
		DestroyGameObjects ("face");

		foreach (WearItem wearItem in GameState.instance.CurrentWear.Values) {
			ReplaceMesh (wearItem);
		}

		// When not worn, body and foots are drawn from a WearItem built from just the tag, so they
		// never go missing.
		if (!GameState.instance.CurrentWear.ContainsKey ("body")) {
			ReplaceMesh (new WearItem ("body", null));
		}

		if (!GameState.instance.CurrentWear.ContainsKey ("foots")) {
			ReplaceMesh (new WearItem ("foots", null));
		}
	}

	void Update() {
		// previewTimer is negative when no preview is running.
		if (previewTimer >= 0.0f) {
			previewTimer -= Time.deltaTime;

			if (previewTimer <= 0.0f) {
				previewTimer = -1.0f;
				// The saved outfit itself becomes CurrentWear again, undoing any UnWear done
				// during the preview.
				GameState.instance.CurrentWear = previewBackedItems;
				previewBackedItems = null;
				suitUp ();
			}
		}
	}

	public void Preview(WearItem wearItem) {
		// A preview during another one first puts back the saved outfit, so the backup stays the
		// outfit from before the first preview.
		if (previewBackedItems != null) {
			GameState.instance.CurrentWear = (SerializableDictionary<string, WearItem>)previewBackedItems.Clone ();
			suitUp ();
		} else {
			// A clone is kept because ClearFashionDependencies may remove entries from CurrentWear
			// during the preview.
			previewBackedItems = (SerializableDictionary<string, WearItem>)GameState.instance.CurrentWear.Clone ();
		}

		// The previewed item is drawn but never written into CurrentWear.
		ClearFashionDependencies (wearItem);
		ReplaceMesh (wearItem);
		previewTimer = 3.0f;
	}

	public void Wear(WearItem wearItem) {
		ClearFashionDependencies (wearItem);

		ReplaceMesh (wearItem);
		GameState.instance.CurrentWear [wearItem.tag] = wearItem;
		// Wearing ends any preview and drops its saved outfit, so the next preview saves this one.
		previewTimer = -1.0f;
		previewBackedItems = null;
	}

	public void UnWear(WearItem wearItem) {
		GameState.instance.CurrentWear.Remove (wearItem.tag);

		// body and foots fall back to a default mesh; other tags just lose their objects.
		if (wearItem.tag == "body" || wearItem.tag == "foots") {
			ReplaceMesh (new WearItem (wearItem.tag, null));
		} else {
			DestroyGameObjects (wearItem.tag);
		}
	}


	private void ClearFashionDependencies(WearItem wearItem){
		// First direction: the new item asks to remove a worn face, neck or head.
		if (wearItem.removeFace && GameState.instance.CurrentWear.ContainsKey ("face")) {
			UnWear (GameState.instance.CurrentWear ["face"]);
		}

		if (wearItem.removeNeck && GameState.instance.CurrentWear.ContainsKey ("neck")) {
			UnWear (GameState.instance.CurrentWear ["neck"]);
		}

		if (wearItem.removeHead && GameState.instance.CurrentWear.ContainsKey ("head")) {
			UnWear (GameState.instance.CurrentWear ["head"]);
		}

		// Second direction: a worn item that forbids the new item's slot is taken off, e.g. one
		// with removeHead when a head item goes on. The loop runs over a clone because UnWear
		// removes from CurrentWear.
		SerializableDictionary<string, WearItem> items = (SerializableDictionary<string, WearItem>) GameState.instance.CurrentWear.Clone ();
		foreach (WearItem wear in items.Values) {
			if ("face".Equals(wearItem.tag) && wear.removeFace) {
				UnWear (wear);
			} else if ("head".Equals(wearItem.tag) && wear.removeHead) {
				UnWear (wear);
			} else if ("neck".Equals(wearItem.tag) && wear.removeNeck) {
				UnWear (wear);
			}
		}
	}

	private void ReplaceMesh(WearItem wearItem) {
		DestroyGameObjects (wearItem.tag);

		Texture texture = null;
		// Textures are optional; a null name keeps the prefab's own material.
		if (wearItem.texture != null) {
			texture = Resources.Load<Texture> ("Fashion/Textures/" + wearItem.texture);
		}

		Texture texture2 = null;
		if (wearItem.texture2 != null) {
			texture2 = Resources.Load<Texture> ("Fashion/Textures/" + wearItem.texture2);
		}

		// Skinned slots load model, or the tag name when model is null, and stitch an optional
		// model2 with texture2.
		if (wearItem.tag == "body" || wearItem.tag == "foots" || wearItem.tag == "neck") {
			GameObject prefab;
			if (wearItem.model != null) {
				prefab = Resources.Load<GameObject> ("Fashion/" + wearItem.model);
			} else {
				prefab = Resources.Load<GameObject> ("Fashion/" + wearItem.tag);
			}
			StitchPrefab (wearItem.tag, prefab, texture);

			if (wearItem.model2 != null) {
				prefab = Resources.Load<GameObject> ("Fashion/" + wearItem.model2);
				StitchPrefab (wearItem.tag, prefab, texture2);
			}
		} else {
			// Rigid slots map to a bone through tag2bone; a tag missing from it throws
			// KeyNotFoundException.
			string boneName = tag2bone[wearItem.tag];
			GameObject prefab = Resources.Load<GameObject> ("Fashion/" + wearItem.model);
			AttachPrefab (wearItem.tag, boneName, prefab, texture);
		}
	}

	private void DestroyGameObjects(string TAG) {
		if (TAG != null) {
			// FindGameObjectsWithTag returns only active objects, so inactive ones with the tag
			// are left.
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag (TAG);
			foreach(GameObject gameObject in gameObjects) {
				Destroy (gameObject);
			}
		}
	}


	private void StitchPrefab(string TAG, GameObject prefab, Texture texture) {
		// Only direct children of the prefab asset are read; their SkinnedMeshRenderers are
		// rebuilt as new objects rather than instantiated.
		for (int i = 0; i < prefab.transform.childCount; i++) {
			SkinnedMeshRenderer[] meshRenderers = prefab.transform.GetChild(i).GetComponents<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer skin in meshRenderers) {
				GameObject gameObj = ProcessBoneObject (skin, texture);

				// Parented under this manager with local values kept, and tagged so
				// DestroyGameObjects can find them later.
				gameObj.transform.SetParent(gameObject.transform, false);
				gameObj.tag = TAG;
			}
		}
	}

	private void AttachPrefab(string TAG, string boneName, GameObject prefab, Texture texture) {
		Transform bone = FindChildByName (boneName, RootBone);
		// If the bone isn't found, nothing is attached.
		if (bone != null) {
			GameObject clonedPrefab = Instantiate (prefab);
			clonedPrefab.transform.SetParent (bone, false);
			clonedPrefab.tag = TAG;

			if (texture != null) {
				MeshRenderer renderer = clonedPrefab.GetComponent<MeshRenderer> ();
				renderer.material.mainTexture = texture;
			}
		}
	}

	private GameObject ProcessBoneObject(SkinnedMeshRenderer thisRenderer, Texture texture)
	{
		GameObject gameObj = new GameObject (thisRenderer.gameObject.name);
		gameObj.AddComponent<SkinnedMeshRenderer> ();

		SkinnedMeshRenderer renderer = gameObj.GetComponent<SkinnedMeshRenderer> ();

		Transform[] bones = new Transform[thisRenderer.bones.Length];

		for (int i = 0; i < thisRenderer.bones.Length; i++) {
			// Each bone is remapped by name onto the live skeleton under RootBone so the copied
			// mesh deforms with it; a name with no match leaves a null entry.
			bones[i] = FindChildByName (thisRenderer.bones [i].name, RootBone);
		}
	
		renderer.bones = bones;
		renderer.sharedMesh = thisRenderer.sharedMesh;
		renderer.materials = thisRenderer.sharedMaterials;

		if (texture != null) {
			// Reading material creates a per-renderer copy of the first material, so the texture
			// change stays off the shared asset.
			renderer.material.mainTexture = texture;
		}

		return gameObj;
	}

	private static Transform FindChildByName( string ThisName, Transform ThisGObj ) {
		// Depth-first search that checks the node itself first and returns the first match, or
		// null.
		if( ThisGObj.name == ThisName )  {
			return ThisGObj.transform;
		}

		foreach( Transform child in ThisGObj )
		{
			Transform found = FindChildByName( ThisName, child );

			if( found != null ) {
				return found;
			}
		}

		return null;
	}
}
