/*
 * Handles email-and-password accounts and clothing sync against a Firebase database through
 * SimpleFirebaseUnity. Each user lives under users/<sanitized email>, which holds a SHA-256 hex
 * digest of the key, a "|" and the password, plus a copy of ShopState.WearItems. Handlers are
 * attached to OnGetSuccess and OnGetFailed before GetValue runs, and results reach the caller
 * through FinishedDelegate. A successful Login chains into loadItemsFromServer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using SimpleFirebaseUnity;

public class BooFirebaseManager : MonoBehaviour {

    public delegate void FinishedDelegate(bool success, string message = "");
    
    Firebase firebase;


    void Start() {
        // The client is created here, so the other methods expect Start to have run.
        firebase = Firebase.CreateNew("game-backend.example", "FIREBASE_SECRET_PLACEHOLDER" + WearItems.DEF_2 + ShopState.DEF_3);
        saveItemsToServer();
    }
    
    public void CreateAccount(string email, string password, FinishedDelegate callback) {
        string key = sanitizeKey(email);
        string hashedPassword = Hash(key + "|" + password);
        
        Firebase passwordRef = firebase.Child("users/" + key + "/password", false);
        
        passwordRef.OnGetSuccess += (Firebase sender, DataSnapshot snap) => {
            // Any existing value means the email is taken. Otherwise the hash is written, and
            // success is reported as soon as SetValue is issued.
            if (snap.RawValue != null) {
                callback(false, "Email is already registered, try different");
            } else {
                passwordRef.SetValue(hashedPassword);
                callback(true);
            }
        };
        
        passwordRef.OnGetFailed += (Firebase sender, FirebaseError err) => {
            callback(false, "Can't create account");
        };
        
        passwordRef.GetValue();
    }
    
    public void Login(string email, string password, FinishedDelegate callback) {
        string key = sanitizeKey(email);
        string hashedPassword = Hash(key + "|" + password);
        Firebase passwordRef = firebase.Child("users/" + key + "/password", false);
        
        passwordRef.OnGetSuccess += (Firebase sender, DataSnapshot snap) => {
            if (snap.RawValue == null) {
                callback(false, "Wrong email or password");
            } else if (snap.RawValue is string) {
                string savedHashed = snap.RawValue as string;
                if (savedHashed == hashedPassword) {
                    loadItemsFromServer(email, callback);
                } else {
                    callback(false, "Wrong email or password");
                }
            } else {
                callback(false, "Wrong email or password");
            }
        };
        
        passwordRef.OnGetFailed += (Firebase sender, FirebaseError err) => {
            callback(false, "Connection error");
        };
        
        passwordRef.GetValue();
    }
    
    public void loadItemsFromServer(string email, FinishedDelegate callback) {
        string key = sanitizeKey(email);
        Firebase itemsRef = firebase.Child("users/" + key + "/wearItems", false);
        
        itemsRef.OnGetSuccess += (Firebase sender, DataSnapshot snap) => {
            // Local items are replaced only when the remote node is a dictionary; otherwise they
            // stay as they are and success is still reported. Non-string remote values are left
            // out.
            if (snap.Keys != null && snap.RawValue is Dictionary<string, object>) {
                IDictionary<string,string> local = SerializableSingleton<ShopState>.instance.WearItems;
                IDictionary remote = snap.RawValue as Dictionary<string, object>;
                local.Clear();
                foreach (string s in snap.Keys) {
                    object o = remote[s];
                    if (o is string) {
                        local.Add(s, (string) o);
                    } else {
                        local.Remove(s);
                    }
                }
            
                SerializableSingleton<ShopState>.instance.Save();
            }
                
            callback(true);
        };
        
        itemsRef.OnGetFailed += (Firebase sender, FirebaseError err) => {
            callback(false, "Connection error");
        };
        
        itemsRef.GetValue();
    }
    
    public void saveItemsToServer() {
        string email = SerializableSingleton<ShopState>.instance.User;
        // Runs only for a non-empty stored user, and overwrites the whole remote wearItems node
        // with the local dictionary.
        if (email != null && email.Length > 0) {
            string key = sanitizeKey(email);
            Firebase itemsRef = firebase.Child("users/" + key + "/wearItems", false);
            itemsRef.SetValue(SerializableSingleton<ShopState>.instance.WearItems);
        }
    }
    
    string sanitizeKey(string key) {
        return WWW.EscapeURL (key
            .Replace(".", "<!")
            .Replace("/", ">!")
            .Replace("$", "<<!")
            .Replace("#", ">>!")
            .Replace("[", "><!")
            .Replace("]", "<>!")
            .ToLower());
    }
    
    /// <summary>
    /// Returns 64 lowercase hex characters. PadLeft turns byte 0x0A into "0a".
    /// </summary>
    public static string Hash(string strToHash) {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToHash);

        SHA256Managed sha256 = new SHA256Managed();
        byte[] hash = sha256.ComputeHash(bytes);
        string hashString =string.Empty;
        
        for (int x = 0; x < hash.Length; x++)
        {
            hashString += System.Convert.ToString(hash[x], 16).PadLeft(2, '0');
        }

        return hashString;
    }
}
