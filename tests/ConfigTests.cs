/*
 * Checks that Config returns the caller's default for unset names. It also checks that SetValue
 * writes values that a fresh Config, ConfigurationManager.AppSettings and the executable's saved
 * config file all see.
 */
using System.Configuration;
using System.IO;
using ConfigHandler;
using Xunit;

namespace Tests
{
    // Every test that saves the config file or /etc/hosts joins this collection, so none of them
    // runs alongside another test.
    [CollectionDefinition("config file", DisableParallelization = true)]
    public class ConfigFile { }

    [Collection("config file")]
    public class ConfigTests
    {
        [Fact]
        public void GetValue_GivesDefault_ForNameNotSet()
        {
            Config config = new Config();
            // The default's type picks the overload and the result type: bool, int and string
            // here.
            Assert.True(config.GetValue("not.set", true));
            Assert.Equal(7, config.GetValue("not.set", 7));
            Assert.Equal("def", config.GetValue("not.set", "def"));
        }

        [Fact]
        public void SetValue_IsReadBack_ByConfig_AppSettings_AndFile()
        {
            Config config = new Config();
            config.SetValue("number", 1);
            // AppSettings must show the value straight after SetValue, without restarting the
            // process.
            Assert.Equal("1", ConfigurationManager.AppSettings["number"]);
            // Writing an existing key replaces its value, so the later checks expect "42" and not
            // "1".
            config.SetValue("number", 42);
            config.SetValue("text", "hello");
            config.SetValue("flag", true);

            // A second instance reads the values back, so they cannot live only in the first
            // instance.
            Config reread = new Config();
            Assert.Equal(42, reread.GetValue("number", 0));
            Assert.Equal("hello", reread.GetValue("text", ""));
            Assert.True(reread.GetValue("flag", false));
            Assert.Equal("42", ConfigurationManager.AppSettings["number"]);
            // FilePath is the executable's config file, where the stored pair appears as an add
            // element's attributes.
            string file = File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
            Assert.Contains("key=\"text\" value=\"hello\"", file);
        }
    }
}
