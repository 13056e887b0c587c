/// <summary>
/// String values of callbackType matched by the switch in OnGameSdkCallback; each must equal the
/// value the native side sends exactly, case included.
/// </summary>
public class BaiduConstants
{
  /**回调类型	*/
  public const string CALLBACKTYPE_InitSDK = "InitSDK";
  public const string CALLBACKTYPE_Login="Login";//登录
  public const string CALLBACKTYPE_SwitchAccount="SwitchAccount";//切换账号
  public const string CALLBACKTYPE_Pay="Pay";//支付
  public const string CALLBACKTYPE_ExitSDK="ExitSDK";//退出SDK 
  public const string CALLBACKTYPE_VIDEOSUCCESS = "VideoSuccess";
}
