/*
 * Loading indicator. The instance marked isLoadPanel registers a shared loading object in static
 * fields. Show and Hide on any instance use that object first and fall back to the panel's own
 * object once it is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkConnectingPanel : MonoBehaviour {

	public bool isLoadPanel;
	public LoadTest loadTest;
	public GameObject bg;
	private bool fbLoginMode = false;

	public static LoadTest loadTestStatic;
	public static NetworkConnectingPanel loadPanel;
	public static GameObject bgStatic;


	void Awake()
	{
		if(isLoadPanel)
		{
			// Kept across scene loads, so the static reference stays usable after the scene that
			// set it unloads.
			DontDestroyOnLoad(loadTest.gameObject);
			loadPanel = this;
			loadTestStatic = loadTest;
			bgStatic = bg;
		}
	}

	public void ShowFbLogin()
	{
		fbLoginMode = true;
		Show();
	}

	public void Show()
	{
		if(loadTestStatic != null)
		{
			if(bgStatic != null)
			{
				bgStatic.SetActive(false);
			}
			loadTestStatic.gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}

	public void HideFbLogin()
	{
		fbLoginMode = false;
		Hide();
	}

	public void Hide()
	{
		if(loadTestStatic != null)
		{
			loadTestStatic.gameObject.SetActive(false);
			// Once it is destroyed and cleared, every later Show or Hide on any instance uses its
			// own object.
			Destroy(loadTestStatic.gameObject);
			loadTestStatic = null;
		}
		else
		{
			// While fbLoginMode is set, a plain Hide does nothing here. HideFbLogin clears the
			// flag first, so it does hide.
			if(fbLoginMode) { return; }
			gameObject.SetActive(false);
		}
	}
}
