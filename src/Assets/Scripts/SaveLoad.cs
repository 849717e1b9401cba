/*
 * Keeps a high score and currency in static fields and writes them to PlayerPrefs. The FIRST_TIME
 * key marks that a save has happened, and LoadData leaves the fields unchanged until that key
 * exists.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour {

	public static int highScore; 
	public static int currency;

	public static void SaveData()
	{
		if(!PlayerPrefs.HasKey("FIRST_TIME"))
		{
			PlayerPrefs.SetInt("FIRST_TIME", 0);
		}

		PlayerPrefs.SetInt("HIGH_SCORE", highScore);
		PlayerPrefs.SetInt("CURRENCY", currency);

		PlayerPrefs.Save();
	}

	public static void LoadData()
	{
		if(PlayerPrefs.HasKey("FIRST_TIME"))
		{
			highScore = PlayerPrefs.GetInt("HIGH_SCORE");
			currency = PlayerPrefs.GetInt("CURRENCY");
		}
	}
}
