namespace Arrow
{
	/// <summary>
	/// One ad event record: which ad, where it was placed, what happened to it, and any error.
	/// </summary>
	public class AdMessage
	{
		/// <summary>
		/// 广告摆放位置 Banner中使用
		/// </summary>
		public string adPlacement;
		/// <summary>
		/// 广告ID
		/// </summary>
		public string id;
		/// <summary>
		/// 广告动作
		/// loaded:加载
		/// finish:播放完成
		/// click:点击
		/// </summary>
		public AdAction action;
		/// <summary>
		/// 广告类型
		/// </summary>
		public AdType type;
		/// <summary>
		/// 广告错误code
		/// </summary>
		public int errorCode;
		/// <summary>
		/// 广告错误信息
		/// </summary>
		public string errorMessage;
		/// <summary>
		/// Maps the raw integer ad type through AdTypeUtil.GetAdType; errorCode 0 and an empty
		/// errorMessage are the defaults when the event carries no error.
		/// </summary>
		public AdMessage(AdAction action, int adType, string placement, string id, int errorCode = 0, string errorMessage = "") 
		{
			this.action = action;
			this.type = AdTypeUtil.GetAdType(adType);
			this.errorCode = errorCode;
			this.id = id;
			this.adPlacement = placement;
			this.errorMessage = errorMessage;
		}
	}
} 
