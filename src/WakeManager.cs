using UnityEngine;

public class WakeManager : MonoBehaviour {
	public PackedSprite sprite;
	public MeshRenderer spriterenderer;
	public float startwidth;
	public float startheight;
	public float growthrate;
	public float faderate;
	public float movementrate;
	public float startingalpha;
	public float startmodifier;
	float fadetime;
	float growth;
	public float timer;
	float countdown;
	public float rgb;
	bool up;
	public Color currentcolor;
	public bool fadeout;
	
	Vector3 startlocation;
	
	// Use this for initialization
	void Start () {
		fadeout=false;
		startlocation = this.transform.localPosition;
		sprite.SetSize(startwidth,startheight);
		fadetime = 0.0f;
		growth = 0.0f;
		this.countdown = timer;
		if (GameDataManager.isNight)
		{
			rgb = 0.5f;
		}
		else
		{
			rgb = 1.0f;
		}
	}
	/// <summary>
	/// Each physics step shifts the wake left by movementrate and widens it by growthrate; when
	/// countdown expires it snaps back to startlocation and calls Start, which resets growth,
	/// fadetime and countdown.
	/// </summary>
	void FixedUpdate () {
		if (fadeout == true)
		{
			this.spriterenderer.enabled=false;
		}
		
		Vector3 start = this.transform.localPosition;
		fadetime = fadetime + Time.deltaTime * 0.14f;
		growth = growth + growthrate;
		float alpha=startingalpha;
		// While fading in, alpha rises as fadetime gains 0.14 per second, so it reaches the 0.7
		// cap after 3 seconds; timer then becomes 6 for the next restart.
		if (up==true) {alpha=0.0f;
				alpha=alpha+fadetime*1.6667f;
			if (alpha > 0.7f) {
				alpha = 0.7f;
				startingalpha = 0.7f;
				up=false;
				fadetime = 0.0f;
				timer=6.0f;
				}}
		if (this.countdown<3.0f){
			// Over the last 3 seconds alpha loses up to 0.7 (3 × 0.2333334), taking a 0.7 wake to
			// zero as countdown reaches 0.
			alpha=alpha-(3.0f-this.countdown)*0.2333334f;}
		currentcolor = new Color(rgb,rgb,rgb,alpha);
		sprite.SetColor (currentcolor);
		this.transform.localPosition = new Vector3(start.x - movementrate, start.y, start.z);
		sprite.SetSize(startwidth + growth, startheight+growth);
		if (countdown > 0) {
			countdown = countdown - Time.deltaTime;
		} else { 
			// Only a timer of exactly 3 shifts the restart point; doubling it prevents repeating.
			if (timer==3){
				startlocation.x = startlocation.x+startmodifier;
				timer = timer*2;
				}
				this.transform.localPosition = startlocation;
				startingalpha = 0.0f;
				up = true;
				this.Start();
				}
	}
}
