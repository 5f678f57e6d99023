using UnityEngine;

/// <summary>
/// One row of the gold shop: the crystals it costs and the gold it buys.
/// </summary>
[System.Serializable]
public class GoldPriceData
{
	public int		NeedCash;			//필요 크리스탈
	public int		PurchaseGold;		//구매 골드
	public int		GiftPoint;			//보너스 포인트
}
