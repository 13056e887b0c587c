/*
 * Shows one colored child of a pooled cube by index, marks it as linked, and animates removal or
 * recoloring with DOTween. setLink reads the index stored by setColor. Disapear fades the cube out
 * and then despawns it. SplashToColor blinks the cube into its new color while setting a shared
 * GameLevel flag.
 */
using UnityEngine;
using DG.Tweening;

public class BoxCube: MonoBehaviour {
	int mColor;
	#region override methods
	void Awake() {
	}
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	#endregion
	public int getColor() {
		return mColor;
	}
	public void setColor(int color) {
		mColor = color;
		for (int i = 0; i < transform.childCount; ++i) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
		// The color is used as a child index, so it must be between 0 and childCount minus 1.
		transform.GetChild(mColor).gameObject.SetActive(true);
		setLink(false);
	}
	public void setLink(bool link) {
		// The link marker is the first grandchild; colors without one ignore setLink.
		if (transform.GetChild(mColor).childCount > 0) {
			transform.GetChild(mColor).GetChild(0).gameObject.SetActive(link);
		}
	}
	public void Disapear() {
		var renders = GetComponentInChildren<MeshRenderer>();
		var c = renders.material.GetColor("_Color");
		float duration = 0.1f;
		DOVirtual.Float(1f, 0.0f, duration, (float value) => {
			c.a = value;
			renders.material.SetColor("_Color", c);
		}).OnComplete(()=>{
			// Alpha is restored before despawning so a reused cube is not left transparent.
			c.a = 1f;
			renders.material.SetColor("_Color", c);
			PoolPrefabHelper.DespawnPrefab(this.transform);
		}).SetEase(Ease.Linear);
	}
	public void SplashToColor(int color) {
		GameLevel.Instance.mChangingColorAnim = true;
		DOVirtual.Float(1f, 0.0f, 0.5f, (float value) => {
			// Value falls linearly from 1 to 0; nothing changes until it drops below 0.5 (the last
			// 0.25 seconds), then visibility toggles every 0.1, and the new color first appears in
			// the 0.1 to 0.2 band.
			if (value < 0.1f) {
				this.transform.gameObject.SetActive(false);
			} else if (value < 0.2f) {
				this.transform.gameObject.SetActive(true);
				setColor(color);
			} else  if (value < 0.3f) {
				this.transform.gameObject.SetActive(false);
			} else if (value < 0.4f) {
				this.transform.gameObject.SetActive(true);
			} else if (value < 0.5f) {
				this.transform.gameObject.SetActive(false);
			}
		}).OnComplete(()=>{
			this.transform.gameObject.SetActive(true);
			setColor(color);
			GameLevel.Instance.mChangingColorAnim = false;
		}).SetEase(Ease.Linear);
	}
}
