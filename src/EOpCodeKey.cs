/// <summary>请求操作码对应的参数key EOpCodeKey.</summary>
public enum EOpCodeKey : byte
{
	/// <summary>
	/// Kept at 200, well apart from the opcode values.
	/// </summary>
	Data = 200,
}
