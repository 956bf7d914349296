/*
 * Interface-specific settings that add the multi-instance flag and read a fresh copy through the
 * base XML loader on every access.
 */
using NE.Common.LocalConfig;

namespace LimsDev.Base
{
    /// <summary>
    /// 接口程序的本地设置
    /// </summary>
    public class LimsDevLocalSettings : LocalSettings
    {
        /// <summary>
        /// 每次都从设置文件读取，不缓存
        /// </summary>
        public static LimsDevLocalSettings Current
        {
            // Separate reads yield separate objects, so a change to one is seen by the next read
            // only after Save.
            get { return Load<LimsDevLocalSettings>(); }
        }

        /// <summary>
        /// 是否允许启动多个接口实例
        /// </summary>
        public bool BaseIsAllowMutApp { get; set; }
    }
}
