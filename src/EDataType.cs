/// <summary>角色数值类型，用于获取、存储数据。</summary>
public enum EDataType
{
	/// <summary>
	/// Numbering starts at 1, so 0 is not a valid data type.
	/// </summary>
	Nitrogene				= 1,	//氮气液
	Score					= 2,	//成绩
	Point					= 3,	//点数
	Time					= 4,	//乐图时间
	LevelNitrogenAcceleration	= 5,	//氮气加速度等级
	LevelEnginePower		= 6,	//引擎动力等级
	LevelTireGrip			= 7,	//轮胎抓地力等级
	LevelSuspensionSpring	= 8,	//悬挂弹簧等级
	LevelMaximumSpeed		= 9,	//最高速度等级
}
