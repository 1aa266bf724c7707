/*
 * An asset holding clips. GetRandom picks one uniformly, or returns null when there are none.
 */
using UnityEngine;

public class AudioSet : ScriptableObject {

     public AudioClip[] Clips;
     
     public AudioClip GetRandom() {
        if (Clips != null && Clips.Length > 0) {
            return Clips[Random.Range(0, Clips.Length)];
        }
        return null;
     }
}
