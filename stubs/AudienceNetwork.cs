// Stand-in for the Audience Network SDK's AdView: it loads at once, prints where it is shown, and is false once disposed.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50, RECTANGLE_HEIGHT_250 }

    public enum AdPosition { CUSTOM, TOP, BOTTOM }

    public class AdView : IDisposable
    {
        readonly AdSize size;
        bool disposed;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        /// <summary>
        /// placementId is ignored; the real AdView requests its ad for that placement.
        /// </summary>
        public AdView(string placementId, AdSize size) { this.size = size; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            if (AdViewDidLoad != null)
                AdViewDidLoad();
        }

        public void Show(double y) { Debug.Log("Audience Network " + size + " shown at y " + y); }

        public void Show(double x, double y) { Debug.Log("Audience Network " + size + " shown at (" + x + ", " + y + ")"); }

        public void Show(AdPosition position) { Debug.Log("Audience Network " + size + " shown at " + position); }

        public void Dispose()
        {
            disposed = true;
            Debug.Log("Audience Network " + size + " disposed");
        }

        public static implicit operator bool(AdView view) { return view != null && !view.disposed; }
    }
}
