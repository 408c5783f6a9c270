/*
 * Declares the native functions this Unity game calls for platform features: web views for
 * external pages, local notifications, a review prompt, Sina Weibo setup, AdMob banners, a region
 * check and in-app billing. The "__Internal" library name makes P/Invoke bind to functions
 * statically linked into the player executable, as Unity native plugins on iOS are.
 * zgBillingPurchase returns nothing, so a purchase's progress and outcome can only be read back
 * through the int-returning zgBillingGetState and zgBillingGetResult, which can be cast to the two
 * enums below.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Holds only static extern declarations and nested enums, so callers use it through the type name.
/// </summary>
public class FennoDor : MonoBehaviour
{
	/*境外平台接口*/
	
	[DllImport("__Internal", EntryPoint="U3D_ShowFennodorWebView_MoreGame")]  
	public static extern bool U3D_ShowFennodorWebView_MoreGame();
	
	[DllImport("__Internal", EntryPoint="U3D_ShowFennodorWebView_FaceBook")]  
	public static extern bool U3D_ShowFennodorWebView_FaceBook();
	
	[DllImport("__Internal", EntryPoint="U3D_ShowFennodorWebView_Twitter")]  
	public static extern bool U3D_ShowFennodorWebView_Twitter();
	
	[DllImport("__Internal", EntryPoint="U3D_ShowFennodorWebView_SinaWeibo")]  
	public static extern bool U3D_ShowFennodorWebView_SinaWeibo();
	

	
	/*推送通知*/
	[DllImport("__Internal", EntryPoint="U3D_AddNotification")]
	public static extern void U3D_AddNotification(int sec);
	
	/*在新浪微博上分享游戏 */
	[DllImport("__Internal", EntryPoint="U3D_InitSinaWeiBo")]
	public static extern void U3D_InitSinaWeiBo();

	/*显示评论窗口 */
	[DllImport("__Internal", EntryPoint="U3D_ShowReviewMe")]
	public static extern void U3D_ShowReviewMe();

	/* 支付接口 */
	public enum BillingState
	{
		/// <summary>
		/// Explicit values 0 to 3 give each state a fixed number that an int from zgBillingGetState
		/// can be cast to.
		/// </summary>
		ZG_BILLING_STATE_NOT_READY = 0,
		ZG_BILLING_STATE_READY     = 1,
		ZG_BILLING_STATE_WORKING   = 2,
		ZG_BILLING_STATE_FINISHED  = 3,
	};
	
	public enum BillingResult
	{
		/// <summary>
		/// Only NULL is explicit; the rest count up in declaration order, so SUCCEED is 1 and
		/// ERROR_UNKNOWN is 6, and reordering these lines changes which int maps to which result.
		/// </summary>
		ZG_BILLING_RESULT_NULL = 0,
		ZG_BILLING_RESULT_SUCCEED,       /*成功			*/
		ZG_BILLING_RESULT_CANCELLED,     /*取消			*/
		ZG_BILLING_RESULT_INVALID_ITEM,  /*无效计费点	*/
		ZG_BILLING_RESULT_CLIENT_NOT_ALLOWED,  /*客户端计费不允许*/
		ZG_BILLING_RESULT_DEVICE_NOT_ALLOWED,  /*终端计费不允许	*/
		ZG_BILLING_RESULT_ERROR_UNKNOWN,       /*未知错误		*/
	};
	
	[DllImport("__Internal", EntryPoint="zgBillingInit")]
	public static extern void	zgBillingInit();

	[DllImport("__Internal", EntryPoint="zgBillingGetState")]
	public static extern int	zgBillingGetState();

	[DllImport("__Internal", EntryPoint="zgBillingResetState")]
	public static extern void	zgBillingResetState();

	[DllImport("__Internal", EntryPoint="zgBillingGetResult")]
	public static extern int	zgBillingGetResult();

	/// <summary>
	/// The item id is passed as a string, and no status comes back from this call, so it is to be
	/// followed by reads of the billing state and result.
	/// </summary>
	[DllImport("__Internal", EntryPoint="zgBillingPurchase")]
	public static extern void	zgBillingPurchase(string itemId);

	/* 显示admob广告 */
	[DllImport("__Internal", EntryPoint="U3D_ShowADMob")]
	public static extern void	U3D_ShowADMob();
	
	[DllImport("__Internal", EntryPoint="U3D_RemoveADMob")]
	public static extern int	U3D_RemoveADMob();
	
	/* 判断区 是否国区 */
	[DllImport("__Internal", EntryPoint="fennodor_if_chinese")]
	public static extern int	fennodor_if_chinese();

}
