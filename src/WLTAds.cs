/*
 * Unity component that holds ad textures, layout offsets and display flags; all instances share
 * one static AdsWL object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class WLTAds : MonoBehaviour {


	public static WLTAds wltAds;

	//WL
	public static AdsWL adsWL;
	public Texture2D gameImg;
	private Texture2D gameImgTmp;
	public Texture2D gameClose;
	private Texture2D gameCloseTmp;

	public static float xScale;
	public static float yScale;

	private float startx = 20;
	private float starty = 10;
	private float space = 10;

	private float preShowTime = 0;

	private bool bShowFullAds = false;

	private bool bSwitchPage = true;    


	/// <summary>
	/// Runs once before the class is first used, so adsWL is set before any static access.
	/// </summary>
	static WLTAds(){
		adsWL = new AdsWL();
	}
		
	void Start() {
	}

	public void DownloadImg(GameWL gamewl){
	}

	public void DownloadImg(){
	}
}
