using SELSAVIO.MVC;

/// <summary>
/// The gift offered for rating the game; null while the server offers none.
/// </summary>
public class EvaGiftProxy : Proxy
{
    public new const string NAME = "EvaGiftProxy";

    public object giftVO;

    public EvaGiftProxy() : base(NAME, null)
    {
    }

    public static EvaGiftProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as EvaGiftProxy; }
    }
}
