/*
 * Runs the vehicle store screen: the player steps through all_vehicles by index, sees each car's
 * ownership, price and fixed stat values, buys cars with saved cash, earns cash through a rewarded
 * video and starts a level through the menu scene. The selected index lives in the static
 * current_vehicle_no, which Awake resets and which check_Available_Car, purchase_car and
 * switch_vehicle read. Ownership flags and cash live in data_utility.instance, and each change
 * saves them and then reloads them before the cash label is refreshed. Escape closes any open
 * dialog before it leaves the store.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Store_Manager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this store's Start has run.
	/// </summary>
	public static Store_Manager st_manager;

	public GameObject[] all_vehicles;
	public GameObject current_vehicle;
	public GameObject next;
	public GameObject previous;
	public GameObject buy;
	public GameObject start;
	public GameObject rewarded_dialogue;
	public GameObject notEnough_cashPanel;
	public GameObject loading_panel;

	public Text total_cash;
	public Text vehicle_price;

	/// <summary>
	/// Index into all_vehicles; it is static, so every store instance shares it, and each Awake
	/// resets it to 0.
	/// </summary>
	public static int current_vehicle_no;

	public SmoothCamera2D sc2D;

	private int total_vehicles;
	private int current_Cash;

	public Slider speed_slider,brake_slider,engine_torque;

	/// <summary>
	/// These default to 1, and the inspector values are what purchase_car compares against cash and
	/// what the price label shows.
	/// </summary>
	public int yellowCar_price=1,greenCar_price=1,blueCar_price=1,goldenCar_price=1;

	public static bool showAdmobOnce=true;

	/// <summary>
	/// If this is still null at load time, start_loading falls back to "Level1".
	/// </summary>
	public static string selected_level;

	public Text loading_text_1,loading_text_2;
	private Text loading_text;

	void Awake () {

		current_vehicle_no = 0;

		// Cached once; the navigation buttons compare the index against this count.
		total_vehicles = all_vehicles.Length;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {
		
		st_manager = this;


		// Only the first vehicle is activated here; later selections move the camera instead of
		// toggling vehicles.
		current_vehicle = all_vehicles [current_vehicle_no];

		current_vehicle.SetActive (true);

		check_Available_Car ();

		Invoke ("show_cash",0.2f);

		loading_text=loading_text_1;

		AdsManager.Instance.showBanner_Medium();

		AdsManager.Instance.LogEvent ("Store_menu");
	}

	void Update () {
	
		escape_to_exit ();

	}

	// BACK BUTTON
	public void back () {

		AdsManager.Instance.hideBanner_Medium ();
		Application.LoadLevel ("Menu");

		PlaySound.instance.PlayButtonSound ();
	}


	// Next Vehicle Button Fucntion
	public void next_button () {

		// With five vehicles, moving from index 3 to 4 gives 4 >= 4, so the next button hides at
		// the last car.
		current_vehicle_no++;

		if (current_vehicle_no >= total_vehicles - 1) {
			button_status (next, false);
		}

		button_status (previous, true);

		switch_vehicle ();

		PlaySound.instance.PlayButtonSound ();
	}


	// Previous Button Function
	public void previous_button () {

		// Reaching index 0 hides the previous button, and the next button is always shown again.
		current_vehicle_no--;

		if (current_vehicle_no <= 0) {
			button_status (previous, false);
		}

		button_status (next, true);

		switch_vehicle ();

		PlaySound.instance.PlayButtonSound ();
	}

	void switch_vehicle () {

		// Refreshes the buttons, price and stats for the new index, then points the camera at that
		// vehicle's transform.
		check_Available_Car ();

		sc2D.target = all_vehicles [current_vehicle_no].transform;

	}


	// Start Game Button Function
	public void Start_level () {

		AdsManager.Instance.hideBanner_Medium();

		if (loading_panel) {
			loading_panel.SetActive (true);
		}

		// The loading panel stays visible for three seconds before the menu scene loads.
		Invoke ("start_loading", 3f);

		PlaySound.instance.PlayButtonSound ();
	}

	void show_admob_int () {
		AdsManager.Instance.ShowInterstitial ();
	}

	void start_loading () {

		// Falls back to "Level1" when no level was chosen, then asks the menu to open on level
		// selection.
		if (selected_level == null) {
			selected_level = "Level1";
		}

		Menu_Manager.isLevelSelection = true;

		Application.LoadLevel ("Menu");

	}

	void check_Available_Car () {

		
		// Each case sets the buy and start buttons and the price label from the owned flag, then
		// sets fixed stat slider values; an index outside 0 to 4 changes nothing.
		switch (current_vehicle_no) {
		// redCar
		case 0:

			if (data_utility.instance.redCar == 1) {

				button_status (buy, false);
				button_status (start, true);

				if (vehicle_price) {
					vehicle_price.text = string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (false);
				}


			} 

			statistics_val (speed_slider, 0.4f);
			statistics_val (brake_slider, 0.35f);
			statistics_val (engine_torque, 0.5f);

			break;
		
		// YellowCar
		case 1:

			if (data_utility.instance.yellowCar == 1) {

				button_status (buy, false);
				button_status (start, true);

				if (vehicle_price) {
					vehicle_price.text =string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (false);;
				}

			} else {

				button_status (buy, true);
				button_status (start, false);

				if (vehicle_price) {
					vehicle_price.text = yellowCar_price+string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (true);;
				}

			}

			statistics_val (speed_slider, 0.5f);
			statistics_val (brake_slider, 0.4f);
			statistics_val (engine_torque, 0.6f);

			break;

		// greenCar
		case 2:
		
			if (data_utility.instance.greenCar == 1) {

				button_status (buy, false);
				button_status (start, true);
				if (vehicle_price) {
					vehicle_price.text = string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (false);
				}

			} else {

				button_status (buy, true);
				button_status (start, false);

				if (vehicle_price) {
					vehicle_price.text = greenCar_price+string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (true);
				}

			}

			statistics_val (speed_slider, 0.6f);
			statistics_val (brake_slider, 0.6f);
			statistics_val (engine_torque, 0.7f);

			break;

		// blueCar
		case 3:
			
			if (data_utility.instance.blueCar == 1) {

				button_status (buy, false);
				button_status (start, true);
				if (vehicle_price) {
					vehicle_price.text = string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (false);
				}

			} else {

				button_status (buy, true);
				button_status (start, false);

				if (vehicle_price) {
					vehicle_price.text = blueCar_price+string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (true);
				}
			}

			statistics_val (speed_slider, 0.7f);
			statistics_val (brake_slider, 0.7f);
			statistics_val (engine_torque, 0.8f);

			break;

		// goldenCar
		case 4:
			
			if (data_utility.instance.goldenCar == 1) {

				button_status (buy, false);
				button_status (start, true);

				if (vehicle_price) {
					vehicle_price.text = string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (false);
				}

			} else {

				button_status (buy, true);
				button_status (start, false);

				if (vehicle_price) {
					vehicle_price.text =goldenCar_price+string.Empty;
					vehicle_price.transform.parent.transform.gameObject.SetActive (true);
				}

			}

			statistics_val (speed_slider, 0.9f);
			statistics_val (brake_slider, 0.9f);
			statistics_val (engine_torque, 0.9f);

			break;
		}



	}

	void statistics_val (Slider sld, float val) {

		if (sld) {
			sld.value = val;
		}
	}

	/// <summary>
	/// Unlike the sliders, a missing button is logged as an error.
	/// </summary>
	void button_status (GameObject obj, bool status) {

		if (obj) {
			obj.SetActive (status);
		} else {
			Debug.LogError ("Button object Not Found!");
		}
	}

	public void purchase_car() {
		current_Cash=data_utility.instance.total_cash;

		// Only indexes 1 to 4 can be bought; index 0 has no case, so the call then only refreshes
		// the view and plays a sound.
		switch (current_vehicle_no) {
			// YellowCar
		case 1:
				// Example: 1500 cash against a price of 1000 passes and leaves 500, which is
				// written back as total_cash.
				if(current_Cash>=yellowCar_price)
				{
					current_Cash -= yellowCar_price;

					data_utility.instance.total_cash = current_Cash;

					data_utility.instance.yellowCar= 1;
					data_utility.instance.save_data();
					// Writes the new cash and flag, then rereads the stored data.
					data_utility.instance.load_file ();

					button_status (buy, false);
					button_status (start, true);

					show_cash();
				}
				else
				{
					// If cash is below the price, only the not-enough-cash panel opens and nothing
					// is saved.
					notEnough_cashPanel.SetActive (true);
				}
				break;


				// greenCar
			case 2:

				if(current_Cash>=greenCar_price)
				{
					current_Cash -= greenCar_price;

					data_utility.instance.total_cash = current_Cash;

					data_utility.instance.greenCar= 1;
					data_utility.instance.save_data();
					data_utility.instance.load_file ();

					button_status (buy, false);
					button_status (start, true);

					show_cash();
				}
				else
				{
					notEnough_cashPanel.SetActive (true);
				}

				
				break;
	
	
			// blueCar
		case 3:

				if(current_Cash>=blueCar_price)
				{
					current_Cash -= blueCar_price;

					data_utility.instance.total_cash = current_Cash;
					
					data_utility.instance.blueCar= 1;
					data_utility.instance.save_data();
					data_utility.instance.load_file ();
					
					button_status (buy, false);
					button_status (start, true);

					show_cash();
				}
				else
				{
					notEnough_cashPanel.SetActive (true);
				}
				break;
	
			// goldenCar
		case 4:

			if(current_Cash>=goldenCar_price)
			{
				current_Cash -= goldenCar_price;

				data_utility.instance.total_cash = current_Cash;

				data_utility.instance.goldenCar= 1;
				data_utility.instance.save_data();
				data_utility.instance.load_file ();
			
				button_status (buy, false);
				button_status (start, true);

				show_cash();
			}
			else
			{
				notEnough_cashPanel.SetActive (true);
			}
				break;
	
		}

		// Hides the price of a car just bought.
		check_Available_Car ();

		PlaySound.instance.PlayButtonSound ();
	}

	public void add_cash ()
	{
		rewarded_dialogue.SetActive (true);
		PlaySound.instance.PlayButtonSound ();
	}

	void show_cash () {

		if (total_cash) {
			total_cash.text = data_utility.instance.total_cash + string.Empty;
		} else {
			Debug.Log ("total_cash Not Found");
		}
	}

	public void close_rewarded_dialogue () {
		// Also stops the loading-text animation that watch_rewardedVideo_forcash started, because
		// that animation runs on this behaviour.
		StopAllCoroutines ();

		rewarded_dialogue.SetActive (false);

		PlaySound.instance.PlayButtonSound ();
	}

	public void watch_rewardedVideo_forcash () {
		// Clears any earlier animation and text before starting a new one, so only one animation
		// runs at a time.
		set_loading_text ();
		StartCoroutine ("loadingVideo_text");
		AdsManager.Instance.ShowUnityAd_Rewarded ();
	}

	public void grant_reward () {

		// Adds a fixed 1000 to cash, saves and rereads it, then closes the dialog, which also ends
		// the loading animation.
		data_utility.instance.total_cash += 1000;
		data_utility.instance.save_data ();
		data_utility.instance.load_file ();

		show_cash ();

		close_rewarded_dialogue ();
	}

	public void close_notEnough_cashPanel () {
		notEnough_cashPanel.SetActive (false);

		PlaySound.instance.PlayButtonSound ();

	}

	IEnumerator loadingVideo_text () {

		// Writes to whichever of the two labels is active in the hierarchy, falling back to the
		// second.
		if (loading_text_1.gameObject.activeInHierarchy) {
			loading_text = loading_text_1;
		} else {
			loading_text = loading_text_2;
		}

		// Counts frames 1 to 51: the dots cycle every three frames up to 34, frame 37 shows the
		// not-found message and frame 50 clears it, unless the reward closes the dialog first.
		for (float i = 0; i <= 50;) {

			i++;

			if (i == 1) {
				loading_text.text = "Loading";
			} else if (i == 4) {
				loading_text.text = "Loading.";
			} else if (i == 7) {
				loading_text.text = "Loading..";
			} else if (i == 10) {
				loading_text.text = "Loading...";
			} else if (i == 13) {
				loading_text.text = "Loading";
			} else if (i == 16) {
				loading_text.text = "Loading.";
			} else if (i == 19) {
				loading_text.text = "Loading..";
			} else if (i == 22) {
				loading_text.text = "Loading...";
			} else if (i == 25) {
				loading_text.text = "Loading";
			} else if (i == 28) {
				loading_text.text = "Loading.";
			} else if (i == 31) {
				loading_text.text = "Loading..";
			} else if (i == 34) {
				loading_text.text = "Loading...";
			} else if (i == 37) {
				loading_text.text = "Video Not Found!";
			} else if (i == 50) {
				loading_text.text = string.Empty;
			}

			yield return new WaitForSeconds (0f);
		}

		set_loading_text ();
	}

	/// <summary>
	/// Stops every coroutine on this behaviour and empties the current label; loading_text must
	/// already be set, which Start does.
	/// </summary>
	void set_loading_text () {

		StopAllCoroutines ();

		loading_text.text = string.Empty;

	}


	// Escape Button
	void escape_to_exit()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// While the loading panel is showing, Escape is ignored; otherwise it closes the
			// rewarded dialog first, then the cash panel, and leaves the store only when neither
			// is open.
			if (!loading_panel.activeInHierarchy) {

				if (rewarded_dialogue.activeInHierarchy) {
					close_rewarded_dialogue ();
				} else if (notEnough_cashPanel.activeSelf) {
					close_notEnough_cashPanel ();
				} else {
					back ();
				}
			}
		}
	}
}
