namespace Polymer {
    /// <summary>
    /// 常量
    /// </summary>
    public class UPConstant {
        /// <summary>
        /// Unkown is pinned to 0 and the rest count up from it: Accepted 1, Defined 2, Failed 3.
        /// </summary>
        public enum UPAccessPrivacyInfoStatusEnum {
            UPAccessPrivacyInfoStatusUnkown = 0,
			UPAccessPrivacyInfoStatusAccepted, //用户同意  
		    UPAccessPrivacyInfoStatusDefined, //自定义模式  
		    UPAccessPrivacyInfoStatusFailed, //访问隐私信息失败 
        }
		/// <summary>
		/// 非中国大陆区域
		/// </summary>
		public const int SDKZONE_FOREIGN = 0;

		/// <summary>
		/// 中国大陆区域
		/// </summary>
		public const int SDKZONE_CHINA = 1;

		/// <summary>
		/// 根据地区自动配置
		/// </summary>
		public const int SDKZONE_AUTO = 2;
	}

}
