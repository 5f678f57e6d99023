using UnityEngine;

/// <summary>
/// One row of the heart shop: the crystals it costs and the hearts it buys.
/// </summary>
[System.Serializable]
public class HeartPriceData
{
	public int		NeedCash;			//필요 크리스탈
	public int		PurchaseHeart;		//구매 하트
	public int		GiftPoint;			//보너스 포인트
}
