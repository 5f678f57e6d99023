using UnityEngine;

/// <summary>
/// The shop price lists on "PriceDataSettings". The shop pages show five rows of each list, and a
/// crystal gift stores its CashDataList row number plus 1.
/// </summary>
public class PriceTableScript : MonoBehaviour
{
	public CashPriceData[]	CashDataList = new CashPriceData[0];
	public GoldPriceData[]	GoldDataList = new GoldPriceData[0];
	public HeartPriceData[]	HeartDataList = new HeartPriceData[0];
}
