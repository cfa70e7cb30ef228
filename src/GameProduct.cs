/// <summary>
/// A store product as the shop shows it, as UnityServices.GetProduct reports it.
/// </summary>
public class GameProduct
{
    public string localizedPrice;

    public GameProduct(string _localizedPrice)
    {
        localizedPrice = _localizedPrice;
    }
}
