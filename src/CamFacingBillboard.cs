using UnityEngine;

public class CamFacingBillboard : MonoBehaviour
{
	private Camera renderCam;
	private bool getNewCam;
	
	private void Update()
	{
		//Check to see if the camera we're using is still good
		if (renderCam == null)
		{
			getNewCam = true;
		}
		else if (!renderCam.enabled || !renderCam.gameObject.activeInHierarchy)
		{
			getNewCam = true;
		}
		
		if (getNewCam)
		{
			renderCam = null;
		
			//Find out which camera is active and enabled, and store it in renderCam
			Camera[] cams = Camera.allCameras;
			// With several usable cameras, the last one in the array wins.
			foreach (Camera cam in cams)
			{
				if (cam.enabled && cam.gameObject.activeInHierarchy)
				{
					renderCam = cam;
				}
			}
			
			// The cached camera is kept until it is destroyed, disabled or deactivated.
			getNewCam = false;
		}
		
		if (renderCam != null)
		{
			// Turns the object to match the camera's rotation, so it stays parallel to the view.
			this.transform.LookAt(this.transform.position + renderCam.transform.rotation * new Vector3(0f, 0f, -1f), new Vector3(0f, 0f, -1f));
		}
	}
}
