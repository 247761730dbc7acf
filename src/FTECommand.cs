using SELSAVIO.MVC;

/// <summary>
/// The first-time experience (the tutorial). A developer may skip it from DevLogin.
/// </summary>
public class FTECommand : SimpleCommand
{
	public static bool SkipFTE { get; set; }
}
