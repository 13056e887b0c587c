/// <summary>消息窗口风格。</summary>
public enum EMessageStyle
{
	/// <summary>
	/// Values are sequential codes, not bit flags, so styles cannot be OR-combined.
	/// </summary>
	OK = 0,
	CANCLE = 1,
	OK_CANCEL = 2,
}
