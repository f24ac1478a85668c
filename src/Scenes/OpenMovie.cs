using GameProtocol;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the logo in over fInTime seconds, then loads Login after one second.
/// </summary>
public class OpenMovie : MonoBehaviour
{
	public UITexture txLogo;
	private float fTime;
	private float fInTime = 0.3f;

	void Start ()
	{
		txLogo.alpha = 0;
		fTime = 0;

		Invoke("LoadLoginScene", 1.0f);
	}


	public void LoadLoginScene()
	{
		SceneManager.LoadSceneAsync("Login");

	}

	// Update is called once per frame
	void Update ()
	{
		if (fTime <= fInTime)
		{
			// Alpha reaches 1 after about 0.3 s; the else branch clamps any overshoot.
			txLogo.alpha += Time.deltaTime / fInTime;
		}
		else
		{
			txLogo.alpha = 1;
		}

		fTime += Time.deltaTime;
	}




}
