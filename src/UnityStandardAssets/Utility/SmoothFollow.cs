namespace UnityStandardAssets.Utility
{
    using UnityEngine;

    public class SmoothFollow : MonoBehaviour
    {
        // The target we are following
        [SerializeField] Transform target;
        // The distance in the x-z plane to the target
        [SerializeField] float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField] float height = 5.0f;
        /// <summary>
        /// At 0 the camera keeps its current yaw or height. Larger values close the gap faster: 2
        /// at 60 fps moves about 3% of the remaining gap each frame.
        /// </summary>
        [SerializeField] float rotationDamping;
        [SerializeField] float heightDamping;


        void Start() {
			}
			

			
			/// <summary>
			/// This runs in LateUpdate so the target has already moved this frame before the camera
			/// is placed.
			/// </summary>
			void LateUpdate() {
      
				if (!target)
					return;
      
				// Calculate the current rotation angles
				float wantedRotationAngle = target.eulerAngles.y;
				float wantedHeight = target.position.y + height;
      
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
      
				// Damp the rotation around the y-axis
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
      
				// Damp the height
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
      
				// Convert the angle into a rotation
				Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
      
				// Set the position of the camera on the x-z plane to:
				// distance meters behind the target
				transform.position = target.position;
				// Only the damped yaw builds the offset, so the car's pitch and roll never tilt
				// the camera.
				transform.position -= currentRotation * Vector3.forward * distance;
      
				// Set the height of the camera
				transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
      
				// Always look at the target
				transform.LookAt (target);
			}

 	}

}
