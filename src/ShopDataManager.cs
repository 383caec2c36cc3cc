/*
 * Keeps a table of product prices in dollars: Init registers five products at the default price,
 * AddNewProductPrice inserts or overwrites an entry, and LocalizeMoney turns a dollar price into
 * the amount shown for the system language.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDataManager : TSingleton<ShopDataManager>
{
	private const float fDefaultMoney = 0.99f;
	private const float fDefaultMoneyRMB = 6.0f;
	private const string strPurchasedGoodsFile = "PurchasedGoods.xml";
	
	List<string> arrPurchasedGoods						= new List<string>();
	Dictionary<string, float> dicProductsPrices			= new Dictionary<string,float>();
	
	public void Init()
	{
		AddNewProductPrice("com.garvobex.molekart.HairHead", fDefaultMoney);
		AddNewProductPrice("com.garvobex.molekart.RK", fDefaultMoney);
		AddNewProductPrice("com.garvobex.molekart.sky", fDefaultMoney);
		AddNewProductPrice("com.garvobex.molekart.ice", fDefaultMoney);
		AddNewProductPrice("com.garvobex.molekart.garden", fDefaultMoney);
	}
	
	public void AddNewProductPrice(string product_id, float fV)
	{		
		if (dicProductsPrices.ContainsKey(product_id))
		{
			dicProductsPrices[product_id] = fV;
		}
		else
		{
			dicProductsPrices.Add(product_id, fV);
		}
	}
	
	public int GetTotalItemsNumber()
	{
		return dicProductsPrices.Count;
	}
	
	public void FetchNewPriceFromItunes()
	{
	}
	
	/// <summary>
	/// For "zh-Hans" or an empty language, the default price becomes 6.0 and any other price is
	/// multiplied by 6.5 and cut to a whole number, so 1.99 gives 12; for all other languages the
	/// dollar amount is returned unchanged.
	/// </summary>
	private float LocalizeMoney(float fDollars)
	{
		string strSystemLangeuage = AppMain.Instance.GetCurrentSystemLanguage();
		if (strSystemLangeuage.Equals("zh-Hans") || strSystemLangeuage.Equals(string.Empty))
		{
			if (fDollars == fDefaultMoney)
			{
				return fDefaultMoneyRMB;
			}
			return ((int)(fDollars * 6.5));
		}
		
		return fDollars;
	}
	
		
	public string GetLocalizedPriceString(string strProductName)
	{
		return string.Empty;
	}
	
	List<string> QueryPurchasedGoods()
	{
		return arrPurchasedGoods;	
	}
	
}
