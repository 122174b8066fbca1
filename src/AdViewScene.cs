/*
 * Each frame, the component polls PlayerPrefs flags that ask it to load a height-50 banner, load a
 * height-250 rectangle, or destroy the current ad, and it resets each flag after reading it. Only
 * one AdView is kept. Starting a new load disposes the old view and clears "bannertype", which the
 * load callback then sets to the kind that loaded. Position cycling and orientation changes
 * re-show the existing view through setAdViewPosition, which also records the new position.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using AudienceNetwork;

/***
 * This scene demonstrates how to instantiate, load and show an ad via the AdView class.
 */
public class AdViewScene : MonoBehaviour {
	/// <summary>
	/// The single ad view used by every method; it is set to null only after a destroy request.
	/// </summary>
	private AdView adView;
	private AdPosition currentAdViewPosition;
	private ScreenOrientation currentScreenOrientation;
    
    private void Awake()
    {
      
       // Clears the stored banner type at startup so a value left from an earlier run does not
       // report a banner as showing.
       PlayerPrefs.SetString("bannertype", "");
       PlayerPrefs.Save();
    }

    private void Update()
    {
       if (PlayerPrefs.GetInt("LoadfbBanner") == 1)
        {
            // The flag is reset and saved before loading, so the request runs once instead of on
            // every frame.
            PlayerPrefs.SetInt("LoadfbBanner", 0);
            PlayerPrefs.Save();

            LoadBanner();
        }
        if (PlayerPrefs.GetInt("LoadfbBannerMedium") == 1)
        {
            PlayerPrefs.SetInt("LoadfbBannerMedium", 0);
            PlayerPrefs.Save();


            LoadBannerMedium();

        }
        // A destroy request also clears the banner type, and it disposes the view only if one
        // exists.
        if (PlayerPrefs.GetInt("DestroyefbBanner") == 1)
        {
            PlayerPrefs.SetInt("DestroyefbBanner", 0);
            PlayerPrefs.SetString("bannertype", "");
            PlayerPrefs.Save();
            if (adView)
            {
                this.adView.Dispose();
                this.adView = null;
            }

            Debug.Log("AdViewTest was destroyed!");
        }

    }

	public void LoadBanner() {
		try {
			// The previous view is disposed but not nulled here, because the field is replaced
			// with a new view a few lines below.
			if (this.adView) {
				this.adView.Dispose();
				PlayerPrefs.SetString("bannertype", "");
				PlayerPrefs.Save();
			}
            
			// Create an ad view. Ensure you use the right placement id from the Audience Network Dashboard.
			this.adView = new AdView("YOUR_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);         
			// Register the ad view for ad events
			this.adView.Register(gameObject);

			// Recorded as CUSTOM because the load callback shows the view at a fixed offset, so
			// the first ChangePosition call moves it to TOP.
			currentAdViewPosition = AdPosition.CUSTOM;
                                                                   
         
			this.adView.AdViewDidLoad = delegate() {
				this.currentScreenOrientation = Screen.orientation;

                Debug.Log("Banner loaded.");

               
                // Set only on a successful load; disposing the previous view cleared it, so a
                // failed request leaves it empty.
                PlayerPrefs.SetString("bannertype", "banner");
                PlayerPrefs.Save();
                // This runs only after LoadAd succeeds, so the view is shown once it has an ad, at
                // the custom offset (200, 0).
                adView.Show(200, 0);
                 
			};
			this.adView.AdViewDidFailWithError = delegate(string error) {
				Debug.Log("Banner failed to load with error: " + error);
			};
			this.adView.AdViewWillLogImpression = delegate() {
				Debug.Log("Banner logged impression.");
			};
			this.adView.AdViewDidClick = delegate() {
				Debug.Log("Banner clicked.");
			};

            
			// Initiate a request to load an ad.
			this.adView.LoadAd();
		} catch (Exception e) {
			// Exceptions from creating or loading the view are logged against this component
			// rather than propagating into Update.
			Debug.LogException(e, this);
		}
	}

    /// <summary>
    /// Same flow as LoadBanner, but it uses a height-250 rectangle, stores the type "Mediumbanner"
    /// and shows the view at (10, 0).
    /// </summary>
    public void LoadBannerMedium()
    {
        try
        {
            if (this.adView)
            {
                this.adView.Dispose();
                PlayerPrefs.SetString("bannertype", "");
                PlayerPrefs.Save();
            }

            // Create an ad view. Ensure you use the right placement id from the Audience Network Dashboard.
             this.adView = new AdView("YOUR_PLACEMENT_ID", AdSize.RECTANGLE_HEIGHT_250);
            // Register the ad view for ad events
            this.adView.Register(gameObject);

            currentAdViewPosition = AdPosition.CUSTOM;


            this.adView.AdViewDidLoad = delegate ()
            {
                this.currentScreenOrientation = Screen.orientation;

                Debug.Log("Medium Banner loaded.");


                PlayerPrefs.SetString("bannertype", "Mediumbanner");
                PlayerPrefs.Save();
                adView.Show(10,0);



            };
            this.adView.AdViewDidFailWithError = delegate (string error)
            {
                Debug.Log("Banner failed to load with error: " + error);
            };
            this.adView.AdViewWillLogImpression = delegate ()
            {
                Debug.Log("Banner logged impression.");
            };
            this.adView.AdViewDidClick = delegate ()
            {
                Debug.Log("Banner clicked.");
            };


            // Initiate a request to load an ad.
            this.adView.LoadAd();
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

		public void NextScene() {
		SceneManager.LoadScene("RewardedVideoAdScene");
	}

	public void ChangePosition() {
		// Does nothing when no view exists.
		if (!this.adView)
			return;
		// Cycles through TOP, then BOTTOM, then CUSTOM, then back to TOP.
		switch (this.currentAdViewPosition) {
		case AdPosition.TOP:
			this.setAdViewPosition(AdPosition.BOTTOM);
			break;
		case AdPosition.BOTTOM:
			this.setAdViewPosition(AdPosition.CUSTOM);
			break;
		case AdPosition.CUSTOM:
			this.setAdViewPosition(AdPosition.TOP);
			break;
		}
	}

	private void OnRectTransformDimensionsChange() {
		// Unity calls this on dimension changes, so the view is re-shown at its stored position
		// only when the orientation actually differs from the recorded one.
		if (this.adView && Screen.orientation != this.currentScreenOrientation) {
			this.setAdViewPosition(this.currentAdViewPosition);
			this.currentScreenOrientation = Screen.orientation;
		}
	}

	private void setAdViewPosition(AdPosition adPosition) {
		switch (adPosition) {
		case AdPosition.TOP:
			this.adView.Show(AdPosition.TOP);
			this.currentAdViewPosition = AdPosition.TOP;
			break;
		case AdPosition.BOTTOM:
			this.adView.Show(AdPosition.BOTTOM);
			this.currentAdViewPosition = AdPosition.BOTTOM;
			break;
		case AdPosition.CUSTOM:
			// The CUSTOM case passes a single argument of 100, unlike the two-argument Show calls
			// made when an ad loads.
			this.adView.Show(100);
			this.currentAdViewPosition = AdPosition.CUSTOM;
			break;
		}
	}
}
