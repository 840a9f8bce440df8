/*
 * Reads and writes typed settings in the appSettings section of the running executable's config
 * file. Reads return the given default when a key is absent, and every write stores a string,
 * saves the file and refreshes the section.
 */
using System;
using System.Configuration;

namespace ConfigHandler
{
    public class Config
    {
        /// <summary>
        /// Opened once per instance, so all getters and setters share this copy.
        /// </summary>
        private System.Configuration.Configuration _config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        public bool GetValue(string name, bool def)
        {
            if (_config.AppSettings.Settings[name] == null)
                return def;
            else
                return (_config.AppSettings.Settings[name].Value.ToLower() == "true");
        }

        public int GetValue(string name, int def)
        {
            if (_config.AppSettings.Settings[name] != null)
                return Convert.ToInt32(_config.AppSettings.Settings[name].Value);
            else
                return def;
        }

        public string GetValue(string name, string def)
        {
            if (_config.AppSettings.Settings[name] != null)
                return _config.AppSettings.Settings[name].Value;
            else
                return def;
        }

        public void SetValue(string name, Boolean val)
        {
            SetValue(name, val.ToString());
        }

        public void SetValue(string name, int val)
        {
            SetValue(name, val.ToString());
        }

        public void SetValue(string name, string val)
        {
            if (_config.AppSettings.Settings[name] == null)
            {
                _config.AppSettings.Settings.Add(name, val);
                
            }
            else
            {
                _config.AppSettings.Settings[name].Value = val;
            }
            _config.Save(ConfigurationSaveMode.Modified);
            // Without this, ConfigurationManager.AppSettings keeps serving cached values.
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
