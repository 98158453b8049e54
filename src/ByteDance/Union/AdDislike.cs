/*
 * Wraps a Java-side ad object and forwards each dislike operation to it by Java method name
 * through AndroidJavaObject.Call. The listener is first wrapped in a DislikeInteractionCallback so
 * the Java side receives a callback object rather than the C# interface.
 */
namespace ByteDance.Union
{
    using UnityEngine;

    /// <summary>
    /// 负反馈按钮，用于个性化广告展示
    /// </summary>
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        /// <summary>
        /// Only code in this assembly can create it; the given Java object is kept for every later
        /// call.
        /// </summary>
        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }
        /// <summary>
        /// 显示一个默认的对话框，提供用户点击负反馈样式的样式，有很多点
        /// 该方法应该在SetDislikeInteractionCallback方法调用成功，且setDislikeCallback接口执行成功后调用
        /// </summary>
        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// <para>展示一个dialog，用户选择关闭原因</para>
        /// <para>如果不调用这个方法，用户无法选择关闭原因</para>
        /// </summary>
        /// <param name="listener">负反馈操作的回调接口</param>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            DislikeInteractionCallback callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
