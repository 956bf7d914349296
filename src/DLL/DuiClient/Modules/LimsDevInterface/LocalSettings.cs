/*
 * Loads and saves a settings object as XML in a file named relative to the current working
 * directory. Load falls back to defaults when that file is absent, and Save overwrites it.
 */
using System.IO;
using System.Xml.Serialization;

namespace NE.Common.LocalConfig
{
    /// <summary>
    /// 本地设置，以XML保存在工作目录下的文件中
    /// </summary>
    public class LocalSettings
    {
        /// <summary>
        /// Public and not readonly, so any code can point both Load and Save at another file.
        /// </summary>
        public static string LOCALSETTINGS_FILENAME = "LocalSettings.xml";

        /// <summary>
        /// 读取设置，文件不存在时取默认值
        /// </summary>
        public static T Load<T>() where T : LocalSettings, new()
        {
            if (!File.Exists(LOCALSETTINGS_FILENAME))
            {
                // With no file, properties keep their defaults; for example, BaseIsAllowMutApp is
                // false.
                return new T();
            }
            using (FileStream fs = File.OpenRead(LOCALSETTINGS_FILENAME))
            {
                // Malformed XML makes Deserialize throw, and Load does not catch it.
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        public void Save()
        {
            using (FileStream fs = File.Create(LOCALSETTINGS_FILENAME))
            {
                // GetType() rather than LocalSettings, so subclass properties such as
                // BaseIsAllowMutApp are written too.
                new XmlSerializer(GetType()).Serialize(fs, this);
            }
        }
    }
}
