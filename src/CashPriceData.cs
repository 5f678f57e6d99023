using UnityEngine;

/// <summary>
/// One row of the crystal shop: crystals bought, their price in won, and the MP points given.
/// </summary>
[System.Serializable]
public class CashPriceData
{
	public int		PurchaseCash;		//구매 크리스탈
	public float	CashPrice;			//가격 (원)
	public int		GiftPoint;			//보너스 포인트
}
