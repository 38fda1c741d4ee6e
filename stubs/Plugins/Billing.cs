// A plain stand-in for the app store: a purchase is answered unpaid unless a test sets AnswersPaid.
using System;
using UnityEngine;

public static class Billing
{
	public static bool AnswersPaid;

	public static void Purchase(string productId, Action<bool> done)
	{
		Debug.Log("Billing.Purchase " + productId + " paid " + AnswersPaid);
		done(AnswersPaid);
	}
}
