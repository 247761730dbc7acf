using System;

/// <summary>
/// What the buy-item window is opened with: the item, its price, how many the player's coins buy
/// (total), and what to run with the item and count bought.
/// </summary>
public class BuyItemVO
{
    public int itemId;
    public int use;
    public int price;
    public int total;
    public int totalCoin;
    public string icoSign;
    public Action<int, int> BuyItemHandler;
}
