/// <summary>
/// Integer codes for message categories, with -1 meaning none.
/// </summary>
public  class MessageCategory
{
	public const int NONE = -1;
	public const int NEWS = 0;
	public const int REPORTS = 1;
	public const int PRIVATE = 2;
	public const int ALLIANCE_TOALL = 7;
}
