/*
 * Turns single-finger touches into swipe checks. Each frame it reads the first touch, stores its
 * position when the touch begins, and when it ends passes the start and end points to
 * Swipe.Detect. Awake copies the inspector threshold into the static Swipe.Threshold, and
 * OnApplicationQuit clears Swipe's event. SwipeArgs carries a Swipe to event handlers.
 */
using UnityEngine;
 
namespace UniSwipe
{ 
    public class SwipeManager : MonoBehaviour {
 
        /// <summary>
        /// Copied in Awake, which runs before any Update, so every detection uses this value.
        /// </summary>
        [SerializeField]
        private float _swipeThreshold;
     
        Vector2 startPosition;
        Vector2 endPosition;
     
        #region Lifecycle
        private void Awake()
        {
            // Set swipe threshold
            Swipe.Threshold = _swipeThreshold;
        }
         
        private void Update()
        {
            DetectSwipe();
        }
     
        #endregion
     
        #region Swipe Methods
     
        /// <summary>
        /// Detect swipe direction
        /// and notify the observers
        /// </summary>
        public void DetectSwipe ()
        {
            // Touch support
            if ( Input.touches.Length > 0 )
            {
                // Only touch 0 is read, and moves between Began and Ended are ignored, so only the
                // two end points reach Swipe.Detect.
                Touch t = Input.GetTouch(0);
                if( t.phase == TouchPhase.Began )
                {
                    startPosition = t.position;
                }
                else if ( t.phase == TouchPhase.Ended )
                {
                    endPosition = t.position;
                    Swipe.Detect(startPosition, endPosition, true);
                }
            }
        }
         
        void OnApplicationQuit()
        {
            Swipe.ClearEvent();
        }
     
        #endregion
    }
 
    public class SwipeArgs : System.EventArgs
    {
        public Swipe Swipe;
     
        public SwipeArgs(Swipe swipe)
        {
            this.Swipe = swipe;
        }
    }
}
