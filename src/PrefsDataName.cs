//================================
//	PlayerPrefs 保存キー名
//================================
public static class PrefsDataName
{
	/// <summary>
	/// Stored result value of each type, A to F: result n uses index n-1.
	/// </summary>
	public static readonly string[] _int_ResultValue = {
		"int_ResultValue_A",
		"int_ResultValue_B",
		"int_ResultValue_C",
		"int_ResultValue_D",
		"int_ResultValue_E",
		"int_ResultValue_F",
	};
}
