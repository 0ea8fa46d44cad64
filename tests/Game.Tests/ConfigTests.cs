/*
 * Checks how ConfigManager's settings are filled, once by a ConfigBehaviour component on its first
 * frame and once through SetConfig strings. Each test starts from the settings' first values
 * because the GameTest base puts them back.
 */
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests : GameTest
    {
        [Fact]
        public void ConfigBehaviourAppliesBuiltInTextThenSavedLanguage()
        {
            // The language is saved before the component exists; the English result after one
            // frame shows that the saved value overrides the built-in text.
            ResourcesManager.PlayerPrefsSetString("Language", "English");
            new GameObject("Config").AddComponent<ConfigBehaviour>();
            Frames(1);
            Assert.Equal(ConfigManager.ClientType.China, ConfigManager.type);
            Assert.Equal(ConfigManager.LanguageType.English, ConfigManager.language);
            Assert.Equal(1, ConfigManager.defaultShowHP);
            Assert.True(ConfigManager.loadServerList && ConfigManager.discount_shop && ConfigManager.fightPackage);
            Assert.Equal("http://updates.example/channel/android/", ConfigManager.urlServerList);
            Assert.Equal("com.example.game", ConfigManager.bundleIdentifier);
            Assert.False(ConfigManager.facebook);
        }

        [Fact]
        public void UnknownKeyAndBadLanguageChangeNothingElseAndFacebookFollowsTheGuide()
        {
            ConfigManager.language = ConfigManager.LanguageType.Thai;
            // Keys are split on both newlines and semicolons. The unknown key and the lowercase
            // "english" leave language at Thai, while serverId and type still take effect.
            ConfigManager.SetConfig("nosuchkey=5\nlanguage=english;serverId=3;type=Vietnam");
            Assert.Equal(ConfigManager.LanguageType.Thai, ConfigManager.language);
            Assert.Equal(3, ConfigManager.serverId);
            // facebook is read live: true for the Vietnam type while no guide runs, false once the
            // guide's currentId is 4.
            Assert.True(ConfigManager.facebook);
            GuideHelpManager.GetInstance().currentId = 4;
            Assert.False(ConfigManager.facebook);
        }
    }
}
