/// <summary>
/// Four language groups: normal, china, japan and korean.
/// </summary>
public enum LangType
{
	normal,
	china,
	japan,
	korean
}
