namespace GKServer
{
    /// <summary>
    /// Reply to 13204, the peddler's goods in the city; CityProxy takes it whole.
    /// </summary>
    public class PeddlerItemsServerVO
    {
    }
}
