using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A single instance lives across scenes. It holds unlock flags, cash and settings, and mirrors
/// them to DataFile.dat under persistentDataPath as JSON.
/// </summary>
public class data_utility : MonoBehaviour {
		public static data_utility instance;

		[HideInInspector]
		public int redCar = 1;
		[HideInInspector]
		public int yellowCar;
		[HideInInspector]
		public int greenCar;
		[HideInInspector]
		public int blueCar;
		[HideInInspector]
		public int goldenCar;

		[HideInInspector]
		public int total_cash;

		/// <summary>
		/// Each level flag is 1 for unlocked and 0 for locked. Only level1 starts unlocked.
		/// </summary>
		[HideInInspector]
		public int level1 = 1, level2, level3, level4, level5, level6, level7, level8, level9, level10, level11, level12;

		[HideInInspector]
		public int sound;

		[HideInInspector]
		public int music = 1;

		[HideInInspector]
		public int quality_value = 1;

		static Dictionary<string,int> fl;


		void Awake()
		{
		// The first copy is kept. Later copies from reloaded scenes are destroyed.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
		// Defaults are set before loading, so a missing or unreadable file leaves only level1
		// unlocked with sound and music on.
		level2 = level3=level4=level5=level6=level7=level8=level9=level10=level11=level12= 0;
		sound =music=1;
		load_file ();
        // Writing back at once means the save file exists after the first run.
        save_data();
		}

	/// <summary>
	/// This unlocks the level after the given one and points Game_Manager.next_level at it.
	/// "Level12" or any unknown name changes nothing, but the data is still saved.
	/// </summary>
	public void Unlock_Nextlevel(string level_name){
		switch (level_name) {
		case "Level1":
				level2 = 1;
				Game_Manager.next_level="Level2";
			break;
		case "Level2":
				level3 = 1;
				Game_Manager.next_level="Level3";
			break;
			case "Level3":
				level4 = 1;
				Game_Manager.next_level="Level4";
			break;
			case "Level4":
				level5 = 1;
				Game_Manager.next_level="Level5";
			break;
			case "Level5":
				level6 = 1;
				Game_Manager.next_level="Level6";
			break;
		case "Level6":
				level7 = 1;
				Game_Manager.next_level="Level7";
			break;
			case "Level7":
				level8 = 1;
				Game_Manager.next_level="Level8";
			break;
			case "Level8":
				level9 = 1;
				Game_Manager.next_level="Level9";
			break;
			case "Level9":
				level10 = 1;
				Game_Manager.next_level="Level10";
			break;
			case "Level10":
				level11 = 1;
				Game_Manager.next_level="Level11";
			break;
			case "Level11":
				level12 = 1;
				Game_Manager.next_level="Level12";
				break;
		}
		instance.save_data ();

	}

   public void save_data()
    {

			playerData data = new playerData();  // here the playerdata class object data is created and assigned the values in the next

			data.rC_U = redCar;
			data.yC_U = yellowCar;
			data.gC_U = greenCar;
			data.bC_U = blueCar;
			data.goC_U = goldenCar;
			data.t_C = total_cash;
			data.l1 = level1;
			data.l2 = level2;
			data.l3 = level3;
			data.l4 = level4;
			data.l5 = level5;
			data.l6 = level6;
			data.l7 = level7;
			data.l8 = level8;
			data.l9 = level9;
			data.l10 = level10;
			data.l11 = level11;
			data.l12 = level12;
			data.sou = sound;
			data.mus = music;
			data.qs = quality_value;				
			// data holds the object of PlayerData now

			File.WriteAllText (Application.persistentDataPath + "/DataFile.dat", JsonUtility.ToJson (data));   // the data object is written to the save file as JSON
    }

	public void load_file()
	{
			if (File.Exists (Application.persistentDataPath + "/DataFile.dat")) {
					// if we find the save file this method works 

					string json = File.ReadAllText (Application.persistentDataPath + "/DataFile.dat");
					// it reads the existing file in the approperiate path

					playerData data = null;
					// Malformed JSON throws ArgumentException. It is caught, so data stays null
					// and the values already in memory are kept.
					try {
						data = JsonUtility.FromJson<playerData> (json);                // the saved text is turned back into a playerdata object
					} catch (System.ArgumentException) {
					}
					if (data == null) {
						Debug.Log ("file not readable");
						return;
					}

					redCar = data.rC_U;
					yellowCar = data.yC_U;
					greenCar = data.gC_U;
					blueCar = data.bC_U;
					goldenCar = data.goC_U;
					total_cash = data.t_C;
					level1 = data.l1;
					level2 = data.l2;
					level3 = data.l3;
					level4 = data.l4;
					level5 = data.l5;
					level6 = data.l6;
					level7 = data.l7;
					level8 = data.l8;
					level9 = data.l9;
					level10 = data.l10;
					level11 = data.l11;
					level12 = data.l12;
					sound = data.sou;
					music = data.mus;
					quality_value = data.qs;



			// using class objects it retrives the values accordingly  hene it gets the values into these variables

				} else {
					
					// if we dont find the file we come to this else part ie.. we print as file not found
				
					Debug.Log ("file not found");
				}

	}
	
}
