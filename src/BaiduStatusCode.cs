/// <summary>
/// Integer result codes from the SDK: 0 means success, 1002 to 1009 are general failures, 2001
/// concerns login, 3001 and 5001 to 5002 concern payment, and 4001 concerns charging. The callback
/// handlers compare codes only against GLOBAL_CODE_OK.
/// </summary>
public class BaiduStatusCode
{
  /**
   * 全局执行成功
   */
  public const int GLOBAL_CODE_OK = 0;

  /**
   * 用户未登录
   */
  public const int GLOBAL_CODE_NOT_LOGIN = 1002;

  /**
   * 网络错误
   */
  public const int GLOBAL_CODE_NET_ERROR = 1003;

  /**
   * 系统错误
   */
  public const int GLOBAL_CODE_SYSTEM_ERROR = 1004;

  /**
   * token 已经失效
   */
  public const int GLOBAL_CODE_TOKEN_TIMEOUT = 1005;

  /**
   * 请求参数错误
   */
  public const int GLOBAL_CODE_REQUEST_ERROR = 1006;

  /**
   * 未知错误
   */
  public const int GLOBAL_CODE_SYSTEM_UNKNOW = 1007;

  /**
   * 用户取消操作
   */
  public const int GLOBAL_CODE_USER_CANCEL = 1008;

  /**
   * 无法解析为JSON数据
   */
  public const int GLOBAL_CODE_NOT_JSON = 1009;

  /**
   * 已经登录
   */
  public const int LOGIN_CODE_ALREADY_LOGIN = 2001;

  /**
   * 支付时余额不足
   */
  public const int PAYMENT_CODE_USER_BALANCE_NOT_ENOUGH = 3001;

  /**
   * 用户充值失败
   */
  public const int CHARGE_CODE_FAILURE = 4001;

  /**话费币余额不足	*/
  public const int PAYMENT_CODE_NDOU_NOT_ENOUGH = 5001;

  /**extData重复*/
  public const int PAYMENT_CODE_NDOU_ORDER_REPEAT = 5002;
}
