// Working replacement of the promo-code server: its codes, "CODE PRODUCT_ID" a line, come from
// promocodes.txt beside the program, and each is redeemed once while the program runs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PromoCodeServer : MonoBehaviour
{
	public static PromoCodeServer instance;
	public event Action<string> OnCodeRedeemSuccess;
	readonly Dictionary<string, string> codes = new Dictionary<string, string>();

	void Awake()
	{
		instance = this;
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "promocodes.txt")))
		{
			string[] parts = line.Split(' ');
			codes[parts[0]] = parts[1];
		}
	}

	public void RedeemPromoCode(string code)
	{
		if (codes.Remove(code, out string productID))
		{
			OnCodeRedeemSuccess?.Invoke(productID);
		}
		else
		{
			Debug.Log("Promo code " + code + " is unknown or used");
		}
	}
}
