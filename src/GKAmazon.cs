/// <summary>
/// Sign-in and sign-out calls whose bodies are empty, so neither does anything.
/// </summary>
public class GKAmazon {

	public static void SignIn(){
	}

    public static void SignOut()
    {
    }
}
