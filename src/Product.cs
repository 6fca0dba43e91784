/// <summary>
/// Plain data record for one store item, holding its SKU, price details, type and the ownership
/// flag ishas.
/// </summary>
public class Product
{
    public string skuid;
    public string price;
    public ProductType productType;
    public string productName;
    public string isoCurrencyCode;
    public float localizedPrice;
    public bool ishas = false;
}
