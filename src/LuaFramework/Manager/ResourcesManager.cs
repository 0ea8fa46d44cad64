using System;
using UnityEngine;

namespace LuaFramework.Manager
{
    /// <summary>
    /// Paths of the game's files and the saved settings. The paths follow Application, which a host
    /// may point elsewhere; they end with '/' because file names are appended directly.
    /// </summary>
    public class ResourcesManager : View
    {
        public static string persistentDataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }

        public static string bundleDataPath
        {
            get { return persistentDataPath + "bundle/"; }
        }

        public static string streamingAssetsWWWPath
        {
            get { return "file://" + Application.streamingAssetsPath + "/"; }
        }

        public static string PlayerPrefsGetString(string key, string defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
        }

        public static void PlayerPrefsSetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Nothing is loaded ahead, so the resources are ready at once.
        /// </summary>
        public void initialize(Action func)
        {
            if (func != null)
            {
                func();
            }
        }

        /// <summary>
        /// Atlas art is not shipped: a blank atlas with the name.
        /// </summary>
        public UIAtlas LoadAtlas(string atlasName)
        {
            UIAtlas atlas = new UIAtlas();
            atlas.name = atlasName;
            return atlas;
        }
    }
}
