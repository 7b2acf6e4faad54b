/*
 * Holds static entry points for leaderboards, achievements and purchases. ReportAchievement
 * branches on an achievement id, and for ids 6, 7, 8 and 11 also on a level from 1 to 3. Every
 * branch only breaks, so calls have no effect. purchaseProduct forwards a SKU to Prime31
 * GoogleIAB.
 */
using UnityEngine;

public static class Vilka
{
	public static void ReportScoresToLeaderboards()
	{
	}

	public static void ReportAchievement(int _id, int _level)
	{
		switch (_id)
		{
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				switch (_level)
				{
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
				}
				break;
			case 7:
				switch (_level)
				{
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
				}
				break;
			case 8:
				switch (_level)
				{
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
				}
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				switch (_level)
				{
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
				}
				break;
			case 12:
				break;
		}
	}

	public static void purchaseProduct(string sku)
	{
		// The purchase goes through the GoogleIAB session that StartVilka initializes.
		Prime31.GoogleIAB.purchaseProduct(sku);
	}

	public static void restoreCompletedTransactions() 
	{
	}
}
