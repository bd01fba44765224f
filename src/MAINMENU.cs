/*
 * Unity main menu that draws its GUI on a 1280x800 virtual canvas stretched to the screen. Start
 * asks for an interstitial ad to be loaded. Pressing Play shows a loading image, and Update loads
 * scene index 1 about two seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class MAINMENU : MonoBehaviour
{
	public Texture btnNaslov;
	public Texture btnPlay;
	public Texture moregames;
	public Texture reklame;
	public Texture loading;
	public float sacekajTimer;
	public bool sacekaj;
	[NonSerialized]
	public static bool load;
	[NonSerialized]
	public static float native_width;
	[NonSerialized]
	public static float native_height;
	[NonSerialized]
	public static float rx;
	[NonSerialized]
	public static float ry;
	public float cuvanjepozicijaX;
	public float cuvanjepozicijaY;

	public virtual void Start()
	{
		AdmobAd.Instance().LoadInterstitialAd();
	}

	public virtual void OnGUI()
	{
		native_width = 1280;
		native_height = 800;
		// Scale factors map canvas units to pixels, e.g. a 1920-wide screen gives rx = 1.5.
		rx = Screen.width / native_width;
		ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		GUI.backgroundColor = new Color(0f, 0f, 0f, 0f);
		if (GUI.Button(new Rect(455, 670, 444, 121), moregames))
		{
			Application.OpenURL("market://search?q=pub:Sample Studio");
		}

		if (load)
		{
			// Centred horizontally and 300 canvas units above the vertical centre.
			GUI.DrawTexture(new Rect(native_width/2-loading.width/2,native_height/2-loading.height/2-300,loading.width,loading.height), this.loading);
		}
		GUI.DrawTexture(new Rect(native_width/2-btnNaslov.width/2,native_height/2-btnNaslov.height/2-100,btnNaslov.width,btnNaslov.height), this.btnNaslov);

		if (GUI.Button(new Rect(530, 510, 281, 128), btnPlay))
		{
			MAINMENU.load = true;
			// Starts the timer counted in Update.
			sacekaj = true;
		}
	}

	public virtual void Update()
	{
		if (sacekaj)
		{
			sacekajTimer += Time.deltaTime;
			if (sacekajTimer > 2f)
			{
				// Fires once the accumulated time first exceeds two seconds.
				Application.LoadLevel(1);
				sacekaj = false;
				sacekajTimer = 0;
			}
		}
	}
}
