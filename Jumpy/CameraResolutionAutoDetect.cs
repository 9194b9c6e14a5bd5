/*
 * Sets the camera's height and orthographic size at startup, in the editor as well as in play
 * mode, so that a fixed target width fits the screen. Start first restores the inspector values,
 * then shifts the camera y for three portrait aspect bands, then sets the size on Camera.main from
 * the screen's proportions.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraResolutionAutoDetect : MonoBehaviour 
{
	private Camera m_Camera;
	public int TargetWidth = 1400;
	public float PixelsToUnits = 100;
	public float OrginalOrthographicSize=10.4f;
	public float OrginalCameraPositionY=22f;
	
	public void Start()
	{
		m_Camera = GetComponent<Camera> ();
		restoreOrginal ();
		setCameraAspectRatio ();
		setOrthographicSize ();
	}
	
	private void restoreOrginal()
	{
		m_Camera.transform.SetY (OrginalCameraPositionY);
		m_Camera.orthographicSize = OrginalOrthographicSize;
	}
	
	private void setOrthographicSize()
	{
		// Screen height scaled to TargetWidth. A 1080x1920 screen gives round(1400 / 1080 * 1920)
		// = 2489 and a size of 2489 / 100 / 2 = 12.445.
		int screenHeight = Mathf.RoundToInt ((float)TargetWidth / Screen.width * Screen.height);   
		Camera.main.orthographicSize = screenHeight / PixelsToUnits / 2f;
	}
	
	public void setCameraAspectRatio()
	{
		if(m_Camera!=null)
		{
			// A 9:16 screen has an aspect of 0.5625 and moves the camera up 1.5. Any aspect
			// outside the three bands falls back to the original height.
			if(m_Camera.aspect.IsBetween(0.55f,0.58f))
		  	{
				m_Camera.transform.SetY(OrginalCameraPositionY+1.5f);
			}
		  	else if(m_Camera.aspect.IsBetween(0.59f,0.65f))
		  	{
				m_Camera.transform.SetY( OrginalCameraPositionY+1f);
		  	}
		  	else if(m_Camera.aspect.IsBetween(0.74f,0.8f))
		  	{
				m_Camera.transform.SetY(OrginalCameraPositionY-1.5f);
			}
			else
			{
				restoreOrginal();
			}
	
		}
	}
}
